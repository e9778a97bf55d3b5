/*
 * Colorize settings for a block: an enabled flag, a color and a blend percentage. Each is kept as
 * a raw user value and read through a typed property that supplies a default.
 */
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using SixLabors.ImageSharp;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;


internal class ColorizeOptions : global::JaltaNor.FlexRenderer.Models.Base.BlockOptions
{
    [JsonPropertyName("Enabled")]
    public object? EnabledUser { get; set; }

    [JsonIgnore]
    public bool IsEnabled => EnabledUser.ResolveBool() ?? true;

    [JsonPropertyName("Color")]
    public object? ColorUser { get; set; }
    [JsonIgnore]
    public Color Color => ColorUser.ResolveColor() ?? Color.Transparent;

    [JsonPropertyName("BlendPercentage")]
    public object? BlendPercentageUser { get; set; }
    [JsonIgnore]
    public int BlendPercentage =>   BlendPercentageUser.ResolveInt() ?? 100;

    public override void Init(Block block)
    {
        PreresolveProperties(block);
    }

    /// <summary>
    /// Merges an override set into this one: only fields the override actually sets replace the
    /// current values, so unset keys keep what was loaded first.
    /// </summary>
    public override void Update(Base.BlockOptions blockOptions)
    {
        var opt = (ColorizeOptions)blockOptions;
        if (opt.EnabledUser != null) EnabledUser = opt.EnabledUser;
        if (opt.ColorUser != null) ColorUser = opt.ColorUser;
        if (opt.BlendPercentageUser != null) BlendPercentageUser = opt.BlendPercentageUser;
    }

    /// <summary>
    /// Replaces each raw value with its form resolved against the block, so the parameterless
    /// getters above work on already resolved values.
    /// </summary>
    public override void PreresolveProperties(Block block)
    {
        ColorUser = ColorUser.ResolveColor(block);
        BlendPercentageUser = BlendPercentageUser.ResolveInt(block);
        EnabledUser = EnabledUser.ResolveBool(block);
    }
}
