/*
 * Checks how containers place their children: stacks by orientation, direction, spacing and
 * padding, a grid by row, column and star width, a canvas by position, and itemstacks and tables
 * repeating templates over bound lists. Square builds the JSON of a 10 × 10 filled shape, so the
 * expected sizes and pixel positions follow from multiples of 10. Each test renders through the
 * TestLayouts helpers and asserts on image size, colours and transparency.
 */
using JaltaNor.FlexRenderer.Models.RenderObjects;
using SixLabors.ImageSharp;
using static JaltaNor.Tests.TestLayouts;

namespace JaltaNor.Tests;

/// <summary>
/// R3: stack, grid and canvas placement. R4: itemstack and table over a bound list.
/// </summary>
public class ContainerTests
{
    /// <summary>
    /// The extra text is pasted verbatim ahead of ShapeOptions, so it must end with a comma.
    /// </summary>
    private static string Square(string fill, string extra = "") =>
        $$"""{ "BlockType": "Shape", "Width": 10, "Height": 10, {{extra}} "ShapeOptions": { "Fill": "{{fill}}" } }""";

    [Fact]
    public void StacksPlaceItemsAlongTheirOrientationDirectionAndSpacing()
    {
        var leftToRight = Layout("r3_stack", $$"""
            { "BlockType": "Stack", "Orientation": "Horizontal", "Spacing": 5, "Items": [ {{Square("#FF0000")}}, {{Square("#0000FF")}} ] }
            """);
        var rightToLeft = Layout("r3_stack_rtl", $$"""
            { "BlockType": "Stack", "Orientation": "Horizontal", "Spacing": 5, "PanelOptions": { "HorizontalDirection": "RightToLeft" },
              "Items": [ {{Square("#FF0000")}}, {{Square("#0000FF")}} ] }
            """);
        var vertical = Layout("r3_stack_v", $$"""
            { "BlockType": "Stack", "Orientation": "Vertical", "Items": [ {{Square("#FF0000")}}, {{Square("#0000FF")}} ] }
            """);
        var bottomToTop = Layout("r3_stack_btt", $$"""
            { "BlockType": "Stack", "Orientation": "Vertical", "PaddingTop": 6, "PanelOptions": { "VerticalDirection": "BottomToTop" },
              "Items": [ {{Square("#FF0000")}}, {{Square("#0000FF")}} ] }
            """);

        using var ltr = Render(leftToRight);
        using var rtl = Render(rightToLeft);
        using var down = Render(vertical);
        using var up = Render(bottomToTop);

        // The width is 10 + 5 + 10 = 25, and x 12 falls in the spacing gap, so it is transparent.
        Assert.Equal((25, 10), (ltr.Width, ltr.Height));
        Assert.Equal((Red, 0, Blue), (ltr[5, 5], ltr[12, 5].A, ltr[20, 5]));
        Assert.Equal((Blue, Red), (rtl[5, 5], rtl[20, 5]));
        Assert.Equal((10, 20), (down.Width, down.Height));
        Assert.Equal((Red, Blue), (down[5, 5], down[5, 15]));
        // BottomToTop reverses the order below the 6-pixel top padding. The height is 6 + 10 + 10
        // = 26, rows 0–5 are empty, blue fills y 6–15 and red fills y 16–25.
        Assert.Equal((26, 0, Blue, Blue, Red, Red), (up.Height, up[5, 5].A, up[5, 6], up[5, 15], up[5, 16], up[5, 25]));
    }

    [Fact]
    public void GridPlacesCellsByRowAndColumnAndStretchesTheStarColumn()
    {
        var layout = Layout("r3_grid", $$"""
            { "BlockType": "Stack", "Orientation": "Vertical", "Width": 100, "Items": [
              { "BlockType": "Grid", "GridOptions": { "Rows": [ { "Height": 10 }, { "Height": 10 } ], "Cols": [ { "Width": 30 }, { "Width": "*" } ] },
                "Items": [ {{Square("#FF0000")}}, {{Square("#0000FF", "\"GridRow\": 1, \"GridCol\": 1, \"HorizontalAlignment\": \"Right\",")}} ] },
              { "BlockType": "Canvas", "Items": [ {{Square("#00FF00", "\"PositionX\": 40, \"PositionY\": 2,")}} ] } ] }
            """);

        using var image = Render(layout);

        // The two grid rows give 20. The canvas adds 12, since its square sits at y 2 and is 10
        // high, for 32 in all. The star column takes 100 − 30 = 70, so the right-aligned blue
        // square ends at x 99 and (50, 15) stays empty. Green starts at y 20 + 2 = 22.
        Assert.Equal((100, 32), (image.Width, image.Height));
        Assert.Equal((Red, Blue), (image[5, 5], image[95, 15]));
        Assert.Equal(0, image[50, 15].A);
        Assert.Equal((Green, 0), (image[45, 25], image[45, 21].A));
    }

    [Fact]
    public void ItemstackRepeatsItsTemplateOverTheSortedLimitedList()
    {
        var layout = Layout("r4_itemstack", $$"""
            { "BlockType": "Itemstack", "Orientation": "Vertical",
              "ItemStackOptions": { "ItemSource": "{Lineups.Lineups}", "OrderBy": "Name", "Limit": 2, "Template": {{Square("{Item.Name}")}} } }
            """);
        // The names are colour strings, so {Item.Name} doubles as the fill. Ordinal order is
        // "#0000FF" < "#00FF00" < "#FF0000", and Limit 2 keeps blue then green.
        var lineups = new LineupsSeasonRenderObject { Lineups = new() { new() { Name = "#FF0000" }, new() { Name = "#00FF00" }, new() { Name = "#0000FF" } } };

        using var image = Render(layout, lineups);

        Assert.Equal((10, 20), (image.Width, image.Height));
        Assert.Equal((Blue, Green), (image[5, 5], image[5, 15]));
    }

    [Fact]
    public void TableDrawsAHeaderAndOneRowACellForEachItem()
    {
        var layout = Layout("r4_table", """
            { "BlockType": "Table", "FontName": "DejaVu Sans", "FontSize": 16, "Foreground": "#FFFFFF",
              "TableOptions": { "ItemsSource": "{Events.Events}", "ColSpacing": 10, "RowSpacing": 4,
                "HeaderTemplate": { "BlockType": "Text", "Foreground": "#00FF00" },
                "Columns": [
                  { "Header": "Event", "ItemTemplate": { "BlockType": "Text", "TextOptions": { "Text": "{Item.Name}" } } },
                  { "Header": "No", "ItemTemplate": { "BlockType": "Shape", "Width": 12, "Height": 12, "ShapeOptions": { "Fill": "#FF0000" } } } ] } }
            """);
        var events = new EventsSeasonRenderObject { Events = new() { new() { Name = "Monza" }, new() { Name = "Spa" }, new() { Name = "Imola" } } };

        using var image = Render(layout, events);

        // The header is the only green content. Red rows are grouped into runs of consecutive y,
        // and there must be exactly three runs, one per event.
        var headerHeight = Enumerable.Range(0, image.Height).Last(y => Count(image, Green, new Rectangle(0, y, image.Width, 1)) > 0);
        var redRows = Enumerable.Range(0, image.Height).Where(y => Count(image, Red, new Rectangle(0, y, image.Width, 1)) > 0).ToList();
        Assert.Equal(3, redRows.Where((y, i) => i == 0 || redRows[i - 1] != y - 1).Count());
        Assert.True(redRows[0] > headerHeight);
        Assert.True(Count(image, White) > 50);
        // The shape column must sit right of the text column, given ColSpacing between them.
        Assert.True(Extent(image, Red).left > Extent(image, White).right);
    }

    [Fact]
    public void TableCellsStayInTheirColumnsPastAColumnWithoutTemplateAndPaddingRowsGetMultiColumnCells()
    {
        var layout = Layout("r4_table_columns", $$"""
            { "BlockType": "Table", "TableOptions": { "ItemsSource": "{Lineups.Teams}", "RowCount": 2,
                "Columns": [ { "ItemTemplate": {{Square("#FF0000")}} }, { "Header": "Gap" }, { "ItemTemplate": {{Square("#0000FF")}} },
                  { "MultiColumnHeadersSource": "{Lineups.Lineups}", "MultiColumnItemsSource": "Lines", "ItemTemplate": {{Square("#00FF00")}} } ] } }
            """);
        // One team with one line fills the first row. RowCount 2 adds a padding row, and the
        // single lineup supplies one multi-column header.
        var lineups = new LineupsSeasonRenderObject { Lineups = new() { new() }, Teams = new() { new() { Lines = new() { new() } } } };

        using var image = Render(layout, lineups);

        // The width 30 = 3 × 10 means the templateless "Gap" column takes no width, yet blue still
        // lands in its own column. (25, 15) shows that the padding row also gets the multi-column
        // green cell.
        Assert.Equal((30, 20), (image.Width, image.Height));
        Assert.Equal((Red, Blue, Green, Green), (image[5, 5], image[15, 5], image[25, 5], image[25, 15]));
    }

    [Fact]
    public void TableHeaderTemplateGetsItsTextAfterAMarkerAndHeaderHeightSetsTheBand()
    {
        var layout = Layout("r4_table_header", $$"""
            { "BlockType": "Table", "PaddingTop": 5, "FontName": "DejaVu Sans", "FontSize": 16, "Foreground": "#00FF00",
              "TableOptions": { "ItemsSource": "{Events.Events}", "HeaderHeight": 40, "RowHeight": 26,
                "HeaderTemplate": { "BlockType": "Stack", "Orientation": "Horizontal", "Items": [ {{Square("#0000FF")}}, { "BlockType": "Text" } ] },
                "Columns": [ { "Header": "Team", "ItemTemplate": {{Square("#FF0000")}} } ] } }
            """);
        var events = new EventsSeasonRenderObject { Events = new() { new() { Name = "Monza" } } };

        using var image = Render(layout, events);

        Assert.True(Count(image, Green) > 50);
        Assert.True(Extent(image, Green).left > Extent(image, Blue).right);
        var redRows = Enumerable.Range(0, image.Height).Where(y => Count(image, Red, new Rectangle(0, y, image.Width, 1)) > 0).ToList();
        // The first red row is PaddingTop 5 + HeaderHeight 40 = 45, and the image ends after one
        // RowHeight of 26, at 71. Green header text right of the blue square shows the header text
        // went into the template's Text block.
        Assert.Equal((5 + 40, 5 + 40 + 26), (redRows[0], image.Height));
    }
}
