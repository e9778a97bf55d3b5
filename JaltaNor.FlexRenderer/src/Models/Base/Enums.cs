/*
 * Named choices for block kinds, panel orientation and direction, shape outlines and statistics
 * value kinds; the enumerations carry no behaviour of their own.
 */
namespace JaltaNor.FlexRenderer.Models.Base;

public enum BlockType
{
    Text,
    Image,
    Stack,
    Dock,
    Grid,
    Itemstack,
    Table,
    Canvas,
    Component,
    Shape,
}

/// <summary>
/// A panel without an orientation lays out along neither axis.
/// </summary>
public enum PanelOrientation
{
    None,
    Horizontal,
    Vertical,
}

public enum PanelHorizontalDirection
{
    /// <summary>
    /// As the first member, LeftToRight is the value of an unset direction.
    /// </summary>
    LeftToRight,
    RightToLeft,
}

public enum PanelVerticalDirection
{
    TopToBottom,
    BottomToTop,
}

public enum ShapeType
{
    Rectangle,
    Ellipse,
}

public enum ValueStatisticsType
{
    /// <summary>
    /// Undefined comes first, so an unset ValueStatisticsType reads as Undefined.
    /// </summary>
    Undefined,
    Number,
    String,
    Time,
    Gap,
    Rating,
    Stints,
    Separator,
    Tyres,
    SecondaryNumber,
    DriverCompact,
    Colours,
    Transparent,
}
