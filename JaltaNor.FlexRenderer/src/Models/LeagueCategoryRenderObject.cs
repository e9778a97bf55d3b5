/*
 * Carries a league category's display data for rendering: a short name, primary and secondary
 * ImageSharp colors, and driver and season counts.
 */
using JaltaNor.FlexRenderer.Models.Base;
using SixLabors.ImageSharp;

namespace JaltaNor.FlexRenderer.Models
{
    public class LeagueCategoryRenderObject : RenderObject
    {
        public string ShortName { get; set; }
        public Color Color { get; set; }
        public Color SecondaryColor { get; set; }
        public int DriversCount { get; set; }
        public int SeasonsCount { get; set; }
    }
}
