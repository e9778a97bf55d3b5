/*
 * Describes a car for rendering: its class and vendor objects, plus year and power as integers.
 */
using JaltaNor.FlexRenderer.Models.Base;

namespace JaltaNor.FlexRenderer.Models;

public class CarRenderObject : RenderObject
{
    public CarClassRenderObject CarClass { get; set; }
    public VendorRenderObject Vendor { get; set; }
    public int Year { get; set; }
    public int Power { get; set; }
}
