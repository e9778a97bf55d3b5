namespace JaltaNor.FlexRenderer.Models.Base;

/// <summary>
/// The data item a block shows, as {Item}, {ItemIndex} and {ColumnIndex} read it.
/// </summary>
internal class BlockDataContext
{
    public object? CurrentItem { get; set; }
    public int CurrentItemIndex { get; set; }
    public int CurrentColumnIndex { get; set; }
}
