using JaltaNor.FlexRenderer.Services;

using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.Base;

/// <summary>
/// A table row's measured height and the margins its cells hand up to it.
/// </summary>
internal class TableRowDefinition
{
    public int Height { get; set; }
    public int MarginTop { get; set; }
    public int MarginBottom { get; set; }
}

/// <summary>
/// A table column: its header text, the template of its cells, and its size. A multi-column expands
/// into one column for each item of MultiColumnHeadersSource.
/// </summary>
internal class TableColumnDefinition
{
    public string? Header { get; set; }

    public Block? ItemTemplate { get; set; }

    public bool IsSeparator { get; set; }

    public int GroupId { get; set; }

    [JsonPropertyName("Width")]
    public object? WidthUser { get; set; }

    [JsonPropertyName("StretchWidth")]
    public object? IsStretchWidthUser { get; set; }

    [JsonPropertyName("RenderIf")]
    public object? RenderIfUser { get; set; }

    [JsonPropertyName("MarginLeft")]
    public object? MarginLeftUser { get; set; }

    [JsonPropertyName("MarginRight")]
    public object? MarginRightUser { get; set; }

    [JsonPropertyName("MultiColumnHeadersSource")]
    public object? MultiColumnHeadersSourceUser { get; set; }

    [JsonPropertyName("MultiColumnItemsSource")]
    public object? MultiColumnItemsSourceUser { get; set; }

    /// <summary>
    /// The item's member that holds the cells of the expanded columns.
    /// </summary>
    [JsonIgnore]
    public string? MultiColumnItemsSource => DataResolver.StripExpressionToken(MultiColumnItemsSourceUser?.ToString());

    public Block? MultiColumnHeaderTemplate { get; set; }

    [JsonIgnore]
    public bool IsMultiColumn { get; set; }

    [JsonIgnore]
    public int MultiColumnIndex { get; set; }

    [JsonIgnore]
    public int Index { get; set; }

    [JsonIgnore]
    public bool IsRender => RenderIfUser.ResolveBool() != false;

    [JsonIgnore]
    public bool IsStretchWidth { get; set; }

    [JsonIgnore]
    public int Width { get; set; }

    [JsonIgnore]
    public int MarginLeft { get; set; }

    [JsonIgnore]
    public int MarginRight { get; set; }

    [JsonIgnore]
    public Block? HeaderItem { get; set; }

    [JsonIgnore]
    public List<Block> Items { get; set; } = new();

    public void PreresolveProperties(Block block)
    {
        RenderIfUser = RenderIfUser.ResolveBool(block);
    }
}
