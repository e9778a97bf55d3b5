/*
 * Represents a nation as a RenderObject, with an optional Code that may be null.
 */
using JaltaNor.FlexRenderer.Models.Base;

namespace JaltaNor.FlexRenderer.Models
{
    public class NationRenderObject : RenderObject
    {
        public string? Code { get; set; }
    }
}
