/*
 * Extends RenderObject with a single NationRenderObject property, Nation.
 */
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models
{
    public class VendorRenderObject : Base.RenderObject
    {
        public NationRenderObject Nation { get; set; }
    }
}
