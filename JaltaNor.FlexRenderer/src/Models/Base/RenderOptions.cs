namespace JaltaNor.FlexRenderer.Models.Base;

public class RenderOptions
{
    /// <summary>
    /// The localization table that [key] texts are looked up in; none when empty.
    /// </summary>
    public string? ActiveLocalization { get; set; }

    /// <summary>
    /// The final image's width in per cent of the layout's size, the height following it.
    /// </summary>
    public int FinalImageQualityPercentage { get; set; } = 100;
}
