/*
 * Checks data binding end to end: each test writes layout, component, vars or localization JSON
 * through the TestLayouts helpers, renders it against session, lineup or event render objects, and
 * asserts on image sizes and single pixel colours. Most tests share the static Monza session,
 * whose name switches triggers and RenderIf conditions. One test instead drives Renderer.Render
 * with the shipped OverlayLive layout and reads the PNG files it writes to the temp folder.
 */
using JaltaNor.FlexRenderer;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Models.RenderObjects;
using JaltaNor.SharedLibrary.Models;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using static JaltaNor.Tests.TestLayouts;

namespace JaltaNor.Tests;

/// <summary>
/// R5: expressions, converters, localization, layer vars, components with vars and triggers.
/// R6: Renderer.Render and the season lists driving itemstacks.
/// </summary>
public class BindingTests
{
    /// <summary>
    /// The name "Monza" is what the StringEquals trigger matches; a session named "Spa" turns that
    /// trigger off and the RenderIf condition on.
    /// </summary>
    private static readonly SessionRenderObject Monza = new() { Name = "Monza" };

    [Fact]
    public void VarsComponentsConvertersAndTriggersShapeTheBlocks()
    {
        // The component's Fill holds a `<fill>` placeholder, which the Vars of the Component block
        // fill with blue.
        Write("Components/r5_swatch.json", """
            { "BlockType": "Shape", "Width": 10, "Height": 10, "ShapeOptions": { "Fill": "<fill>" } }
            """);
        var layout = Layout("r5_binding", """
            { "BlockType": "Stack", "Orientation": "Vertical", "Items": [
              { "BlockType": "Shape", "Width": 10, "Height": 10, "ShapeOptions": { "Fill": "{color}" } },
              { "BlockType": "Component", "ComponentOptions": { "ComponentName": "r5_swatch", "Vars": { "fill": "#0000FF" } } },
              { "BlockType": "Shape", "Width": 10, "Height": 10, "ShapeOptions": { "Fill": "#FF0000" },
                "Triggers": [ { "Condition": "{Session.Name, Converter=StringEquals, Parameter=Monza}",
                                "Setters": [ { "Property": "Width", "Value": 20 } ] } ] },
              { "BlockType": "Shape", "Width": 10, "Height": 10, "ShapeOptions": { "Fill": "#00FF00" },
                "RenderIf": "{Session.Name, Converter=StringEquals, Parameter=Spa}" } ] }
            """);
        // The vars.json in the layer folder supplies {color} for the first shape, so it must be
        // green.
        Write("Layouts/r5_binding/1_main/vars.json", """{ "color": "#00FF00" }""");

        using var image = Render(layout, Monza);
        using var spa = Render(layout, new SessionRenderObject { Name = "Spa" });

        // With Monza, the third square is widened to 20 by its trigger and the fourth is hidden by
        // RenderIf, so the stack is 20 wide and 3 × 10 = 30 high. With Spa, no trigger fires, so
        // it stays 10 wide, and the fourth square shows, giving 40 high with green at y 35.
        Assert.Equal((20, 30), (image.Width, image.Height));
        // The red pixel at (15, 25) lies past the original 10-pixel width, which proves the Width
        // setter took effect.
        Assert.Equal((Green, Blue, Red, Red), (image[5, 5], image[5, 15], image[5, 25], image[15, 25]));
        Assert.Equal((10, 40), (spa.Width, spa.Height));
        Assert.Equal(Green, spa[5, 35]);
    }

    [Fact]
    public void TextResolvesDataExpressionsAndLocalizedKeys()
    {
        Write("Localization/r5_loc.json", """{ "r5_title": "WWWWWWWWWW" }""");
        var layout = Layout("r5_text", """
            { "BlockType": "Text", "FontName": "DejaVu Sans", "FontSize": 20, "Foreground": "#FFFFFF",
              "TextOptions": { "Text": "[r5_title] {Session.Name, Converter=StringToUpperString}" } }
            """);

        // Only with ActiveLocalization set is [r5_title] replaced by ten wide W characters, which
        // is why the localized image must be more than 50 pixels wider than the plain one.
        using var localized = Render(layout, new RenderOptions { ActiveLocalization = "r5_loc" }, Monza);
        using var plain = Render(layout, Monza);
        using var shortName = Render(layout, new RenderOptions { ActiveLocalization = "r5_loc" }, new SessionRenderObject { Name = "Spa" });

        Assert.True(localized.Width > plain.Width + 50);
        // The names go through StringToUpperString, so MONZA against SPA must differ by more than
        // 20 pixels.
        Assert.True(localized.Width > shortName.Width + 20);
        Assert.True(Count(localized, White) > 100);
    }

    [Fact]
    public void AnExpressionNamingAMissingDataObjectFails()
    {
        var layout = Layout("r5_missing", """
            { "BlockType": "Text", "FontName": "DejaVu Sans", "FontSize": 20, "Foreground": "#FFFFFF", "TextOptions": { "Text": "{Nope.Name}" } }
            """);

        // Naming an object that no render object supplies must throw, with the name quoted in the
        // message.
        var error = Assert.Throws<InvalidDataException>(() => Render(layout, Monza));
        Assert.Contains("'Nope'", error.Message);
    }

    [Fact]
    public void RendererDrawsTheSessionNameWithTheShippedLayout()
    {
        // Both files go to the shared temp folder and are overwritten on each run.
        var file = Path.Combine(Path.GetTempPath(), "r6_overlay.png");
        var longFile = Path.Combine(Path.GetTempPath(), "r6_overlay_long.png");

        new Renderer().Render(RenderType.OverlayLive, file, Monza);
        new Renderer().Render(RenderType.OverlayLive, longFile, new SessionRenderObject { Name = "Monza Grand Prix of Italy" });

        using var image = Image.Load<Rgba32>(file);
        using var longImage = Image.Load<Rgba32>(longFile);
        // The pixel at (1, 1) carries the shipped layout's background colour. Both names give the
        // same height while the longer one widens the image, so width follows the text and height
        // does not.
        Assert.Equal(new Rgba32(0x1E, 0x2A, 0x3A), image[1, 1]);
        Assert.True(Count(image, White) > 100);
        Assert.True(image.Height > 40 && longImage.Height == image.Height, $"{image.Width}x{image.Height} {longImage.Width}x{longImage.Height}");
        Assert.True(longImage.Width > image.Width + 150);
    }

    [Fact]
    public void LineupsAndEventsListsDriveItemstacks()
    {
        // This raw string has no $, so {{source}} and {{fill}} stay literal text for the Replace
        // calls below. In the $$ string, the single-brace binding expressions they are replaced
        // with pass through unchanged.
        const string column = """
            { "BlockType": "Itemstack", "Orientation": "Vertical", "ItemStackOptions": { "ItemSource": "{{source}}",
              "Template": { "BlockType": "Shape", "Width": 10, "Height": 10, "ShapeOptions": { "Fill": "{{fill}}" } } } }
            """;
        var layout = Layout("r6_lists", $$"""
            { "BlockType": "Stack", "Orientation": "Horizontal", "Items": [
              {{column.Replace("{{source}}", "{Lineups.Lineups}").Replace("{{fill}}", "#FF0000")}},
              {{column.Replace("{{source}}", "{Events.Events}").Replace("{{fill}}", "#0000FF")}} ] }
            """);
        // Three lineups give a red column 30 high and two events give a blue column 20 high. Side
        // by side they make 20 × 30, and (15, 25) below the blue column stays transparent.
        var lineups = new LineupsSeasonRenderObject { Lineups = new() { new(), new(), new() } };
        var events = new EventsSeasonRenderObject { Events = new() { new(), new() } };

        using var image = Render(layout, lineups, events);

        Assert.Equal((20, 30), (image.Width, image.Height));
        Assert.Equal((Red, Blue, Red), (image[5, 25], image[15, 15], image[5, 5]));
        Assert.Equal(0, image[15, 25].A);
    }
}
