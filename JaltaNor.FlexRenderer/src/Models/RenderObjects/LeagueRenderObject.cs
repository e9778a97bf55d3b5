/*
 * Extends RenderObject with three league name strings and the league logo as a raw byte array,
 * with no decoding done here.
 */
using JaltaNor.FlexRenderer.Models.Base;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Drawing.Processing;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    public class LeagueRenderObject : RenderObject
    {
        public string LeagueName { get; set; }
        public string LeagueFullName { get; set; }
        public string LeagueShortName { get; set; }
        public byte[] LeagueLogo { get; set; }
    }
}
