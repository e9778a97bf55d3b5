/*
 * Represents a car class as a RenderObject subtype; it adds no members beyond the base.
 */
using JaltaNor.FlexRenderer.Models.Base;

namespace JaltaNor.FlexRenderer.Models
{
    public class CarClassRenderObject : RenderObject
    {
    }
}
