/*
 * Renders single text, image, shape and colorized blocks from JSON layouts and checks them through
 * colour counts, colour extents and single pixels. Text uses the DejaVu fonts, which are expected
 * to be installed under the Linux system font folder. One font file is also copied into the
 * renderer's asset fonts under the data root, so that the asset path is exercised too. The last
 * test calls RenderHelpers.CompressText directly, with no layout.
 */
using JaltaNor.FlexRenderer;
using JaltaNor.FlexRenderer.Models.RenderObjects;
using SixLabors.Fonts;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using static JaltaNor.Tests.TestLayouts;

namespace JaltaNor.Tests;

/// <summary>
/// R2: text, image, shape and colorize blocks.
/// </summary>
public class BlockDrawingTests
{
    /// <summary>
    /// The extra byte[] Logo lets "{Session.Logo}" bind to encoded image bytes.
    /// </summary>
    public class LogoSession : SessionRenderObject
    {
        public byte[] Logo { get; set; }
    }

    [Fact]
    public void TextDrawsInASystemFontAndAnAssetFontWithItsAlignment()
    {
        // The font file is copied as r2font.ttf into Renderer/Assets/Fonts under the data root, so
        // FontName "r2font" must resolve from the assets. Passing true lets reruns overwrite the
        // file.
        File.Copy("/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf", Path.Combine(Directory.CreateDirectory(
            Path.Combine(SharedLibrary.ObjectManager.PathManager.DataRootPath, "Renderer", "Assets", "Fonts")).FullName, "r2font.ttf"), true);
        var layout = Layout("r2_text", """
            { "BlockType": "Stack", "Orientation": "Vertical", "FontName": "DejaVu Sans", "FontSize": 20, "Foreground": "#FF0000",
              "Items": [
                { "BlockType": "Text", "Width": 300, "TextOptions": { "Text": "Right", "HorizontalAlignment": "Right" } },
                { "BlockType": "Text", "FontName": "r2font", "Foreground": "#0000FF", "TextOptions": { "Text": "Bold" } } ] }
            """);

        using var image = Render(layout);

        // The first text's Width of 300 sets the stack width. Right alignment pushes the red text
        // past x 200, while the unaligned bold text stays left of x 100.
        Assert.Equal(300, image.Width);
        Assert.True(Extent(image, Red).left > 200);
        Assert.True(Count(image, Blue) > 30);
        Assert.True(Extent(image, Blue).right < 100);
    }

    [Fact]
    public void TextWrapsShortensAndTakesItsRatingColour()
    {
        const string text = "one two three four five six seven";
        var wrapped = Layout("r2_wrap", $$"""
            { "BlockType": "Text", "MaxWidth": 100, "FontName": "DejaVu Sans", "FontSize": 20, "Foreground": "#FFFFFF",
              "TextOptions": { "Text": "{{text}}", "Wrapping": true } }
            """);
        var padded = Layout("r2_wrap_padded", $$"""
            { "BlockType": "Text", "MaxWidth": 100, "Padding": "10", "FontName": "DejaVu Sans", "FontSize": 20, "Foreground": "#FFFFFF",
              "TextOptions": { "Text": "{{text}}", "Wrapping": true } }
            """);
        var shortened = Layout("r2_short", $$"""
            { "BlockType": "Text", "Width": 120, "FontName": "DejaVu Sans", "FontSize": 20, "Foreground": "#FFFFFF",
              "TextOptions": { "Text": "{{text}}",
                "ColorizeRating": { "Level": 100, "GradientStops": [ { "Offset": 0, "Color": "#FF0000" }, { "Offset": 100, "Color": "#00FF00" } ] } } }
            """);

        using var wrappedImage = Render(wrapped);
        using var shortenedImage = Render(shortened);
        using var paddedImage = Render(padded);

        // MaxWidth 100 with Wrapping caps the width at 100 and breaks the seven words onto more
        // than three 20-point lines. Padding "10" adds 10 on every side, so both sides grow by 20.
        Assert.Equal(100, wrappedImage.Width);
        Assert.True(wrappedImage.Height > 3 * 20);
        Assert.Equal((wrappedImage.Width + 20, wrappedImage.Height + 20), (paddedImage.Width, paddedImage.Height));
        // A fixed Width of 120 without wrapping keeps a single line under 30 high. ColorizeRating
        // with Level 100 sits on the green stop, so no white Foreground pixel may remain.
        Assert.Equal(120, shortenedImage.Width);
        Assert.True(shortenedImage.Height < 30, $"{shortenedImage.Height} {wrappedImage.Height}");
        Assert.True(Count(shortenedImage, Green) > 30);
        Assert.Equal(0, Count(shortenedImage, White));
    }

    [Fact]
    public void ImagesComeFromAssetsAndFromBoundBytes()
    {
        var layout = Layout("r2_image", """
            { "BlockType": "Stack", "Orientation": "Horizontal", "Items": [
                { "BlockType": "Image", "ImageOptions": { "Path": "r2_asset" } },
                { "BlockType": "Image", "Source": "{Session.Logo}" } ] }
            """);
        // The logo below is 10 × 20, so the asset swatch accounts for the other 20 of the 30-pixel
        // width.
        WriteSwatch("Layouts/r2_image/Assets/Images/r2_asset.png", Red);
        using var logo = new Image<Rgba32>(10, 20, Green);
        using var logoStream = new MemoryStream();
        // The logo is PNG-encoded so the Source binding receives bytes as an image file would hold
        // them.
        logo.SaveAsPng(logoStream);

        using var image = Render(layout, new LogoSession { Name = "S", Logo = logoStream.ToArray() });

        Assert.Equal((30, 20), (image.Width, image.Height));
        Assert.Equal(Red, image[5, 5]);
        Assert.Equal(Green, image[25, 5]);
    }

    [Fact]
    public void ShapesFillAndRingAndColorizeTintsTheDrawnPixels()
    {
        var layout = Layout("r2_shapes", """
            { "BlockType": "Canvas", "Items": [
                { "BlockType": "Shape", "Width": 20, "Height": 20, "ShapeOptions": { "Type": "Rectangle", "Fill": "#FF0000" } },
                { "BlockType": "Shape", "PositionX": 30, "Width": 40, "Height": 40, "ShapeOptions": { "Type": "Ellipse", "Fill": "#0000FF" } },
                { "BlockType": "Shape", "PositionX": 80, "Width": 20, "Height": 20, "ShapeOptions": { "Fill": "#000000" },
                  "Colorize": { "Color": "#0000FF" } } ] }
            """);

        using var image = Render(layout);

        // The canvas spans its items: the last shape ends at 80 + 20 = 100, and the ellipse is 40
        // high. The ellipse is expected as a ring, with blue near its left edge and a transparent
        // centre at (50, 20). The black square is tinted blue by Colorize, and (90, 30) below it
        // stays empty.
        Assert.Equal((100, 40), (image.Width, image.Height));
        Assert.Equal(Red, image[10, 10]);
        Assert.True(Count(image, Blue, new Rectangle(30, 18, 2, 4)) > 0);
        Assert.Equal(0, image[50, 20].A);
        Assert.Equal(Blue, image[90, 10]);
        Assert.Equal(0, image[90, 30].A);
    }

    [Fact]
    public void CompressTextCutsTextToTheWidthWithAnEllipsis()
    {
        var font = SystemFonts.CreateFont("DejaVu Sans", 20);

        // "Championship standings" does not fit in 120 pixels, so it is cut and ends with "..."
        // while still measuring within 120. " Short " fits and comes back trimmed of its spaces.
        var shortened = RenderHelpers.CompressText("Championship standings", font, 120);

        Assert.EndsWith("...", shortened);
        Assert.True(RenderHelpers.GetTextSizesInt(shortened, font).width <= 120);
        Assert.Equal("Short", RenderHelpers.CompressText(" Short ", font, 120));
    }
}
