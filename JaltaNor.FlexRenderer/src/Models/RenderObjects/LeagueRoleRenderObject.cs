/*
 * Extends RenderObject with a role's ImageSharp primary and secondary colours, an integer
 * priority, a built-in flag and an optional LeagueRoleBuiltIn value.
 */
using JaltaNor.DAL.Entities;
using JaltaNor.FlexRenderer.Models.Base;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    public class LeagueRoleRenderObject : RenderObject
    {
        public LeagueRoleBuiltIn? LeagueRoleBuiltIn { get; set; }

        public bool IsBuiltInRole { get; set; }

        public Color Color { get; set; }
        public Color SecondaryColor { get; set; }

        public int Priority { get; set; }
    }
}
