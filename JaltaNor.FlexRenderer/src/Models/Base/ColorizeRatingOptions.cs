using System.Text.Json.Serialization;
using SixLabors.ImageSharp;

namespace JaltaNor.FlexRenderer.Models.Base;

/// <summary>
/// Colours a text by a rating Level from 0 to 100: along GradientStops when two or more are given,
/// else along a fixed ramp from grey.
/// </summary>
internal class ColorizeRatingOptions
{
    [JsonPropertyName("Enabled")]
    public object? EnabledUser { get; set; }

    [JsonIgnore]
    public bool IsEnabled => EnabledUser.ResolveBool() ?? true;

    [JsonPropertyName("Level")]
    public object? LevelUser { get; set; }

    [JsonIgnore]
    public int Level => LevelUser.ResolveInt() ?? 0;

    public List<GradientStop>? GradientStops { get; set; }

    public void PreresolveProperties(Block block)
    {
        EnabledUser = EnabledUser.ResolveBool(block);
        LevelUser = LevelUser.ResolveInt(block);
    }
}

internal class GradientStop
{
    /// <summary>
    /// Where the stop sits on the 0..100 rating scale.
    /// </summary>
    public int Offset { get; set; }

    [JsonIgnore]
    public int OffsetCalculated { get; set; }

    [JsonPropertyName("Color")]
    public object? ColorUser { get; set; }

    [JsonIgnore]
    public Color Color => ColorUser.ResolveColor() ?? Color.Transparent;
}
