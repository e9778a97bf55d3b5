/*
 * Image block options. The source path, a fallback path, a required flag, alignment and opacity
 * come in as raw user values, and Init turns them into a loaded Image. Init resolves the paths
 * against the block with localization off, lets the block's own source override the path, and
 * enforces the required flag. It then falls back to the default path when nothing loaded.
 * DetermSizes later derives the drawn width and height from that image.
 */
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using SixLabors.Fonts;
using SixLabors.ImageSharp;
using System.IO;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;
internal class ImageOptions : Base.BlockOptions
{
    #region Path
    [JsonPropertyName("Path")]
    public object? PathUser { get; set; }

    [JsonIgnore]
    public string? ImagePath { get; set; }
    #endregion

    #region DefaultPath
    [JsonPropertyName("DefaultPath")]
    public object? DefaultPathUser { get; set; }

    [JsonIgnore]
    public string? DefaultImagePath { get; set; } = null;
    #endregion

    #region Required option
    /// <summary>
    /// The JSON key here is literally "RequiredUser", unlike the other keys, which drop the suffix.
    /// </summary>
    [JsonPropertyName("RequiredUser")]
    public object? RequiredUser { get; set; }

    [JsonIgnore]
    public bool IsRequired => RequiredUser.ResolveBool() ?? false;
    #endregion

    #region Horizontal Alignment option
    [JsonPropertyName("HorizontalAlignment")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public HorizontalAlignment? HorizontalAlignmentUser { get; set; }

    [JsonIgnore]
    public HorizontalAlignment HorizontalAlignment => HorizontalAlignmentUser ?? HorizontalAlignment.Left;
    #endregion

    #region Vertical Alignment option
    [JsonPropertyName("VerticalAlignment")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public VerticalAlignment? VerticalAlignmentUser { get; set; }

    [JsonIgnore]
    public VerticalAlignment VerticalAlignment => VerticalAlignmentUser ?? VerticalAlignment.Top;
    #endregion

    #region Opacity option
    [JsonPropertyName("Opacity")]
    public object? OpacityUser { get; set; }

    [JsonIgnore]
    public int Opacity => OpacityUser.ResolveInt() ?? 100;

    /// <summary>
    /// Converts percent to a 0–1 factor, e.g. 100 gives 1 and 50 gives 0.5.
    /// </summary>
    public float OpacityFloat => Opacity == 100 ? 1 : Opacity / 100f;
    #endregion

    #region Image resource
    [JsonIgnore]
    public Image? Image { get; private set; }
    #endregion

    #region Resulted Sizes
    [JsonIgnore]
    public int Width { get; private set; }

    [JsonIgnore]
    public int Height { get; private set; }
    #endregion

    #region Methods

    public override void Init(Block block)
    {
        PreresolveProperties(block);

        // Paths are resolved with localization disabled, so localized text substitution does not
        // alter them.
        if (PathUser != null) ImagePath = PathUser.ResolveString(block, isResolveLocalization: false);
        if (DefaultPathUser != null) DefaultImagePath = DefaultPathUser.ResolveString(block, isResolveLocalization: false);

        // A source set on the block beats the Path option, because it is assigned last.
        if (block.SourceUser != null) ImagePath = block.SourceUser.ResolveString(block, isResolveLocalization: false);

        // Only the main path is checked here, so a required image that has just a default path
        // still throws.
        if (ImagePath == null && IsRequired == true) throw new InvalidDataException("Empty image path for required block '" + block.Name + "'");

        if (ImagePath != null) Image = RenderHelpers.GetImage(ImagePath);
        // The default path is tried only when the main path yields no image, including when the
        // main load returns null.
        if (DefaultImagePath != null && Image == null) Image = RenderHelpers.GetImage(DefaultImagePath);
    }

    /// <summary>
    /// Alignment fields are nullable enums, so HasValue plays the role of the null check. ImagePath
    /// and Image are not merged, because Init recomputes them.
    /// </summary>
    public override void Update(Base.BlockOptions blockOptions)
    {
        var opt = (ImageOptions)blockOptions;
        if(opt.PathUser != null) PathUser = opt.PathUser;
        if (opt.DefaultPathUser != null) DefaultPathUser = opt.DefaultPathUser;
        if (opt.RequiredUser != null) RequiredUser = opt.RequiredUser;
        if (opt.HorizontalAlignmentUser.HasValue) HorizontalAlignmentUser = opt.HorizontalAlignmentUser;
        if (opt.VerticalAlignmentUser.HasValue) VerticalAlignmentUser = opt.VerticalAlignmentUser;
        if (opt.OpacityUser != null) OpacityUser = opt.OpacityUser;
    }

    public override void PreresolveProperties(Block block)
    {
        PathUser = PathUser.ResolveString(block, isResolveLocalization: false);
        DefaultPathUser = DefaultPathUser.ResolveString(block, isResolveLocalization: false);
        RequiredUser = RequiredUser.ResolveBool(block);
        OpacityUser = OpacityUser.ResolveInt(block);
    }

    /// <summary>
    /// Requested sizes that are null are passed as 0. The helper combines them with the image's own
    /// size. Without an image it returns false and leaves Width and Height at their earlier values,
    /// initially 0.
    /// </summary>
    public bool DetermSizes(int? widthUser, int? heightUser)
    {
        if (Image != null)
        {
            var resSizes = RenderHelpers.GetImageSizesInt(Image.Width, Image.Height, widthUser ?? 0, heightUser ?? 0);
            Width = resSizes.width;
            Height = resSizes.height;
            return true; 
        }

        return false;
    }
    #endregion

}
