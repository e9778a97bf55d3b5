/*
 * Exercises RenderProcessor through layouts built with the TestLayouts helpers. It checks that
 * layers merge over the background and that the quality percentage scales the output. It covers
 * the async file and stream forms, and concurrent renders that each use their own session data. It
 * also checks that Init(true) caches assets per layout until ResetCaches, while Init(false) reads
 * them afresh.
 */
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Models.RenderObjects;
using JaltaNor.FlexRenderer.RenderServices;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using static JaltaNor.Tests.TestLayouts;

namespace JaltaNor.Tests;

/// <summary>
/// R1: layers over the background, quality scaling, the stream and async forms, and caching.
/// </summary>
public class RenderProcessorTests
{
    /// <summary>
    /// The raw literal has no $ prefix, so {{image}} is plain text that each test replaces with its
    /// own file name.
    /// </summary>
    private const string CanvasWithImage = """
        { "BlockType": "Canvas", "Items": [
            { "BlockType": "Image", "PositionX": 10, "PositionY": 10, "ImageOptions": { "Path": "{{image}}" } } ] }
        """;

    [Fact]
    public async Task LayersAreMergedOverTheBackgroundAndScaledToTheQuality()
    {
        var layout = Layout("r1_layers", CanvasWithImage.Replace("{{image}}", "r1_swatch.png"),
            """{ "BlockType": "Shape", "ShapeOptions": { "Fill": "#FF0000" } }""");
        WriteSwatch("Layouts/r1_layers/Assets/Images/r1_swatch.png", Blue);

        using var image = Render(layout);
        Assert.Equal((30, 30), (image.Width, image.Height));
        // Pixel (2,2) lies outside the image placed at 10,10, so it shows the red background,
        // while (20,20) lies inside the image.
        Assert.Equal(Red, image[2, 2]);
        Assert.Equal(Blue, image[20, 20]);

        using var half = Render(layout, new RenderOptions { FinalImageQualityPercentage = 50 });
        // At 50 percent, each side of 30 becomes 15.
        Assert.Equal((15, 15), (half.Width, half.Height));

        var file = Path.Combine(Path.GetTempPath(), "r1_async.png");
        await RenderProcessor.RenderToFileAsync(layout, file, new RenderOptions(), Array.Empty<object>());
        using (var fromFile = Image.Load<Rgba32>(file)) Assert.Equal(Blue, fromFile[20, 20]);

        await using var stream = await RenderProcessor.RenderToSteamAsync(layout, new RenderOptions(), Array.Empty<object>());
        // The stream comes back rewound to 0, so a caller can read it without seeking.
        Assert.Equal(0, stream.Position);
        var signature = new byte[4];
        stream.ReadExactly(signature);
        // The first four bytes of a PNG file are 0x89 followed by 'P', 'N' and 'G'.
        Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, signature);
    }

    [Fact]
    public async Task RendersStartedTogetherEachDrawTheirOwnData()
    {
        // The width is bound to {Session.Name}, so each render's width comes from the session
        // object passed in.
        var layout = Layout("r1_together", """{ "BlockType": "Shape", "Width": "{Session.Name}", "Height": 10, "ShapeOptions": { "Fill": "#FF0000" } }""");
        var widths = Enumerable.Range(1, 12).Select(i => i * 5).ToList();

        var streams = await Task.WhenAll(widths.Select(w =>
            RenderProcessor.RenderToSteamAsync(layout, new RenderOptions(), new object[] { new SessionRenderObject { Name = w.ToString() } })));

        // Task.WhenAll keeps the input order, so the widths 5, 10 up to 60 must come back in that
        // order. Each stream is disposed after Identify.
        Assert.Equal(widths, streams.Select(s => { using (s) return Image.Identify(s).Width; }));
    }

    [Fact]
    public void CachingKeepsAssetsUntilTheCachesAreReset()
    {
        const string swatch = "Layouts/r1_cache/Assets/Images/r1_cached.png";
        var layout = Layout("r1_cache", CanvasWithImage.Replace("{{image}}", "r1_cached.png"));
        try
        {
            // Caching is global; the finally block turns it off again so later tests read files
            // afresh.
            RenderProcessor.Init(true);
            WriteSwatch(swatch, Blue);
            using (var first = Render(layout)) Assert.Equal(Blue, first[20, 20]);

            WriteSwatch(swatch, Green);
            // The file is now green, but the cached blue copy is still drawn.
            using (var cached = Render(layout)) Assert.Equal(Blue, cached[20, 20]);

            // Another layout's image of the same name is its own.
            var other = Layout("r1_cache_other", CanvasWithImage.Replace("{{image}}", "r1_cached.png"));
            WriteSwatch("Layouts/r1_cache_other/Assets/Images/r1_cached.png", Red);
            using (var own = Render(other)) Assert.Equal(Red, own[20, 20]);

            RenderProcessor.ResetCaches();
            using (var reset = Render(layout)) Assert.Equal(Green, reset[20, 20]);

            RenderProcessor.Init(false);
            WriteSwatch(swatch, Red);
            // With caching off, the red rewrite shows up without a reset.
            using var uncached = Render(layout);
            Assert.Equal(Red, uncached[20, 20]);
        }
        finally
        {
            RenderProcessor.Init(false);
        }
    }
}
