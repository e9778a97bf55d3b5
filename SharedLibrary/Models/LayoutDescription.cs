namespace JaltaNor.SharedLibrary.Models;

/// <summary>
/// Names a renderer layout: its display name, the folder under the layouts root that holds its
/// layers, and the kind of render it serves.
/// </summary>
public class LayoutDescription
{
    public string LayoutName { get; set; } = string.Empty;
    public string DirectoryName { get; set; } = string.Empty;
    public RenderType RenderType { get; set; }
}
