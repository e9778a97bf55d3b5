using JaltaNor.FlexRenderer.Services;

using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.Base;

/// <summary>
/// A grid row: "Height" is a number of pixels, or "*" for the row that takes the spare height.
/// </summary>
internal class GridRowDefinition
{
    [JsonIgnore]
    public int Index { get; set; }

    [JsonIgnore]
    public int Height { get; set; }

    [JsonPropertyName("Height")]
    public object? HeightUser { get; set; }

    [JsonIgnore]
    public object? IsStretchHeightUser => HeightUser;

    [JsonIgnore]
    public bool IsStretchHeight { get; set; }

    public void PreresolveProperties(Block block)
    {
        HeightUser = DataResolver.ResolveComponentContext(HeightUser, block.ComponentContext);
    }
}

/// <summary>
/// A grid column: "Width" is a number of pixels, or "*" for the column that takes the spare width.
/// </summary>
internal class GridColDefinition
{
    [JsonIgnore]
    public int Index { get; set; }

    [JsonIgnore]
    public int Width { get; set; }

    [JsonPropertyName("Width")]
    public object? WidthUser { get; set; }

    [JsonIgnore]
    public object? IsStretchWidthUser => WidthUser;

    [JsonIgnore]
    public bool IsStretchWidth { get; set; }

    public void PreresolveProperties(Block block)
    {
        WidthUser = DataResolver.ResolveComponentContext(WidthUser, block.ComponentContext);
    }
}
