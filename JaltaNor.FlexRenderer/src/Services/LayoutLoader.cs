/*
 * Lists a layout directory's layer names through PathManager, raising InvalidDataException when
 * the layout has no layers.
 */
using JaltaNor.SharedLibrary.ObjectManager;

namespace JaltaNor.FlexRenderer.Services;

internal static class LayoutLoader
{
    public static IReadOnlyList<string?> GetLayerNames(string layoutDirectory)
    {
        var layerNames = PathManager.GetRendererLayersList(layoutDirectory);
        if(layerNames.Count == 0) throw new InvalidDataException($"Missing layers for '{layoutDirectory}' layout");
        return layerNames;
    }
}
