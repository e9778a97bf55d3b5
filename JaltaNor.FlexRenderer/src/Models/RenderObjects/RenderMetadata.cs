/*
 * Carries two values, a RenderType and a RenderDataType, with no behaviour of its own.
 */
using JaltaNor.SharedLibrary.Models;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    public class RenderMetadata
    {
        public RenderType RenderType { get; set; }
        public RenderDataType RenderDataType { get; set; }
    }
}
