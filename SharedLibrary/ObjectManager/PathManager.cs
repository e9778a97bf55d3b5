using JaltaNor.SharedLibrary.Models;

namespace JaltaNor.SharedLibrary.ObjectManager;

/// <summary>
/// The folders under one data root. The root is a setting: DataRootPath, which starts as the
/// JALTANOR_DATA_PATH environment variable when set, else the "Data" folder beside the running
/// program.
/// <code>
/// {root}/StartupData                       built-in startup data (JSON lists)
/// {root}/StartupDataUser                   the user's startup data, and where export writes
/// {root}/Renderer/Options/*_options.json   options shared by every layout
/// {root}/Renderer/Components/{name}.json   components
/// {root}/Renderer/Localization/{name}.json localization tables
/// {root}/Renderer/Assets/Fonts|Images      shared assets
/// {root}/Renderer/Layouts/{layout}/        *_options.json and vars.json of the whole layout,
///                                          Assets/Fonts|Images of its own, and one folder a
///                                          layer, holding layer.json, *_options.json, vars.json
/// </code>
/// </summary>
public static class PathManager
{
    public static string DataRootPath { get; set; } =
        Environment.GetEnvironmentVariable("JALTANOR_DATA_PATH") is { Length: > 0 } path
            ? path
            : Path.Combine(AppContext.BaseDirectory, "Data");

    public static string StartupDataPath => Path.Combine(DataRootPath, "StartupData");

    /// <summary>
    /// Created when first asked for, since export writes into it.
    /// </summary>
    public static string StartupDataUserPath => Directory.CreateDirectory(Path.Combine(DataRootPath, "StartupDataUser")).FullName;

    private static string RendererPath => Path.Combine(DataRootPath, "Renderer");

    private static string GetLayoutPath(string layoutDirectory) => Path.Combine(RendererPath, "Layouts", layoutDirectory);

    /// <summary>
    /// The layout's layer folders (those holding a layer.json), in ordinal order of their names, so
    /// the background layer is the one whose name sorts first (for example "0_background").
    /// </summary>
    public static IReadOnlyList<string> GetRendererLayersList(string layoutDirectory)
    {
        var layoutPath = GetLayoutPath(layoutDirectory);
        if (!Directory.Exists(layoutPath)) return Array.Empty<string>();

        return Directory.GetDirectories(layoutPath)
            .Where(d => File.Exists(Path.Combine(d, "layer.json")))
            .Select(Path.GetFileName)
            .OrderBy(n => n, StringComparer.Ordinal)
            .ToList()!;
    }

    public static string? GetRendererBlockPath(string layoutDirectory, string fileName, string layer)
    {
        return ExistingOrNull(Path.Combine(GetLayoutPath(layoutDirectory), layer, fileName));
    }

    /// <summary>
    /// Every existing options file of that name, shared first, then the layout's, then the layer's.
    /// </summary>
    public static IReadOnlyList<string> GetRendererOptionPaths(string fileName, string layoutDirectory, string layer)
    {
        return Existing(
            Path.Combine(RendererPath, "Options", fileName),
            Path.Combine(GetLayoutPath(layoutDirectory), fileName),
            Path.Combine(GetLayoutPath(layoutDirectory), layer, fileName));
    }

    /// <summary>
    /// The layout's vars.json, then the layer's, where they exist.
    /// </summary>
    public static IReadOnlyList<string> GetRendererVarsPaths(string layoutDirectory, string layer)
    {
        return Existing(
            Path.Combine(GetLayoutPath(layoutDirectory), "vars.json"),
            Path.Combine(GetLayoutPath(layoutDirectory), layer, "vars.json"));
    }

    public static IReadOnlyList<string> GetRendererLocalizationPaths(string localizationName)
    {
        return Existing(Path.Combine(RendererPath, "Localization", localizationName + ".json"));
    }

    public static string? GetRendererComponentPath(string componentName)
    {
        return ExistingOrNull(Path.Combine(RendererPath, "Components", componentName + ".json"));
    }

    /// <summary>
    /// A font or image from the layout's own assets first, then from the shared assets.
    /// </summary>
    public static string? GetRendererAssetPath(AssetType assetType, string? layoutDirectory, string fileName)
    {
        var folder = assetType == AssetType.Font ? "Fonts" : "Images";
        if (!string.IsNullOrEmpty(layoutDirectory))
        {
            var layoutAsset = ExistingOrNull(Path.Combine(GetLayoutPath(layoutDirectory), "Assets", folder, fileName));
            if (layoutAsset != null) return layoutAsset;
        }

        return ExistingOrNull(Path.Combine(RendererPath, "Assets", folder, fileName));
    }

    /// <summary>
    /// PathManager reads the folders on every call and keeps no index of them, so there is nothing
    /// to refresh.
    /// </summary>
    public static void UpdateIndex()
    {
    }

    private static string? ExistingOrNull(string path) => File.Exists(path) ? path : null;

    private static IReadOnlyList<string> Existing(params string[] paths) => paths.Where(File.Exists).ToList();
}
