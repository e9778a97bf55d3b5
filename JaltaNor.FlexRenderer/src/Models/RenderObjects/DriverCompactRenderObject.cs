/*
 * Adds a team car name and logo path string to the shared RenderObject base.
 */
using JaltaNor.FlexRenderer.Models.Base;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    public class DriverCompactRenderObject : RenderObject
    {
        public string TeamCarName { get; set; }
        public string TeamCarLogoPath { get; set; }
    }
}
