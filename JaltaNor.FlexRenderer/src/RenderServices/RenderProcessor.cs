using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Models;
using JaltaNor.FlexRenderer.Services;
using JaltaNor.FlexRenderer.Services.DataConverters;
using JaltaNor.SharedLibrary.Models;
using JaltaNor.SharedLibrary.ObjectManager;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;

namespace JaltaNor.FlexRenderer.RenderServices;

public static class RenderProcessor
{
    private static bool IsUseCaching { get; set; }

    /// <summary>
    /// With caching on, each render refreshes the path index; with it off, asset caches are cleared
    /// before every render.
    /// </summary>
    public static void Init(bool isUseCaching)
    {
        IsUseCaching = isUseCaching; 
    }

    /// <summary>
    /// Held for a whole render, and while the caches are reset, since the render state is static.
    /// </summary>
    private static readonly object RenderLock = new object();

    /// <summary>
    /// The order matters: the environment and data resolver must be set before layout.Init, which
    /// builds on them. Because that state is static, renders run one at a time under RenderLock,
    /// so concurrent calls do not overwrite each other's layout and options.
    /// </summary>
    private static Image Render(LayoutDescription layoutDescription, RenderOptions renderOptions, object[] dataObjects)
    {
        lock (RenderLock)
        {
            if(IsUseCaching) PathManager.UpdateIndex();
            else AssetProvider.ResetCaches();

            // The component cache is cleared on every render whether or not caching is enabled.
            BlockLoader.ClearComponentCache();

            Layout layoutNew = new Layout(layoutDescription);
            if(layoutNew == null) throw new InvalidOperationException($"Layout {layoutDescription.LayoutName} not found");
            Env.CurrentRenderOptions = renderOptions;
            Env.DebugBlockCurrentId = 0;

            Env.SetCurrentLayout(layoutNew);
            DataResolver.Init(dataObjects);

            layoutNew.Init();

            return layoutNew.Render();
        }
    }

    public static void RenderToFile(LayoutDescription layoutDescription, string filePath, RenderOptions renderOptions, object[] dataObjects)
    {
        var image = Render(layoutDescription, renderOptions, dataObjects);
        SaveImageToFile(image, filePath);
    }

    public static Stream RenderToStream(LayoutDescription layoutDescription, RenderOptions renderOptions, object[] dataObjects)
    {
        var image = Render(layoutDescription, renderOptions, dataObjects);
        return GetImageStream(image);
    }

    public static async Task RenderToFileAsync(LayoutDescription layoutDescription, string filePath, RenderOptions renderOptions, object[] dataObjects)
    {
        // The synchronous render runs on a thread pool thread; it still uses the shared static
        // state, and waits for any other render to finish.
        await Task.Run(() => RenderToFile(layoutDescription, filePath, renderOptions, dataObjects));
    }

    public static async Task<Stream> RenderToSteamAsync(LayoutDescription layoutDescription, RenderOptions renderOptions, object[] dataObjects)
    {
        return await Task.Run(() => RenderToStream(layoutDescription, renderOptions, dataObjects));
    }

    public static void ResetCaches()
    {
        lock (RenderLock)
            AssetProvider.ResetCaches();
    }

    /// <summary>
    /// The image is disposed after saving, or after a failed save, so it cannot be used again
    /// afterwards.
    /// </summary>
    private static void SaveImageToFile(Image image, string filePath)
    {
        try
        {
            image.Save(filePath);
        }
        finally
        {
            image.Dispose();
        }
    }

    /// <summary>
    /// The caller owns the returned stream and must dispose it; the position is rewound so it can
    /// be read from the start.
    /// </summary>
    private static Stream GetImageStream(Image image)
    {
        var ms = new MemoryStream();
        try
        {
            image.Save(ms, new PngEncoder());
        }
        finally
        {
            image.Dispose();
        }

        ms.Position = 0;
        return ms;
    }
}
