using JaltaNor.FlexRenderer.Models;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Models.BlockOptions;
using JaltaNor.FlexRenderer.Services;

using SixLabors.Fonts;

using System.IO;

using System.Text.Json.Serialization;
using JaltaNor.SharedLibrary.Utils;
using TextOptions = JaltaNor.FlexRenderer.Models.BlockOptions.TextOptions;

namespace JaltaNor.FlexRenderer.Models
{
    /// <summary>
    /// Represents a basic element of the layer.
    /// </summary>
    internal class Block
    {
        /// <summary>
        /// Name of block.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Type of block.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        [JsonPropertyName("BlockType")]
        public BlockType? BlockTypeUser { get; set; }
        /// <summary>
        /// Type of block.
        /// </summary>
        [JsonIgnore]
        public BlockType BlockType
        {
            get
            {
                // Reading BlockType throws when no type was given, so any code that reads it needs
                // a type to be set, or ResolveComponent to have run, beforehand.
                return (BlockTypeUser == null ? throw new InvalidDataException($"BlockType for '{Name ?? "unknown block"}' is not specified") : BlockTypeUser.Value);
            }
        }
        /// <summary>
        /// Whether this block is container (Stack, Dock, Grid, Itemstack, Table, Canvas)
        /// </summary>
        public bool IsContainer { get => RenderHelpers.IsContainer(BlockType); }

        /// <summary> List of triggers </summary>
        public List<TriggerItem> Triggers { get; set; }

        /// <summary>
        /// Whether to automatically remove the block if it does not contain any child elements for rendering.
        /// </summary>
        [JsonPropertyName("RenderIf")]
        public object RenderIfUser { get; set; } = null;

        /// <summary>
        /// When its value is true, it will not be removed when reducing the number of rendering elements.
        /// </summary>
        [JsonPropertyName("RenderForce")]
        public object IsRenderForceUser { get; set; } = null;

        /// <summary>
        /// Whether the block is rendered (cached value).
        /// </summary>
        [JsonIgnore]
        public bool IsRender { get; set; } = true;

        /// <summary>
        /// When the value is true, it indicates that its size is not determined and will need to be adjusted.
        /// </summary>
        [JsonPropertyName("IsTransparent")]
        public object IsTransparentUser { get; set; } = null;
        /// <summary>
        /// When the value is true, it indicates that its size is not determined and will need to be adjusted.
        /// </summary>
        [JsonIgnore]
        public bool IsTransparent { get => IsTransparentUser.ResolveBool(this) == true; }
        /// <summary>
        /// Opacity value. If not set by the user, the value is 100.
        /// </summary>
        [JsonPropertyName("Opacity")]
        public object OpacityUser { get; set; } = null;
        /// <summary>
        /// Opacity value. If not set by the user, the value is 100.
        /// </summary>
        [JsonIgnore]
        public int Opacity => OpacityUser.ResolveInt(null) ?? 100;
        // Convert to float
        public float OpacityFloat => Opacity == 100 ? 1 : Opacity / 100f;
        /// <summary>
        /// Path to an external JSON file containing the render layer. Used if the component is not set directly.
        /// </summary>
        [JsonPropertyName("Source")]
        public object SourceUser { get; set; } = null;
        /// <summary>
        /// The name of the font used. If not set by the user, the inherited value is used. If there is no inherited value, an exception is thrown.
        /// </summary>
        [JsonPropertyName("FontName")]
        public object FontNameUser { get; set; } = null;
        /// <summary>
        /// The size of the font used. If not set by the user, the inherited value is used. If there is no inherited value, an exception is thrown.
        /// </summary>
        [JsonPropertyName("FontSize")]
        public object FontSizeUser { get; set; } = null;
        /// <summary>
        /// Text color. Examples of valid color values: (Valid colors are at https://docs.sixlabors.com/api/ImageSharp/SixLabors.ImageSharp.Color.html)
        /// </summary>
        [JsonPropertyName("Foreground")]
        public object ForegroundUser { get; set; } = null;
        /// <summary>
        /// The name of the component from which the properties and sub-blocks will be inherited. Used when the block type is "component".
        /// </summary>
        [JsonPropertyName("ComponentName")]
        public object ComponentNameUser { get; set; } = null;
        /// <summary>
        /// Width of element. If not set by the user, the value is determined based on the content of the element. Specifying as "*" stretches the width to the available space. In text elements, the calculated width is subtracted from the available width, and the value of the element's width is set to that difference.
        /// </summary>
        [JsonPropertyName("Width")]
        public object WidthUser { get; set; } = null;
        /// <summary>
        /// Width of element. If not set by the user, the value is determined based on the content of the element. Specifying as "*" stretches the width to the available space. In text elements, the calculated width is subtracted from the available width, and the value of the element's width is set to that difference.
        /// </summary>
        [JsonIgnore]
        public int Width { get; set; }
        /// <summary>
        /// Height of element. If not set by the user, the value is determined based on the content of the element. Specifying as "*" stretches the height to the available space.
        /// </summary>
        [JsonPropertyName("Height")]
        public object HeightUser { get; set; } = null;
        /// <summary>
        /// Height of element. If not set by the user, the value is determined based on the content of the element. Specifying as "*" stretches the height to the available space.
        /// </summary>
        [JsonIgnore]
        public int Height { get; set; }
        /// <summary>
        /// Maximum width of element. Specifying as "*" stretches the width to the available space. In text elements, the calculated width is subtracted from the available width, and the value of the element's width is set to that difference.
        /// </summary>
        [JsonPropertyName("MaxWidth")]
        public object MaxWidthUser { get; set; } = null;
        /// <summary>
        /// Maximum height of element. Specifying as "*" stretches the height to the available space.
        /// </summary>
        [JsonPropertyName("MaxHeight")]
        public object MaxHeightUser { get; set; } = null;
        /// <summary>
        /// Whether the width is stretched to the available space.
        /// </summary>
        [JsonPropertyName("StretchWidth")]
        public object StretchWidthUser { get; set; } = null;
        /// <summary>
        /// Whether the width is stretched to the available space.
        /// </summary>
        [JsonIgnore]
        public bool IsStretchWidth { get; set; } = false;
        /// <summary>
        /// Whether the height is stretched to the available space.
        /// </summary>
        [JsonPropertyName("StretchHeight")]
        public object StretchHeightUser { get; set; } = null;
        /// <summary>
        /// Whether the height is stretched to the available space.
        /// </summary>
        [JsonIgnore]
        public bool IsStretchHeight { get; set; } = false;
        /// <summary>
        /// Position of the element and its child in relation to the given alignment (Left, Right, Top, Bottom etc.)
        /// </summary>
        [JsonPropertyName("Point")]
        public SixLabors.ImageSharp.Point? PointUser { get; set; } = null;
        /// <summary>
        /// Position of the element and its child in relation to the given alignment (Left, Right, Top, Bottom etc.)
        /// </summary>
        [JsonIgnore]
        public SixLabors.ImageSharp.Point Point => PointUser ?? SixLabors.ImageSharp.Point.Empty;
        /// <summary>
        /// Horizontal content alignment. Possible values: (Left = Invariant code for the default (left to right) layout, Right = Invariant code for the opposite (right to left) layout., Center = Invariant code for the horizontal center alignment.)
        /// </summary>
        [JsonPropertyName("HorizontalAlignment")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public HorizontalAlignment? HorizontalAlignmentUser { get; set; } = null;
        /// <summary>
        /// Horizontal content alignment.
        /// </summary>
        [JsonIgnore]
        public HorizontalAlignment HorizontalAlignment => HorizontalAlignmentUser ?? 0;
        /// <summary>
        /// Vertical content alignment. Possible values: (Top = Invariant code for the top vertical alignment (space below control)., Center = Invariant code for the vertically centered alignment., Baseline = Invariant code for the baseline vertical alignment., Bottom = Invariant code for the bottom vertical alignment (space above control).)
        /// </summary>
        [JsonPropertyName("VerticalAlignment")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public VerticalAlignment? VerticalAlignmentUser { get; set; } = null;
        /// <summary>
        /// Vertical content alignment.
        /// </summary>
        [JsonIgnore]
        public VerticalAlignment VerticalAlignment => VerticalAlignmentUser ?? 0;
        /// <summary>
        /// External spacing on all sides. [left, top, right, bottom] and can take 4, 2 or 1 values
        /// </summary>
        [JsonPropertyName("Margin")]
        public object MarginUser { get; set; } = null;
        /// <summary>
        /// External spacing on the left side.
        /// </summary>
        [JsonPropertyName("MarginLeft")]
        public object MarginLeftUser { get; set; } = null;
        /// <summary>
        /// External spacing on the left side.
        /// </summary>
        [JsonIgnore]
        public int MarginLeft => MarginLeftUser.ResolveInt(this) ?? 0;
        /// <summary>
        /// External spacing on the right side.
        /// </summary>
        [JsonPropertyName("MarginRight")]
        public object MarginRightUser { get; set; } = null;
        /// <summary>
        /// External spacing on the right side.
        /// </summary>
        [JsonIgnore]
        public int MarginRight => MarginRightUser.ResolveInt(this) ?? 0;
        /// <summary>
        /// External spacing on the top side.
        /// </summary>
        [JsonPropertyName("MarginTop")]
        public object MarginTopUser { get; set; } = null;
        /// <summary>
        /// External spacing on the top side.
        /// </summary>
        [JsonIgnore]
        public int MarginTop => MarginTopUser.ResolveInt(this) ?? 0;
        /// <summary>
        /// External spacing on the bottom side.
        /// </summary>
        [JsonPropertyName("MarginBottom")]
        public object MarginBottomUser { get; set; } = null;
        /// <summary>
        /// External spacing on the bottom side.
        /// </summary>
        [JsonIgnore]
        public int MarginBottom => MarginBottomUser.ResolveInt(this) ?? 0;
        /// <summary>
        /// Internal spacing on all sides. [left, top, right, bottom] and can take 4, 2 or 1 values
        /// </summary>
        [JsonPropertyName("Padding")]
        public object PaddingUser { get; set; } = null;
        /// <summary>
        /// Internal spacing on the left side.
        /// </summary>
        [JsonPropertyName("PaddingLeft")]
        public object PaddingLeftUser { get; set; } = null;
        /// <summary>
        /// Internal spacing on the left side.
        /// </summary>
        [JsonIgnore]
        public int PaddingLeft => PaddingLeftUser.ResolveInt(this) ?? 0;
        /// <summary>
        /// Internal spacing on the right side.
        /// </summary>
        [JsonPropertyName("PaddingRight")]
        public object PaddingRightUser { get; set; } = null;
        /// <summary>
        /// Internal spacing on the right side.
        /// </summary>
        [JsonIgnore]
        public int PaddingRight => PaddingRightUser.ResolveInt(this) ?? 0;
        /// <summary>
        /// Internal spacing on the top side.
        /// </summary>
        [JsonPropertyName("PaddingTop")]
        public object PaddingTopUser { get; set; } = null;
        /// <summary>
        /// Internal spacing on the top side.
        /// </summary>
        [JsonIgnore]
        public int PaddingTop => PaddingTopUser.ResolveInt(this) ?? 0;
        /// <summary>
        /// Internal spacing on the bottom side.
        /// </summary>
        [JsonPropertyName("PaddingBottom")]
        public object PaddingBottomUser { get; set; } = null;
        /// <summary>
        /// Internal spacing on the bottom side.
        /// </summary>
        [JsonIgnore]
        public int PaddingBottom => PaddingBottomUser.ResolveInt(this) ?? 0;
        /// <summary>
        /// Fill color combined with the inherited color from parent elements.
        /// </summary>
        [JsonPropertyName("Background")]
        public object BackgroundUser { get; set; } = null;
        /// <summary>
        /// Fill color combined with the inherited color from parent elements.
        /// </summary>
        [JsonIgnore]
        public SixLabors.ImageSharp.Color? Background
        {
            get
            {
                // This is resolved each time it is read, and gives null when no background colour
                // is given.
                return BackgroundUser.ResolveColor(this) ?? null;
            }
        }
        /// <summary>
        /// Path to the background image file or the name of the render block containing the background image.
        /// </summary>
        [JsonPropertyName("BackgroundImage")]
        public object BackgroundImageUser { get; set; } = null;
        /// <summary>
        /// Background image. Stretching or cropping is applied based on the specified options.
        /// </summary>
        [JsonIgnore]
        public SixLabors.ImageSharp.Image BackgroundImage { get; set; }

        /// <summary>
        /// Opacity value of the background image. If not defined, a value of 100 or the inherited value is applied. Acceptable values are integers from 0 to 100.
        /// </summary>
        [JsonPropertyName("BackgroundImageOpacity")]
        public object BackgroundImageOpacityUser { get; set; } = null;
        /// <summary>
        /// Opacity value of the background image. If not defined, a value of 100 or the inherited value is applied. Acceptable values are integers from 0 to 100.
        /// </summary>
        [JsonIgnore]
        public int BackgroundImageOpacity => BackgroundImageOpacityUser.ResolveInt(this) ?? 100;

        /// <summary>
        /// Whether to apply cropping when resizing the background image.
        /// </summary>
        [JsonPropertyName("UseBackgroundCrop")]
        public object IsUseBackgroundCropUser { get; set; } = null;
        /// <summary>
        /// Whether to apply cropping when resizing the background image.
        /// </summary>
        [JsonIgnore]
        public bool IsUseBackgroundCrop => IsUseBackgroundCropUser.ResolveBool(this) == true;

        /// <summary>
        /// Row (index) to which the block belongs in the parent element of type grid.
        /// </summary>
        [JsonPropertyName("GridRow")]
        public object GridRowUser { get; set; } = null;
        /// <summary>
        /// Row (index) to which the block belongs in the parent element of type grid.
        /// </summary>
        [JsonIgnore]
        public int GridRow => GridRowUser.ResolveInt(this) ?? 0;

        /// <summary>
        /// Column (index) to which the block belongs in the parent element of type grid.
        /// </summary>
        [JsonPropertyName("GridCol")]
        public object GridColUser { get; set; } = null;
        /// <summary>
        /// Column (index) to which the block belongs in the parent element of type grid.
        /// </summary>
        [JsonIgnore]
        public int GridCol => GridColUser.ResolveInt(this) ?? 0;

        /// <summary>
        /// X coordinate position of this block in the parent element of type canvas.
        /// </summary>
        [JsonPropertyName("PositionX")]
        public object PositionXUser { get; set; } = null;
        /// <summary>
        /// X coordinate position of this block in the parent element of type canvas.
        /// </summary>
        [JsonIgnore]
        public int PositionX => PositionXUser.ResolveInt(this) ?? 0;

        /// <summary>
        /// Y coordinate position of this block in the parent element of type canvas.
        /// </summary>
        [JsonPropertyName("PositionY")]
        public object PositionYUser { get; set; } = null;
        /// <summary>
        /// Y coordinate position of this block in the parent element of type canvas.
        /// </summary>
        [JsonIgnore]
        public int PositionY => PositionYUser.ResolveInt(this) ?? 0;


        /// <summary>
        /// Panel orientation (Horizontal / Vertical) in the case of a block of stack or itemstack types.
        /// </summary>
        [JsonPropertyName("Orientation")]
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public PanelOrientation? OrientationUser { get; set; } = null;
        /// <summary>
        /// The distance in pixels between the elements in case of stack (vertical orientation), itemstack (vertical orientation) or grid.
        /// </summary>
        [JsonPropertyName("Spacing")]
        public object SpacingUser { get; set; } = null;

        /// <summary>
        /// Data options used for scalar data/ data lists.
        /// </summary>
        [JsonPropertyName("DataOptions")]
        public DataOptions DataOptionsUser { get; set; } = null;
        public object DataOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public DataOptions DataOptions { get; set; } = null;

        /// <summary>
        /// Image options used for block type image.
        /// </summary>
        [JsonPropertyName("ImageOptions")]
        public ImageOptions ImageOptionsUser { get; set; } = null;
        public object ImageOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public ImageOptions ImageOptions { get; set; } = null;

        /// <summary>
        /// Text options used for block type text.
        /// </summary>
        [JsonPropertyName("TextOptions")]
        public TextOptions TextOptionsUser { get; set; } = null;
        public object TextOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public TextOptions TextOptions { get; set; } = null;

        /// <summary>
        /// Panel options used for type block types panel.
        /// </summary>
        [JsonPropertyName("PanelOptions")]
        public PanelOptions PanelOptionsUser { get; set; } = null;
        public object PanelOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public PanelOptions PanelOptions { get; set; } = null;

        /// <summary>
        /// Grid options used for block type grid.
        /// </summary>
        [JsonPropertyName("GridOptions")]
        public GridOptions GridOptionsUser { get; set; } = null;
        public object GridOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public GridOptions GridOptions { get; set; } = null;

        /// <summary>
        /// Itemstack options used for dynamic stack blocks with multiple data items.
        /// </summary>
        [JsonPropertyName("ItemStackOptions")]
        public ItemStackOptions ItemStackOptionsUser { get; set; } = null;
        public object ItemStackOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public ItemStackOptions ItemStackOptions { get; set; } = null;

        /// <summary>
        /// Table drawing options.
        /// </summary>
        [JsonPropertyName("TableOptions")]
        public TableOptions TableOptionsUser { get; set; } = null;
        public object TableOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public TableOptions TableOptions { get; set; } = null;

        /// <summary>
        /// Shape drawing options.
        /// </summary>
        [JsonPropertyName("ShapeOptions")]
        public ShapeOptions ShapeOptionsUser { get; set; } = null;
        public object ShapeOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public ShapeOptions ShapeOptions { get; set; } = null;

        /// <summary>
        /// Canvas options.
        /// </summary>
        [JsonPropertyName("CanvasOptions")]
        public CanvasOptions CanvasOptionsUser { get; set; } = null;
        public object CanvasOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public CanvasOptions CanvasOptions { get; set; } = null;

        /// <summary>
        /// Component options.
        /// </summary>
        [JsonPropertyName("ComponentOptions")]
        public ComponentOptions ComponentOptionsUser { get; set; } = null;
        public object ComponentOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public ComponentOptions ComponentOptions { get; set; } = null;
        /// <summary>
        /// Colorize options.
        /// </summary>
        [JsonPropertyName("Colorize")]
        public ColorizeOptions ColorizeOptionsUser { get; set; } = null;
        public object ColorizeOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public ColorizeOptions ColorizeOptions { get; set; } = null;
        /// <summary>
        /// Colorize Background options.
        /// </summary>
        [JsonPropertyName("ColorizeBackground")]
        public ColorizeOptions ColorizeBackgroundOptionsUser { get; set; } = null;
        public object ColorizeBackgroundOptionsExtern { get; set; } = null;
        [JsonIgnore]
        public ColorizeOptions ColorizeBackgroundOptions { get; set; } = null;

        /// <summary>
        /// Image for rendering.
        /// </summary>
        [JsonIgnore]
        public SixLabors.ImageSharp.Image Image { get; set; }

        [JsonIgnore]
        public bool IsRoot => _isRoot;
        private bool _isRoot = false;
        public void SetRoot() => _isRoot = true;

        /// <summary>
        /// Child items
        /// </summary>
        public List<Block> Items { get; set; }

        /// <summary>
        /// Parent block
        /// </summary>
        [JsonIgnore]
        public Block ParentBlock { get; set; }
        /// <summary>
        /// Context of data that should be rendered in this and child blocks.
        /// </summary>
        [JsonIgnore]
        public BlockDataContext DataContext { get; set; }
        /// <summary>
        /// Variable context of the component group of which this block is a part.
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, object> ComponentContext { get; set; }
        /// <summary>
        /// Debug ID
        /// </summary>
        [JsonIgnore]
        public int DebugId { get; set; }
        /// <summary>
        /// Padding is added on top of the content size, and margin on top of that. Any hidden block
        /// counts as 0 in every one of these sizes.
        /// </summary>
        public int InnerWidth => IsRender ? Width + PaddingLeft + PaddingRight : 0;
        public int InnerHeight => IsRender ? Height + PaddingTop + PaddingBottom : 0;
        public int OuterWidth => IsRender ? InnerWidth + MarginLeft + MarginRight : 0;
        public int OuterHeight => IsRender ? InnerHeight + MarginTop + MarginBottom : 0;

        /// <summary>
        /// Sum of the widths of child elements according to the current arrangement and spacing
        /// </summary>
        /// <returns></returns>
        private int GetChildsWidth(int spacing = 0)
        {
            // Widths add up with the spacing between items. For example, outer widths of 30 and 40
            // with spacing 5 give 75. Hidden items still count here, as 0 wide plus spacing.
            int width = 0;
            foreach (Block child in Items)
            {
                width += child.OuterWidth + spacing;
            }
            if (Items.Count > 0) width -= spacing;
            return width;
        }
        /// <summary>
        /// Sum of the heights of child elements according to the current arrangement and spacing
        /// </summary>
        /// <returns></returns>
        private int GetChildsHeight(int spacing = 0)
        {
            int height = 0;
            foreach (Block child in Items)
            {
                height += child.OuterHeight + spacing;
            }
            if (Items.Count > 0) height -= spacing;
            return height;
        }
        /// <summary>
        /// Populate the attributes of reserve and indentation from a string with four or two or one numbers
        /// </summary>
        private void PopulateMarginsAndPaddings()
        {
            string marginsVal = MarginUser.ResolveString(this);
            if (!string.IsNullOrEmpty(marginsVal))
            {
                try
                {
                    var parts = marginsVal.Split(",");
                    if (parts.Length == 1)
                    {
                        if (MarginLeftUser == null) MarginLeftUser = RenderHelpers.ToInt(parts[0]);
                        if (MarginRightUser == null) MarginRightUser = RenderHelpers.ToInt(parts[0]);
                        if (MarginTopUser == null) MarginTopUser = RenderHelpers.ToInt(parts[0]);
                        if (MarginBottomUser == null) MarginBottomUser = RenderHelpers.ToInt(parts[0]);
                    }
                    else if (parts.Length == 2)
                    {
                        if (MarginLeftUser == null) MarginLeftUser = RenderHelpers.ToInt(parts[0]);
                        if (MarginRightUser == null) MarginRightUser = RenderHelpers.ToInt(parts[0]);
                        if (MarginTopUser == null) MarginTopUser = RenderHelpers.ToInt(parts[1]);
                        if (MarginBottomUser == null) MarginBottomUser = RenderHelpers.ToInt(parts[1]);
                    }
                    else if (parts.Length == 4)
                    {
                        if (MarginLeftUser == null) MarginLeftUser = RenderHelpers.ToInt(parts[0]);
                        if (MarginRightUser == null) MarginRightUser = RenderHelpers.ToInt(parts[2]);
                        if (MarginTopUser == null) MarginTopUser = RenderHelpers.ToInt(parts[1]);
                        if (MarginBottomUser == null) MarginBottomUser = RenderHelpers.ToInt(parts[3]);
                    }
                    else
                    {
                        throw new InvalidDataException($"Incorrect margin value '{MarginUser}");
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidDataException($"Incorrect margin value '{MarginUser}", ex);
                }
            }
            string paddingVal = PaddingUser.ResolveString(this);
            if (!string.IsNullOrEmpty(paddingVal))
            {
                try
                {
                    var parts = paddingVal.Split(",");
                    if (parts.Length == 1)
                    {
                        if (PaddingLeftUser == null) PaddingLeftUser = RenderHelpers.ToInt(parts[0]);
                        if (PaddingRightUser == null) PaddingRightUser = RenderHelpers.ToInt(parts[0]);
                        if (PaddingTopUser == null) PaddingTopUser = RenderHelpers.ToInt(parts[0]);
                        if (PaddingBottomUser == null) PaddingBottomUser = RenderHelpers.ToInt(parts[0]);
                    }
                    else if (parts.Length == 2)
                    {
                        if (PaddingLeftUser == null) PaddingLeftUser = RenderHelpers.ToInt(parts[0]);
                        if (PaddingRightUser == null) PaddingRightUser = RenderHelpers.ToInt(parts[0]);
                        if (PaddingTopUser == null) PaddingTopUser = RenderHelpers.ToInt(parts[1]);
                        if (PaddingBottomUser == null) PaddingBottomUser = RenderHelpers.ToInt(parts[1]);
                    }
                    else if (parts.Length == 4)
                    {
                        if (PaddingLeftUser == null) PaddingLeftUser = RenderHelpers.ToInt(parts[0]);
                        if (PaddingRightUser == null) PaddingRightUser = RenderHelpers.ToInt(parts[2]);
                        if (PaddingTopUser == null) PaddingTopUser = RenderHelpers.ToInt(parts[1]);
                        if (PaddingBottomUser == null) PaddingBottomUser = RenderHelpers.ToInt(parts[3]);
                    }
                    else
                    {
                        throw new InvalidDataException($"Incorrect Padding value '{PaddingUser}");
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidDataException($"Incorrect Padding value '{PaddingUser}", ex);
                }
            }
        }
        /// <summary>
        /// Remove child items that are not subject to rendering.
        /// </summary>
        private void RemoveEmptyItems()
        {
            Items = Items.Where(i => i.IsRender).ToList();
            if (BlockType == BlockType.Grid)
            {
                for (int r = 0; r < GridOptions.Rows.Count; r++)
                {
                    for (int c = 0; c < GridOptions.Cols.Count; c++)
                    {
                        if (GridOptions.GridMatrix[r, c] != null && !GridOptions.GridMatrix[r, c].IsRender)
                            GridOptions.GridMatrix[r, c] = null;
                    }
                }
            }
            // A container with nothing left to show hides itself, unless RenderForce is true.
            if (Items.Any() == false && IsRenderForceUser.ResolveBool(this) != true)
                IsRender = false;
        }
        public string GetName()
        {
            if (!string.IsNullOrWhiteSpace(Name))
                return Name;
            else
                return BlockType.ToString();
        }

        /// <summary>
        /// Make a deep copy of the block
        /// </summary>
        /// <returns></returns>
        public Block GetDeepClone()
        {
            return this.Copy();
        }

        /// <summary>
        /// Handle triggered events. Should run before pre-resolving properties.
        /// </summary>
        public void ProcessTriggers()
        {
            if (Triggers == null || !Triggers.Any())
                return;

            foreach (var trigger in Triggers)
            {
                bool conditionValue = trigger.ConditionUser.ResolveBool(this) ?? false;
                bool? conditionAndValue = trigger.ConditionAndUser != null ? trigger.ConditionAndUser.ResolveBool(this) ?? false : null;
                bool? conditionOrValue = trigger.ConditionOrUser != null ? trigger.ConditionOrUser.ResolveBool(this) ?? false : null;
                // When there is no And or Or condition, Condition alone decides. If both are
                // given, And takes priority and Or is ignored. A condition that cannot be resolved
                // counts as false.
                if (conditionAndValue == null && conditionOrValue == null)
                {
                    if (conditionValue == false)
                        continue;
                }
                else if (conditionAndValue != null)
                {
                    if (conditionValue == false || conditionAndValue == false)
                        continue;
                }
                else if (conditionOrValue != null)
                {
                    if (conditionValue == false && conditionOrValue == false)
                        continue;
                }

                var setters = trigger.GetSetters();
                foreach (var setter in setters)
                {
                    var prop = setter.PropertyUser.ResolveString(this);
                    if (prop == null)
                        continue;
                    // Setter property names refer to the JSON name, so "User" is added to reach
                    // the raw user-facing property. For example, "Width" becomes "WidthUser".
                    prop += "User";

                    try
                    {
                        DataResolver.SetPropValue(this, prop, setter.ValueUser);
                    }
                    catch (Exception)
                    {
                        throw new InvalidOperationException($"Invalid trigger property '{prop}'");
                    }
                }
            }
        }

        /// <summary>
        /// Inherit the properties of the components before the current block.
        /// </summary>
        private void ResolveComponent()
        {
            // A component block takes on the component's type and every property the component
            // sets, so values set on the component override those set where it is used.
            if (BlockType == BlockType.Component)
            {
                ComponentOptionsUser ??= new ComponentOptions();

                string componentName = ComponentOptionsUser.GetComponentName(this);

                var component = BlockLoader.LoadComponent(componentName);
                BlockTypeUser = component.BlockType;
                if (component.RenderIfUser != null) RenderIfUser = component.RenderIfUser;
                if (component.IsRenderForceUser != null) IsRenderForceUser = component.IsRenderForceUser;
                if (component.SourceUser != null) SourceUser = component.SourceUser;
                if (component.OpacityUser != null) OpacityUser = component.OpacityUser;
                if (component.WidthUser != null) WidthUser = component.WidthUser;
                if (component.HeightUser != null) HeightUser = component.HeightUser;
                if (component.FontNameUser != null) FontNameUser = component.FontNameUser;
                if (component.FontSizeUser != null) FontSizeUser = component.FontSizeUser;
                if (component.ForegroundUser != null) ForegroundUser = component.ForegroundUser;
                if (component.VerticalAlignmentUser != null) VerticalAlignmentUser = component.VerticalAlignmentUser;
                if (component.HorizontalAlignmentUser != null) HorizontalAlignmentUser = component.HorizontalAlignmentUser;
                if (component.MaxWidthUser != null) MaxWidthUser = component.MaxWidthUser;
                if (component.MaxHeightUser != null) MaxHeightUser = component.MaxHeightUser;
                if (component.StretchWidthUser != null) StretchWidthUser = component.StretchWidthUser;
                if (component.StretchHeightUser != null) StretchHeightUser = component.StretchHeightUser;
                if (component.MarginUser != null) MarginUser = component.MarginUser;
                if (component.MarginLeftUser != null) MarginLeftUser = component.MarginLeftUser;
                if (component.MarginRightUser != null) MarginRightUser = component.MarginRightUser;
                if (component.MarginTopUser != null) MarginTopUser = component.MarginTopUser;
                if (component.MarginBottomUser != null) MarginBottomUser = component.MarginBottomUser;
                if (component.PaddingUser != null) PaddingUser = component.PaddingUser;
                if (component.PaddingLeftUser != null) PaddingLeftUser = component.PaddingLeftUser;
                if (component.PaddingRightUser != null) PaddingRightUser = component.PaddingRightUser;
                if (component.PaddingTopUser != null) PaddingTopUser = component.PaddingTopUser;
                if (component.PaddingBottomUser != null) PaddingBottomUser = component.PaddingBottomUser;
                if (component.BackgroundUser != null) BackgroundUser = component.BackgroundUser;
                if (component.BackgroundImageUser != null) BackgroundImageUser = component.BackgroundImageUser;
                if (component.BackgroundImageOpacityUser != null) BackgroundImageOpacityUser = component.BackgroundImageOpacityUser;
                if (component.IsUseBackgroundCropUser != null) IsUseBackgroundCropUser = component.IsUseBackgroundCropUser;
                if (component.GridRowUser != null) GridRowUser = component.GridRowUser;
                if (component.GridColUser != null) GridColUser = component.GridColUser;
                if (component.PositionXUser != null) PositionXUser = component.PositionXUser;
                if (component.PositionYUser != null) PositionYUser = component.PositionYUser;

                if (component.DataOptionsExtern != null) DataOptionsExtern = component.DataOptionsExtern;
                if (component.ImageOptionsExtern != null) ImageOptionsExtern = component.ImageOptionsExtern;
                if (component.TextOptionsExtern != null) TextOptionsExtern = component.TextOptionsExtern;
                if (component.PanelOptionsExtern != null) PanelOptionsExtern = component.PanelOptionsExtern;
                if (component.GridOptionsExtern != null) GridOptionsExtern = component.GridOptionsExtern;
                if (component.ItemStackOptionsExtern != null) ItemStackOptionsExtern = component.ItemStackOptionsExtern;
                if (component.TableOptionsExtern != null) TableOptionsExtern = component.TableOptionsExtern;
                if (component.ShapeOptionsExtern != null) ShapeOptionsExtern = component.ShapeOptionsExtern;
                if (component.CanvasOptionsExtern != null) CanvasOptionsExtern = component.CanvasOptionsExtern;

                // Unlike the properties above, these options, and Items, are always replaced, even
                // when the component's value is null.
                TextOptionsUser = component.TextOptionsUser;
                PanelOptionsUser = component.PanelOptionsUser;
                GridOptionsUser = component.GridOptionsUser;
                ItemStackOptionsUser = component.ItemStackOptionsUser;
                TableOptionsUser = component.TableOptionsUser;
                ShapeOptionsUser = component.ShapeOptionsUser;
                CanvasOptionsUser = component.CanvasOptionsUser;
                ColorizeOptionsUser = component.ColorizeOptionsUser;
                ColorizeBackgroundOptionsUser = component.ColorizeBackgroundOptionsUser;
                // The options given where the component is used are kept as this block's
                // ComponentOptions, so their variables are still available after the merge.
                ComponentOptions = ComponentOptionsUser;

                Items = component.Items;

                if (component.OrientationUser != null) OrientationUser = component.OrientationUser;
                if (component.SpacingUser != null) SpacingUser = component.SpacingUser;

                // Component triggers come first and the block's own triggers are added after them.
                // Triggers run in list order, so the block's own setters win when both set the
                // same property.
                if (component.Triggers != null)
                {
                    Triggers ??= new List<TriggerItem>();
                    var tmp = Triggers;
                    Triggers = component.Triggers;
                    foreach (var tr in tmp)
                        Triggers.Add(tr);
                }
            }
        }
        /// <summary>
        /// Resolve some properties before the main resolution to give them a chance to use values from other properties.
        /// </summary>
        private void PreresolveProperties()
        {
            // Pre-resolving turns expressions into concrete values once, so the properties that
            // depend on them, and triggers, work with fixed values.
            RenderIfUser = RenderIfUser.ResolveBool(this);
            IsRenderForceUser = IsRenderForceUser.ResolveBool(this);
            IsTransparentUser = IsTransparentUser.ResolveBool(this);
            OpacityUser = OpacityUser.ResolveInt(this);
            // Stretch properties
            if (StretchWidthUser != null)
                StretchWidthUser = StretchWidthUser.ResolveBool(this);
            else
                StretchWidthUser = WidthUser.IsSizeStretch(this);
            if (StretchHeightUser != null)
                StretchHeightUser = StretchHeightUser.ResolveBool(this);
            else
                StretchHeightUser = HeightUser.IsSizeStretch(this);
            // Ordinary properties
            WidthUser = WidthUser.ResolveIntSize(this);
            HeightUser = HeightUser.ResolveIntSize(this);
            MaxWidthUser = MaxWidthUser.ResolveIntSize(this);
            MaxHeightUser = MaxHeightUser.ResolveIntSize(this);
            MarginUser = MarginUser.ResolveString(this);
            PaddingUser = PaddingUser.ResolveString(this);
            MarginLeftUser = MarginLeftUser.ResolveInt(this);
            MarginRightUser = MarginRightUser.ResolveInt(this);
            MarginTopUser = MarginTopUser.ResolveInt(this);
            MarginBottomUser = MarginBottomUser.ResolveInt(this);
            PaddingLeftUser = PaddingLeftUser.ResolveInt(this);
            PaddingRightUser = PaddingRightUser.ResolveInt(this);
            PaddingTopUser = PaddingTopUser.ResolveInt(this);
            PaddingBottomUser = PaddingBottomUser.ResolveInt(this);
            BackgroundUser = BackgroundUser.ResolveColor(this);
            BackgroundImageUser = BackgroundImageUser.ResolveString(this);
            BackgroundImageOpacityUser = BackgroundImageOpacityUser.ResolveInt(this);
            IsUseBackgroundCropUser = IsUseBackgroundCropUser.ResolveBool(this);
            GridRowUser = GridRowUser.ResolveInt(this);
            GridColUser = GridColUser.ResolveInt(this);
            PositionXUser = PositionXUser.ResolveInt(this);
            PositionYUser = PositionYUser.ResolveInt(this);

            DataOptionsExtern = DataOptionsExtern.ResolveString(this);
            ImageOptionsExtern = ImageOptionsExtern.ResolveString(this);
            TextOptionsExtern = TextOptionsExtern.ResolveString(this);
            PanelOptionsExtern = PanelOptionsExtern.ResolveString(this);
            GridOptionsExtern = GridOptionsExtern.ResolveString(this);
            ItemStackOptionsExtern = ItemStackOptionsExtern.ResolveString(this);
            TableOptionsExtern = TableOptionsExtern.ResolveString(this);
            ShapeOptionsExtern = ShapeOptionsExtern.ResolveString(this);
            CanvasOptionsExtern = CanvasOptionsExtern.ResolveString(this);
            ColorizeOptionsExtern = ColorizeOptionsExtern.ResolveString(this);
            ColorizeBackgroundOptionsExtern = ColorizeBackgroundOptionsExtern.ResolveString(this);
            ComponentOptionsExtern = ComponentOptionsExtern.ResolveString(this);
            SpacingUser = SpacingUser.ResolveInt(this);
        }
        /// <summary>
        /// Disposes this block's images and then the whole child tree. It expects Items not to be
        /// null, and for Image blocks it expects ImageOptions to be set up.
        /// </summary>
        public void Dispose()
        {
            Image?.Dispose();
            foreach (Block item in Items)
            {
                item?.Dispose();
            }
            if (BlockType == BlockType.Image) ImageOptions.Image?.Dispose();
            BackgroundImage?.Dispose();
        }
        /// <summary>
        /// First layout pass: measures the natural size from the content, children first and then
        /// this block. The result in Width and Height is the content size without padding or
        /// margin. A block whose size ends up 0 on either axis is marked as not rendered.
        /// </summary>
        public void DetermSizes()
        {
            int width = 0, height = 0;

            // The stretch flags only ever change from false to true. Once a block has been marked
            // as stretching, later passes keep it that way.
            if (IsStretchWidth == false)
                IsStretchWidth = StretchWidthUser.ResolveBool(this) == true;
            if (IsStretchHeight == false)
                IsStretchHeight = StretchHeightUser.ResolveBool(this) == true;

            if (BlockType == BlockType.Text)
            {
                // Text and image options decide whether the block is shown at all. For example,
                // text or an image that cannot be sized returns false here.
                IsRender = TextOptions.DetermSizes(this, false);
                width = TextOptions.Width;
                height = TextOptions.Height;
            }
            else if (BlockType == BlockType.Image)
            {
                IsRender = ImageOptions.DetermSizes(WidthUser.ResolveIntSize(this), HeightUser.ResolveIntSize(this));
                width = ImageOptions.Width;
                height = ImageOptions.Height;
                // A stretched image only keeps a placeholder size of 1 here, so it does not make
                // its parent larger before FinalizeSizes gives it its real size.
                if (IsStretchWidth && width > 0) width = 1;
                if (IsStretchHeight && height > 0) height = 1;
            }
            else if (BlockType == BlockType.Stack || BlockType == BlockType.Dock || BlockType == BlockType.Itemstack)
            {
                foreach (Block item in Items)
                {
                    item.DetermSizes();
                    // A child that comes out with a negative outer size, for example from a
                    // negative margin, is hidden.
                    if (item.OuterWidth < 0 || item.OuterHeight < 0)
                    {
                        item.IsRender = false;
                    }
                    if (!item.IsRender)
                        continue;

                    // Along the panel axis the sizes add up with spacing after each item. Across
                    // the axis the largest item sets the size.
                    if (PanelOptions.Orientation == PanelOrientation.Horizontal)
                    {
                        width += item.OuterWidth + PanelOptions.Spacing;
                        if (item.OuterHeight > height)
                            height = item.OuterHeight;
                    }
                    else if (PanelOptions.Orientation == PanelOrientation.Vertical)
                    {
                        height += item.OuterHeight + PanelOptions.Spacing;
                        if (item.OuterWidth > width)
                            width = item.OuterWidth;
                    }
                }
                // This takes away the trailing spacing. The count includes hidden items, while
                // spacing was only added for visible ones. For example, three visible items 20
                // wide with spacing 4 give 20+4+20+4+20+4-4 = 68.
                if (PanelOptions.Orientation == PanelOrientation.Horizontal && Items.Count > 0)
                    width -= PanelOptions.Spacing;
                if (PanelOptions.Orientation == PanelOrientation.Vertical && Items.Count > 0)
                    height -= PanelOptions.Spacing;
            }
            else if (BlockType == BlockType.Grid)
            {
                foreach (Block item in Items)
                {
                    item.DetermSizes();
                }

                // A row's height is its tallest cell, unless a positive user height is set, which
                // replaces it. The same rule is used for column widths below.
                for (int r = 0; r < GridOptions.Rows.Count; r++)
                {
                    int maxHeight = 0;
                    for (int c = 0; c < GridOptions.Cols.Count; c++)
                    {
                        var itemGrid = GridOptions.GridMatrix[r, c];
                        if (itemGrid == null)
                            continue;


                        if (itemGrid.OuterHeight > maxHeight)
                            maxHeight = itemGrid.OuterHeight;
                    }
                    GridOptions.Rows[r].Height = maxHeight;
                    int? heightVal = GridOptions.Rows[r].HeightUser.ResolveIntSize(this);
                    if (heightVal > 0) GridOptions.Rows[r].Height = (int)heightVal;
                    GridOptions.Rows[r].IsStretchHeight = GridOptions.Rows[r].IsStretchHeightUser.IsSizeStretch(this);
                    height += GridOptions.Rows[r].Height;
                }
                for (int c = 0; c < GridOptions.Cols.Count; c++)
                {
                    int maxWidth = 0;
                    for (int r = 0; r < GridOptions.Rows.Count; r++)
                    {
                        var itemGrid = GridOptions.GridMatrix[r, c];
                        if (itemGrid == null)
                            continue;


                        if (itemGrid.OuterWidth > maxWidth)
                            maxWidth = itemGrid.OuterWidth;
                    }
                    GridOptions.Cols[c].Width = maxWidth;
                    int? widthVal = GridOptions.Cols[c].WidthUser.ResolveIntSize(this);
                    if (widthVal > 0) GridOptions.Cols[c].Width = (int)widthVal;
                    GridOptions.Cols[c].IsStretchWidth = GridOptions.Cols[c].IsStretchWidthUser.IsSizeStretch(this);
                    width += GridOptions.Cols[c].Width;
                }
            }
            else if (BlockType == BlockType.Canvas)
            {
                foreach (Block item in Items)
                {
                    item.DetermSizes();
                    // A canvas is large enough to hold every child at its position. For example, a
                    // child at X=30 with outer width 50 makes the canvas at least 80 wide.
                    if (item.PositionX + item.OuterWidth > width)
                        width = item.PositionX + item.OuterWidth;
                    if (item.PositionY + item.OuterHeight > height)
                        height = item.PositionY + item.OuterHeight;
                }
            }
            else if (BlockType == BlockType.Table)
            {
                var rowHeight = 0;
                foreach (var col in TableOptions.Columns)
                {
                    int maxWidth = 0;
                    int maxW = 0;
                    int maxMarginLeft = 0;
                    int maxMarginRight = 0;
                    int maxHeight = 0;
                    // Column width comes from the widest cell including padding. Row height comes
                    // from the tallest cell. The widest margins are kept so they can be
                    // moved to the column level.
                    foreach (var item in col.Items)
                    {
                        item.DetermSizes();
                        if (item.InnerWidth > maxWidth) maxWidth = item.InnerWidth;
                        if (item.Width > maxW) maxW = item.Width;
                        if (item.InnerHeight > maxHeight) maxHeight = item.InnerHeight;
                        if (item.MarginLeft > maxMarginLeft) maxMarginLeft = item.MarginLeft;
                        if (item.MarginRight > maxMarginRight) maxMarginRight = item.MarginRight;
                    }
                    if (maxHeight > rowHeight) rowHeight = maxHeight;
                    col.IsStretchWidth = col.IsStretchWidthUser.ResolveBool(this) == true;
                    col.Width = maxWidth;
                    int userWidth = col.WidthUser.ResolveIntSize(this) ?? 0;
                    if (userWidth > 0) col.Width = userWidth;
                    if (userWidth < 0) col.Width = 0;
                    // A column is hidden when it has no user width and either no width, no cell
                    // height or no cell content width.
                    if (userWidth <= 0 && (col.Width == 0 || maxHeight == 0 || maxW == 0))
                    {
                        col.RenderIfUser = false;
                    }
                    // Separator renders in the 'Next' column!
                    if (col.IsSeparator)
                    {
                        // Modify the next columns margin    TableOptions.SeparatorSpace
                        int nextColIndex = col.Index + 1;
                        var colNext = TableOptions.Columns.FirstOrDefault(c => c.Index == nextColIndex);
                        if (colNext != null)
                        {
                            // The separator's space is added to the left margin of the following
                            // column, not to the separator itself.
                            colNext.MarginLeftUser = (colNext.MarginLeftUser.ResolveIntSize(this) ?? 0) + TableOptions.SeparatorSpace;
                        }
                    }
                    else if (col.GroupId > 0)
                    {
                        // Modify the next columns margin    TableOptions.GroupSpace
                        int nextColIndex = col.Index + 1;
                        var colNext = TableOptions.Columns.FirstOrDefault(c => c.Index == nextColIndex);
                        if (colNext != null && colNext.GroupId == col.GroupId)
                        {
                            // Columns next to each other in the same group are pulled closer
                            // together by reducing the left margin of the next one.
                            colNext.MarginLeftUser = (colNext.MarginLeftUser.ResolveIntSize(this) ?? 0) - TableOptions.GroupSpaceReduction;
                        }
                    }
                    // Header
                    col.HeaderItem?.DetermSizes();
                    if (col.IsRender)
                    {
                        if (col.HeaderItem != null)
                        {
                            if (col.HeaderItem.OuterWidth > col.Width) col.Width = col.HeaderItem.OuterWidth;
                            if (col.HeaderItem.OuterHeight > TableOptions.HeaderHeight) TableOptions.HeaderHeight = col.HeaderItem.OuterHeight;
                        }

                        int marginLeftUser = col.MarginLeftUser.ResolveIntSize(this) ?? 0;
                        int marginRightUser = col.MarginRightUser.ResolveIntSize(this) ?? 0;
                        // A non-zero user margin on the column wins. Otherwise the column takes
                        // the widest margin of its cells.
                        if (marginLeftUser != 0) col.MarginLeft = marginLeftUser;
                        else col.MarginLeft = maxMarginLeft;
                        if (marginRightUser != 0) col.MarginRight = marginRightUser;
                        else col.MarginRight = maxMarginRight;
                    }
                }
                TableOptions.RowHeight = rowHeight;
                int? userRowHeight = TableOptions.RowHeightUser.ResolveIntSize(this);
                if (userRowHeight > 0) TableOptions.RowHeight = (int)userRowHeight;
                if (userRowHeight < 0) TableOptions.RowHeight = 0;
                int? userHeaderHeight = TableOptions.HeaderHeightUser.ResolveIntSize(this);
                if (userHeaderHeight > 0) TableOptions.HeaderHeight = (int)userHeaderHeight;
                if (userHeaderHeight < 0) TableOptions.HeaderHeight = 0;
                // Rows

                for (int r = 0; r < TableOptions.RowCount; r++)
                {
                    int maxMarginTop = 0;
                    int maxMarginBottom = 0;
                    foreach (var col in TableOptions.Columns)
                    {
                        // A column without an item template has no cells. Cell margins move up
                        // to the row and column, then are set to zero so they are not counted
                        // twice.
                        if (col.Items.Count <= r) continue;
                        var item = col.Items[r];
                        if (item.MarginTop > maxMarginTop) maxMarginTop = item.MarginTop;
                        if (item.MarginBottom > maxMarginBottom) maxMarginBottom = item.MarginBottom;
                        item.MarginLeftUser = 0;
                        item.MarginRightUser = 0;
                        item.MarginTopUser = 0;
                        item.MarginBottomUser = 0;
                    }
                    TableOptions.Rows[r].Height = TableOptions.RowHeight;
                    TableOptions.Rows[r].MarginTop = maxMarginTop;
                    TableOptions.Rows[r].MarginBottom = maxMarginBottom;
                }

                foreach (var col in TableOptions.Columns)
                {
                    if (!col.IsRender)
                        continue;

                    width += col.Width + col.MarginLeft + col.MarginRight + TableOptions.SpacingCol;
                }
                // This takes away the trailing column spacing, but only when at least one column
                // is rendered.
                if (TableOptions.Columns.Any(c => c.IsRender)) width -= TableOptions.SpacingCol;
                height += TableOptions.HeaderHeight;
                for (int r = 0; r < TableOptions.RowCount; r++)
                {
                    var row = TableOptions.Rows[r];
                    height += row.Height + row.MarginTop + row.MarginBottom + TableOptions.SpacingRow;
                }
                if (TableOptions.RowCount > 0) height -= TableOptions.SpacingRow;
            }

            Width = width;
            Height = height;
            // A positive user size replaces the measured size, and a negative one forces 0. For
            // example, Width "120" gives 120 whatever the content is.
            int minWidth = WidthUser.ResolveIntSize(this) ?? 0;
            int minHeight = HeightUser.ResolveIntSize(this) ?? 0;
            if (minWidth > 0) Width = minWidth;
            if (minHeight > 0) Height = minHeight;

            if (minWidth < 0) Width = 0;
            if (minHeight < 0) Height = 0;

            if (MaxWidthUser != null)
            {
                int maxWidth = MaxWidthUser.ResolveIntSize(this) ?? 0;
                // The max limit only shrinks the size and only when it is positive. It is applied
                // after the user size, so it can make an explicit Width smaller.
                if (maxWidth > 0 && Width > maxWidth) Width = maxWidth;
            }
            if (MaxHeightUser != null)
            {
                int maxHeight = MaxHeightUser.ResolveIntSize(this) ?? 0;
                if (maxHeight > 0 && Height > maxHeight) Height = maxHeight;
            }

            if (Width == 0 || Height == 0) IsRender = false;

            // The order matters. RenderIf can only hide a block that is still visible, RenderForce
            // can then show it again, and an explicit RenderIf false in the last check always wins
            // over RenderForce.
            if (IsRender && RenderIfUser != null)
            {
                var renderIfValue = RenderIfUser.ResolveBool(this);
                IsRender = renderIfValue != null ? (bool)renderIfValue : IsRender;
            }
            if (IsRenderForceUser != null)
            {
                var renderForceValue = IsRenderForceUser.ResolveBool(this);
                if (renderForceValue == true)
                    IsRender = true;
            }
            var renderVal = RenderIfUser.ResolveBool(this);
            if (renderVal != null && (bool)renderVal == false)
                IsRender = false;
            // A hidden block takes up no space, so its parent does not count it when measuring.
            if (!IsRender)
            {
                Width = 0;
                Height = 0;
            }
        }


        /// <summary>
        /// Second layout pass: takes the space the parent actually grants and applies stretching,
        /// wrapping and clamping. It must run after DetermSizes, because stretching and the child
        /// calculations start from the natural sizes worked out there.
        /// </summary>
        public void FinalizeSizes(int availableWidth, int availableHeight)
        {
            // Children hidden during DetermSizes are dropped before any measuring here, so
            // GetChildsWidth and GetChildsHeight only add up visible items. A container left with
            // no items is hidden unless RenderForce was given.
            if (IsContainer == true)
                RemoveEmptyItems();

            if (!IsRender)
            {
                Width = 0;
                Height = 0;
                return;
            }

            if (IsStretchWidth == true)
            {
                // A stretched size fills what is left after this block's own padding and margin.
                // For example, 300 available with padding 10+10 and margin 5+5 gives Width = 270.
                Width = availableWidth - PaddingLeft - PaddingRight - MarginLeft - MarginRight;
            }
            if (IsStretchHeight == true)
            {
                Height = availableHeight - PaddingTop - PaddingBottom - MarginTop - MarginBottom;
            }

            if (BlockType == BlockType.Text)
            {
                if (TextOptions != null && TextOptions.IsWrapping == true)
                {
                    // Wrapped text can only be measured once the final width is known, so its
                    // height is worked out again here rather than kept from the first pass.
                    TextOptions.DetermSizes(this, true);
                    Height = TextOptions.Height;
                }
            }
            else if (BlockType == BlockType.Stack || BlockType == BlockType.Itemstack)
            {
                if (Width > availableWidth)
                {
                    Width = availableWidth - PaddingLeft - PaddingRight - MarginLeft - MarginRight;
                }
                if (Height > availableHeight)
                {
                    Height = availableHeight - PaddingTop - PaddingBottom - MarginTop - MarginBottom;
                }

                foreach (Block item in Items)
                {
                    // The space offered to a child is the panel size minus everything its siblings
                    // take up, spacing included. For example, a panel 200 wide with children of
                    // 50, 60 and 40 and spacing 5 gives 200 - 160 + 60 = 100 for the 60-wide
                    // child.
                    var width = Width - GetChildsWidth(PanelOptions.Spacing) + item.OuterWidth;
                    var height = Height - GetChildsHeight(PanelOptions.Spacing) + item.OuterHeight;
                    // If the panel is Horisontal, height of child item must be stretched to the panel height
                    if (PanelOptions.Orientation == PanelOrientation.Horizontal)
                        height = Height;
                    // If the panel is Vertical, width of child item must be stretched to the panel width
                    if (PanelOptions.Orientation == PanelOrientation.Vertical)
                        width = Width;
                    // This stops a negative size from being passed down when the children together
                    // are larger than the panel.
                    if (height < 0) height = 0;
                    if (width < 0) width = 0;
                    item.FinalizeSizes(width, height);
                }
            }
            else if (BlockType == BlockType.Grid)
            {
                // Only the first row marked as stretching gets the extra space, and it gets all of
                // it. For example, a grid 100 high with 250 available and a stretching row of 40
                // makes that row 40 + 150 = 190.
                var rowsToStretch = GridOptions.Rows.FirstOrDefault(r => r.IsStretchHeight == true);
                if (rowsToStretch != null)
                {
                    var oldHeight = Height;
                    // As in the stretch step near the top of this method, padding and margins
                    // are taken away.
                    Height = availableHeight - PaddingTop - PaddingBottom - MarginTop - MarginBottom;
                    rowsToStretch.Height = Height - oldHeight + rowsToStretch.Height;
                }

                var colToStretch = GridOptions.Cols.FirstOrDefault(r => r.IsStretchWidth == true);
                if (colToStretch != null)
                {
                    var oldWidth = Width;
                    Width = availableWidth - PaddingLeft - PaddingRight - MarginLeft - MarginRight;
                    colToStretch.Width = Width - oldWidth + colToStretch.Width;
                }


                // Each cell is finished against the size of its own row and column, not the size
                // of the grid.
                for (int r = 0; r < GridOptions.Rows.Count; r++)
                {
                    for (int c = 0; c < GridOptions.Cols.Count; c++)
                    {
                        var item = GridOptions.GridMatrix[r, c];
                        if (item != null)
                            item.FinalizeSizes(GridOptions.Cols[c].Width, GridOptions.Rows[r].Height);
                    }
                }
            }
            else if (BlockType == BlockType.Table)
            {
                // Only the first stretching column takes all of the spare table width. The rows
                // keep TableOptions.RowHeight.
                var colToStretch = TableOptions.Columns.FirstOrDefault(c => c.IsStretchWidth == true);
                if (colToStretch != null)
                {
                    var oldWidth = Width;
                    Width = availableWidth - PaddingLeft - PaddingRight;
                    colToStretch.Width = Width - oldWidth + colToStretch.Width;
                }

                foreach (var col in TableOptions.Columns)
                {
                    foreach (var item in col.Items)
                    {
                        if (item != null)
                            item.FinalizeSizes(col.Width, TableOptions.RowHeight);
                    }
                }
            }

            // This last clamp makes sure no stretch or overflow calculation leaves a negative
            // size.
            if (Width < 0) Width = 0;
            if (Height < 0) Height = 0;
        }
        /// <summary>
        /// Initialize the block without pre-resolving values (for the first rendering pass).
        /// </summary>
        public void Init()
        {
            // Init runs in this order: triggers change the raw user values, then properties are
            // pre-resolved, then the options are set up. Margin and padding are expanded last, so
            // the per-side values already set stay in charge.
            DebugId = Env.DebugBlockCurrentId++;
            // The component variables become the context that is passed down to every child
            // through InitChild.
            if (ComponentOptions != null)
                ComponentContext = ComponentOptions.Vars;

            // Before all else
            ProcessTriggers();

            PreresolveProperties();

            ColorizeOptions?.Init(this);
            ColorizeBackgroundOptions?.Init(this);

            switch (BlockType)
            {
                case BlockType.Text:
                    if (TextOptions == null)
                        throw new InvalidDataException($"Missing text options for element '{GetName()}'");
                    TextOptions.Init(this);
                    break;
                case BlockType.Image:
                    if (ImageOptions == null)
                        throw new InvalidDataException($"Missing image options for element '{GetName()}'");
                    ImageOptions.Init(this);
                    break;
                // Stack, Dock, Itemstack, Canvas, Table, Component and Shape call Init on options
                // without a null check. They depend on InitOptions having run first.
                case BlockType.Stack: PanelOptions.Init(this); break;
                case BlockType.Dock:  PanelOptions.Init(this); break;
                case BlockType.Grid:
                    if (GridOptions == null)
                        throw new InvalidDataException($"Missing grid options for element '{GetName()}'");
                    GridOptions.Init(this); break;
                case BlockType.Itemstack:
                    PanelOptions.Init(this);
                    ItemStackOptions.Init(this);
                    break;
                case BlockType.Canvas: CanvasOptions.Init(this); break;
                case BlockType.Table: TableOptions.Init(this); break;
                case BlockType.Component: ComponentOptions.Init(this); break;
                case BlockType.Shape: ShapeOptions.Init(this); break;
            }

            // Only these container types initialise their children here. Itemstack and Table
            // children are not set up at this point.
            if (BlockType == BlockType.Stack ||
                BlockType == BlockType.Dock ||
                BlockType == BlockType.Grid ||
                BlockType == BlockType.Canvas)
            {
                // Children may be initialised in parallel. Each child only writes its own state,
                // but DebugId comes from a shared counter that is increased without locking.
                if (Env.IsMultithreadingInit)
                {
                    Parallel.ForEach(Items, new ParallelOptions()
                    {
                        MaxDegreeOfParallelism = Env.MultithreadingMaxThreadsInit
                    }, i => InitChild(i)
                    );
                }
                else
                {
                    foreach (Block i in Items)
                    {
                        InitChild(i);
                    }
                }
            }

            // The background image is loaded once, at init time, from a path that may come from
            // data binding.
            string backgroundImage = BackgroundImageUser.ResolveString(this);
            if (!string.IsNullOrEmpty(backgroundImage))
                BackgroundImage = RenderHelpers.GetImage(backgroundImage);

            PopulateMarginsAndPaddings();


            // Check and fill null lists
            if (Items == null) Items = new List<Block>();
        }
        /// <summary>
        /// Initialize all options belonging to the block from users (Uses component options).
        /// </summary>
        public void InitOptions()
        {
            // The component has to be merged first, because it can change BlockType and so decides
            // which options are built below.
            ResolveComponent();
            if (ColorizeOptionsUser != null || ColorizeOptionsExtern != null)
                ColorizeOptions = InitOptions<ColorizeOptions>(new ColorizeOptions(), ColorizeOptionsUser, ColorizeOptionsExtern.ResolveString(this));
            if (ColorizeBackgroundOptionsUser != null || ColorizeBackgroundOptionsExtern != null)
                ColorizeBackgroundOptions = InitOptions<ColorizeOptions>(new ColorizeOptions(), ColorizeBackgroundOptionsUser, ColorizeBackgroundOptionsExtern.ResolveString(this));
            switch (BlockType)
            {
                case BlockType.Image: ImageOptions = InitOptions<ImageOptions>(new ImageOptions(), ImageOptionsUser, ImageOptionsExtern.ResolveString(this)); break;
                case BlockType.Text: TextOptions = InitOptions<TextOptions>(new TextOptions(), TextOptionsUser, TextOptionsExtern.ResolveString(this)); break;
                case BlockType.Stack: PanelOptions = InitOptions<PanelOptions>(new PanelOptions(), PanelOptionsUser, PanelOptionsExtern.ResolveString(this)); break;
                case BlockType.Dock: PanelOptions = InitOptions<PanelOptions>(new PanelOptions(), PanelOptionsUser, PanelOptionsExtern.ResolveString(this)); break;
                case BlockType.Grid: GridOptions = InitOptions<GridOptions>(new GridOptions(), GridOptionsUser, GridOptionsExtern.ResolveString(this)); break;
                case BlockType.Itemstack:
                    ItemStackOptions = InitOptions<ItemStackOptions>(new ItemStackOptions(), ItemStackOptionsUser, ItemStackOptionsExtern.ResolveString(this));
                    PanelOptions = InitOptions<PanelOptions>(new PanelOptions(), PanelOptionsUser, PanelOptionsExtern.ResolveString(this));
                    break;
                case BlockType.Table: TableOptions = InitOptions<TableOptions>(new TableOptions(), TableOptionsUser, TableOptionsExtern.ResolveString(this)); break;
                case BlockType.Shape: ShapeOptions = InitOptions<ShapeOptions>(new ShapeOptions(), ShapeOptionsUser, ShapeOptionsExtern.ResolveString(this)); break;
                case BlockType.Component: ComponentOptions = InitOptions<ComponentOptions>(new ComponentOptions(), ComponentOptionsUser, ComponentOptionsExtern.ResolveString(this)); break;
                case BlockType.Canvas: CanvasOptions = InitOptions<CanvasOptions>(new CanvasOptions(), CanvasOptionsUser, CanvasOptionsExtern.ResolveString(this)); break;
            }

            if (IsContainer)
            {
                // Check and fill null lists
                if (Items == null) Items = new List<Block>();
                // Options are set up for the whole tree here, before any Init runs.
                foreach (Block iElem in Items)
                    iElem.InitOptions();
            }
        }
        /// <summary>
        /// Rendering the block.
        /// </summary>
        /// <returns></returns>
        public SixLabors.ImageSharp.Image? Render()
        {
            // Zero-sized or hidden blocks give null. Callers have to deal with having no image.
            if (!IsRender || (Width == 0 || Height == 0))
                return null;

            SixLabors.ImageSharp.Image res = null;
            if (BlockType == BlockType.Text)
                res = this.RenderText();
            else if (BlockType == BlockType.Image)
                res = this.RenderImage();
            else if (BlockType == BlockType.Stack || BlockType == BlockType.Itemstack)
                res = this.RenderStack();
            else if (BlockType == BlockType.Grid)
                res = this.RenderGrid();
            else if (BlockType == BlockType.Canvas)
                res = this.RenderCanvas();
            else if (BlockType == BlockType.Table)
                res = this.RenderTable();
            else if (BlockType == BlockType.Shape)
                res = this.RenderShape();

            // Colorizing changes the rendered image in place. The switch above does not render
            // Dock blocks, so res can be null here.
            if (ColorizeOptions != null && ColorizeOptions.IsEnabled) RenderHelpers.ColorizeImage(res, ColorizeOptions);

            return res;
        }




        /// <summary>
        /// A child shares its parent's data and component context. It does not copy them.
        /// </summary>
        private void InitChild(Block child)
        {
            child.ParentBlock = this;
            child.DataContext = DataContext;
            child.ComponentContext = ComponentContext;
            child.Init();
        }
        /// <summary>
        /// Options are layered in this order: defaults first, then the named external option set
        /// from the current layer, then the block's own user options. Each layer overrides the one
        /// before.
        /// </summary>
        internal static T InitOptions<T>(T defaultOpt, T userOpt, string externName) where T : Base.BlockOptions
        {
            T externalOpt = default(T);
            // If the external name is null or empty, no lookup is done and only the user options
            // are applied.
            if (!string.IsNullOrEmpty(externName)) 
                externalOpt = (T)Env.CurrentLayer.Options.GetOption<T>(externName, defaultOpt);
            if (externalOpt != null)
            {
                defaultOpt.Update(externalOpt);
            }
            if (userOpt != null)
                defaultOpt.Update(userOpt);
            return defaultOpt;
        }

    }
}
