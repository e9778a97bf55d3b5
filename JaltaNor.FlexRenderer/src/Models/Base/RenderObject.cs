namespace JaltaNor.FlexRenderer.Models.Base;

/// <summary>
/// The base of the data a layout is bound to; each render object mirrors a league entity with a
/// name.
/// </summary>
public class RenderObject
{
    public string Name { get; set; }
}
