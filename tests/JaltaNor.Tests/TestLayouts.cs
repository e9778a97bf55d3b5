using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.RenderServices;
using JaltaNor.SharedLibrary.Models;
using JaltaNor.SharedLibrary.ObjectManager;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace JaltaNor.Tests;

/// <summary>
/// Writes test layouts, components, localization and assets into the renderer's folders under the
/// default data root, and renders them through RenderProcessor.
/// </summary>
internal static class TestLayouts
{
    public static readonly Rgba32 Red = new(255, 0, 0), Green = new(0, 255, 0), Blue = new(0, 0, 255), White = new(255, 255, 255);

    public static void Write(string relativePath, string content)
    {
        var path = Path.Combine(PathManager.DataRootPath, "Renderer", relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllText(path, content);
    }

    public static void WriteSwatch(string relativePath, Rgba32 color, int size = 20)
    {
        using var image = new Image<Rgba32>(size, size, color);
        var path = Path.Combine(PathManager.DataRootPath, "Renderer", relativePath);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        image.SaveAsPng(path);
    }

    /// <summary>
    /// A layout of a background layer (transparent unless given) and one layer with the root block.
    /// </summary>
    public static LayoutDescription Layout(string name, string rootBlock, string background = """{ "BlockType": "Canvas" }""")
    {
        var folder = Path.Combine(PathManager.DataRootPath, "Renderer", "Layouts", name);
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        Write($"Layouts/{name}/0_background/layer.json", $$"""{ "BlockRoot": {{background}} }""");
        Write($"Layouts/{name}/1_main/layer.json", $$"""{ "BlockRoot": {{rootBlock}} }""");
        return new LayoutDescription { LayoutName = name, DirectoryName = name, RenderType = RenderType.OverlayLive };
    }

    public static Image<Rgba32> Render(LayoutDescription layout, params object[] data) => Render(layout, new RenderOptions(), data);

    public static Image<Rgba32> Render(LayoutDescription layout, RenderOptions options, params object[] data)
    {
        using var stream = RenderProcessor.RenderToStream(layout, options, data);
        return Image.Load<Rgba32>(stream);
    }

    /// <summary>
    /// The pixels of about this colour (antialiased edges aside) in the area.
    /// </summary>
    public static int Count(Image<Rgba32> image, Rgba32 color, Rectangle? area = null)
    {
        var rect = area ?? new Rectangle(0, 0, image.Width, image.Height);
        var count = 0;
        for (var y = rect.Top; y < rect.Bottom; y++)
            for (var x = rect.Left; x < rect.Right; x++)
            {
                var p = image[x, y];
                if (p.A > 200 && Math.Abs(p.R - color.R) < 40 && Math.Abs(p.G - color.G) < 40 && Math.Abs(p.B - color.B) < 40) count++;
            }

        return count;
    }

    /// <summary>
    /// The leftmost and rightmost columns that hold a pixel of this colour.
    /// </summary>
    public static (int left, int right) Extent(Image<Rgba32> image, Rgba32 color)
    {
        var columns = Enumerable.Range(0, image.Width).Where(x => Count(image, color, new Rectangle(x, 0, 1, image.Height)) > 0).ToList();
        return (columns.Min(), columns.Max());
    }
}
