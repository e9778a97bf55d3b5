/*
 * Checks the rules the renderer rests on. PathManager lists layers, prefers a layout's asset over
 * the shared one, and orders option files. A named option refines an earlier one with only the
 * fields it sets. A named colorize option tints like the inline form. Each component load is an
 * independent copy. The helpers, DataResolver and the serializers follow fixed value rules. Files
 * are written under the data root with the TestLayouts helpers.
 */
using JaltaNor.FlexRenderer;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using JaltaNor.FlexRenderer.Services.DataConverters;
using JaltaNor.SharedLibrary.Models;
using JaltaNor.SharedLibrary.ObjectManager;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using System.Text.Json;
using static JaltaNor.Tests.TestLayouts;

namespace JaltaNor.Tests;

/// <summary>
/// The rules the renderer's jobs rest on: where files are found, how option files merge, component
/// copies, and the value rules of the helpers.
/// </summary>
public class RendererRuleTests
{
    [Fact]
    public void PathManagerOrdersLayersAndLooksInTheLayoutBeforeTheSharedFolders()
    {
        Layout("rules_paths", """{ "BlockType": "Canvas" }""");
        Write("Layouts/rules_paths/Assets/Images/a.png", "layout");
        Write("Assets/Images/a.png", "shared");
        Write("Assets/Images/rules_b.png", "shared");
        Write("Options/rules_options.json", "[]");
        Write("Layouts/rules_paths/1_main/rules_options.json", "[]");

        Assert.Equal(new[] { "0_background", "1_main" }, PathManager.GetRendererLayersList("rules_paths"));
        // a.png exists both in the layout and in the shared folder, and the layout's copy is
        // returned.
        Assert.EndsWith("rules_paths/Assets/Images/a.png", PathManager.GetRendererAssetPath(AssetType.Image, "rules_paths", "a.png"));
        // rules_b.png exists only in the shared folder, so the lookup falls back to
        // Renderer/Assets.
        Assert.EndsWith("Renderer/Assets/Images/rules_b.png", PathManager.GetRendererAssetPath(AssetType.Image, "rules_paths", "rules_b.png"));
        // A lookup under the Font type does not find the image of that name and gives null.
        Assert.Null(PathManager.GetRendererAssetPath(AssetType.Font, "rules_paths", "a.png"));
        // The shared Options file comes before the layer's, so the later layer file refines it.
        Assert.Equal(new[] { "Options", "1_main" },
            PathManager.GetRendererOptionPaths("rules_options.json", "rules_paths", "1_main").Select(p => Path.GetFileName(Path.GetDirectoryName(p))));
        // An unknown component gives null here, whereas BlockLoader.LoadComponent throws for one
        // (see 416).
        Assert.Null(PathManager.GetRendererComponentPath("rules_none"));
    }

    [Fact]
    public void NamedOptionsFromLaterFilesRefineEarlierOnes()
    {
        Write("Options/text_options.json", """[ { "Name": "RulesTitle", "FontName": "DejaVu Sans", "FontSize": 20, "Foreground": "#FF0000" } ]""");
        var layout = Layout("rules_options", """{ "BlockType": "Text", "TextOptionsExtern": "RulesTitle", "TextOptions": { "Text": "Title" } }""");
        // The name " RulesTitle ", spaces included, still matches. Only Foreground is replaced,
        // and font and size still come from the shared file.
        Write("Layouts/rules_options/1_main/text_options.json", """[ { "Name": " RulesTitle ", "Foreground": "#00FF00" } ]""");

        using var image = Render(layout);

        // More than 30 green pixels and no red ones show that the layer file's colour won.
        Assert.True(Count(image, Green) > 30);
        Assert.Equal(0, Count(image, Red));
        // The shared file is removed so its RulesTitle entry does not reach other layouts.
        File.Delete(Path.Combine(PathManager.DataRootPath, "Renderer", "Options", "text_options.json"));
    }

    [Fact]
    public void NamedColorizeOptionsTintAsTheSameInlineOptionsDo()
    {
        var layout = Layout("rules_colorize", """
            { "BlockType": "Stack", "Orientation": "Horizontal", "Items": [
                { "BlockType": "Shape", "Width": 10, "Height": 10, "ShapeOptions": { "Fill": "#000000" }, "Colorize": { "Color": "#0000FF" } },
                { "BlockType": "Shape", "Width": 10, "Height": 10, "ShapeOptions": { "Fill": "#000000" }, "ColorizeOptionsExtern": "Tint" } ] }
            """);
        // This named file sits at the layout root, not in a layer folder.
        Write("Layouts/rules_colorize/colorize_options.json", """[ { "Name": "Tint", "Color": "#0000FF" } ]""");

        using var image = Render(layout);

        // The points (5,5) and (15,5) are the centres of the first and second 10×10 squares.
        Assert.Equal((Blue, Blue), (image[5, 5], image[15, 5]));
    }

    [Fact]
    public void EachComponentLoadIsAnIndependentCopy()
    {
        Write("Components/rules_component.json", """{ "BlockType": "Stack", "Items": [ { "BlockType": "Shape", "Width": 10 } ] }""");
        // The cache is cleared so that the load reads the file just written.
        BlockLoader.ClearComponentCache();

        var first = BlockLoader.LoadComponent("rules_component");
        first.Items[0].WidthUser = 99;
        // After the first copy is changed and grown, the second load still has one item of width
        // 10, so loads share no objects.
        first.Items.Add(first.Items[0]);
        var second = BlockLoader.LoadComponent("rules_component");

        Assert.Single(second.Items);
        Assert.Equal(10, second.Items[0].WidthUser.ResolveInt());
        Assert.Throws<InvalidOperationException>(() => BlockLoader.LoadComponent("rules_missing"));
    }

    [Fact]
    public void ValueRulesOfTheHelpers()
    {
        Assert.Equal((2, 3), RenderHelpers.ResolveCollectionPart("2/3"));
        // A part above the total is cut to the total: "3/2" gives (3,3). Unreadable text gives
        // (1,1).
        Assert.Equal((3, 3), RenderHelpers.ResolveCollectionPart("3/2"));
        Assert.Equal((1, 1), RenderHelpers.ResolveCollectionPart("x"));

        // With no gradient stops, level 50 gives grey (120,120,120).
        var grey = RenderHelpers.GetColorRating(new ColorizeRatingOptions { LevelUser = 50 })!.Value.ToPixel<Rgba32>();
        Assert.Equal(new Rgba32(120, 120, 120), grey);
        Assert.Null(RenderHelpers.GetColorRating(new ColorizeRatingOptions { EnabledUser = false }));
        // Level 150 lies past the last stop at 100, so it takes that stop's blue.
        var gradient = new ColorizeRatingOptions { LevelUser = 150, GradientStops = new() { new() { Offset = 0, ColorUser = "#FF0000" }, new() { Offset = 100, ColorUser = "#0000FF" } } };
        Assert.Equal(Blue, RenderHelpers.GetColorRating(gradient)!.Value.ToPixel<Rgba32>());

        // A text longer than 12 is cut and ends in "...". "Monza" fits and is left unchanged.
        Assert.Equal("Grand Prix...", new DataConverterHost().TruncateString("Grand Prix of Monaco", "12"));
        Assert.Equal("Monza", new DataConverterHost().TruncateString("Monza", "12"));
        Assert.Equal(0, new DataConverterHost().PercentTo(0, "30"));

        var item = new BlockDataContext { CurrentItem = new JaltaNor.FlexRenderer.Models.Base.RenderObject { Name = "20" } };
        Assert.Equal(20, DataResolver.ResolveInt("{Item.Name}", item));
        // With isAllowDataSource false, the data placeholder is not resolved and the result is
        // null.
        Assert.Null(DataResolver.ResolveInt("{Item.Name}", item, isAllowDataSource: false));
        // The component context puts "{Item.Name}" in place of <{number}>, which then resolves
        // against the item to 20.
        var context = DataResolver.ResolveComponentContext("<{number}>", new Dictionary<string, object> { ["number"] = "{Item.Name}" });
        Assert.Equal(20, DataResolver.ResolveInt(context, item));
    }

    [Fact]
    public void ColoursAndPointsReadBackAsWritten()
    {
        var file = Path.Combine(Path.GetTempPath(), "rules_colours.json");
        // The alpha of 128 must survive the file round trip.
        var colours = new Dictionary<string, Color?> { ["Fill"] = Color.FromRgba(255, 0, 0, 128) };
        Serializer.Serialize(colours, file);
        Assert.Equal(colours, Serializer.Deserialize<Dictionary<string, Color?>>(file));

        var options = new JsonSerializerOptions { Converters = { new PointJsonConverter() } };
        // Point.Empty and a negative coordinate both round-trip through PointJsonConverter.
        var points = new Dictionary<string, Point> { ["At"] = Point.Empty, ["To"] = new Point(-5, 3) };
        Assert.Equal(points, JsonSerializer.Deserialize<Dictionary<string, Point>>(JsonSerializer.Serialize(points, options), options));
    }
}
