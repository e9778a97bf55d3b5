using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using SixLabors.Fonts;
using SixLabors.ImageSharp;
using System.IO;
using System.Text.Json.Serialization;
using JaltaNor.SharedLibrary.Utils;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;
/// <summary>
/// Text settings; the text, font and colour are resolved by Init and the text is measured by
/// DetermSizes.
/// </summary>
internal class TextOptions : Base.BlockOptions
{
    #region Text
    [JsonPropertyName("Text")]
    public object? TextUser { get; set; }

    [JsonIgnore]
    public string? Text { get; set; }
    #endregion

    #region Font and colour
    /// <summary>
    /// FontName, FontSize and Foreground come from these options, else from the block and then its
    /// parents; Init throws when none of them sets one.
    /// </summary>
    [JsonPropertyName("FontName")]
    public object? FontNameUser { get; set; }

    [JsonIgnore]
    public string FontName { get; private set; }

    [JsonPropertyName("FontSize")]
    public object? FontSizeUser { get; set; }

    [JsonIgnore]
    public int FontSize { get; private set; }

    [JsonPropertyName("FontStyle")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public FontStyle? FontStyleUser { get; set; }

    [JsonIgnore]
    public FontStyle FontStyle => FontStyleUser ?? FontStyle.Regular;

    [JsonPropertyName("Foreground")]
    public object? ForegroundUser { get; set; }

    [JsonIgnore]
    public Color Foreground => ForegroundUser.ResolveColor() ?? throw new InvalidDataException("Text colour is not resolved");

    [JsonIgnore]
    public Font Font { get; private set; }
    #endregion

    #region Alignment and wrapping
    [JsonPropertyName("HorizontalAlignment")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public HorizontalAlignment? HorizontalAlignmentUser { get; set; }

    [JsonIgnore]
    public HorizontalAlignment HorizontalAlignment => HorizontalAlignmentUser ?? HorizontalAlignment.Left;

    [JsonPropertyName("VerticalAlignment")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public VerticalAlignment? VerticalAlignmentUser { get; set; }

    [JsonIgnore]
    public VerticalAlignment VerticalAlignment => VerticalAlignmentUser ?? VerticalAlignment.Top;

    [JsonPropertyName("Wrapping")]
    public object? IsWrappingUser { get; set; }

    [JsonIgnore]
    public bool IsWrapping => IsWrappingUser.ResolveBool() ?? false;
    #endregion

    [JsonPropertyName("ColorizeRating")]
    public ColorizeRatingOptions? ColorizeRating { get; set; }

    #region Resulted sizes
    /// <summary>
    /// The measuring options of SixLabors.Fonts for this text; a WrappingLength below 0 means no
    /// wrapping.
    /// </summary>
    [JsonIgnore]
    public SixLabors.Fonts.TextOptions TextOptionsSixLabors { get; private set; }

    [JsonIgnore]
    public int Width { get; private set; }

    [JsonIgnore]
    public int Height { get; private set; }
    #endregion

    #region Methods
    /// <summary>
    /// The block's own Source beats Text, as for images.
    /// </summary>
    public override void Init(Block block)
    {
        PreresolveProperties(block);

        Text = (block.SourceUser ?? TextUser).ResolveString(block);

        FontName = FontNameUser.ResolveString(block) ?? Inherit(block, b => b.FontNameUser.ResolveString(b))
            ?? throw new InvalidDataException($"Font name is not set for text block '{block.GetName()}'");
        FontSize = FontSizeUser.ResolveInt(block) ?? Inherit(block, b => b.FontSizeUser.ResolveInt(b))
            ?? throw new InvalidDataException($"Font size is not set for text block '{block.GetName()}'");
        ForegroundUser = ForegroundUser.ResolveColor(block) ?? Inherit(block, b => b.ForegroundUser.ResolveColor(b))
            ?? throw new InvalidDataException($"Foreground is not set for text block '{block.GetName()}'");

        Font = AssetProvider.GetFont(this);
        TextOptionsSixLabors = new SixLabors.Fonts.TextOptions(Font);
    }

    public override void Update(Base.BlockOptions blockOptions)
    {
        var opt = (TextOptions)blockOptions;
        if (opt.TextUser != null) TextUser = opt.TextUser;
        if (opt.FontNameUser != null) FontNameUser = opt.FontNameUser;
        if (opt.FontSizeUser != null) FontSizeUser = opt.FontSizeUser;
        if (opt.FontStyleUser.HasValue) FontStyleUser = opt.FontStyleUser;
        if (opt.ForegroundUser != null) ForegroundUser = opt.ForegroundUser;
        if (opt.HorizontalAlignmentUser.HasValue) HorizontalAlignmentUser = opt.HorizontalAlignmentUser;
        if (opt.VerticalAlignmentUser.HasValue) VerticalAlignmentUser = opt.VerticalAlignmentUser;
        if (opt.IsWrappingUser != null) IsWrappingUser = opt.IsWrappingUser;
        // A copy, since PreresolveProperties writes the resolved level into it.
        if (opt.ColorizeRating != null) ColorizeRating = opt.ColorizeRating.Copy();
    }

    public override void PreresolveProperties(Block block)
    {
        FontNameUser = FontNameUser.ResolveString(block);
        FontSizeUser = FontSizeUser.ResolveInt(block);
        IsWrappingUser = IsWrappingUser.ResolveBool(block);
        ColorizeRating?.PreresolveProperties(block);
    }

    /// <summary>
    /// Measures the text; with isFinal and wrapping on, it wraps at the block's final width. Returns
    /// false when there is no text to show.
    /// </summary>
    public bool DetermSizes(Block block, bool isFinal)
    {
        if (string.IsNullOrEmpty(Text)) return false;

        if (isFinal && IsWrapping) TextOptionsSixLabors.WrappingLength = block.Width;
        (Width, Height) = RenderHelpers.GetTextSizesInt(Text, this);
        return Width > 0 && Height > 0;
    }

    /// <summary>
    /// The first value the block or one of its parents sets.
    /// </summary>
    private static T? Inherit<T>(Block block, Func<Block, T?> getValue)
    {
        for (var current = block; current != null; current = current.ParentBlock)
        {
            var value = getValue(current);
            if (value != null) return value;
        }

        return default;
    }
    #endregion
}
