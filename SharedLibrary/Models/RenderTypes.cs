namespace JaltaNor.SharedLibrary.Models;

/// <summary>
/// The kinds of render the renderer serves; each has its own layout.
/// </summary>
public enum RenderType
{
    OverlayLive,
}

/// <summary>
/// The kind of data a render shows, carried in the render metadata.
/// </summary>
public enum RenderDataType
{
}

/// <summary>
/// The renderer's asset folders: fonts and images.
/// </summary>
public enum AssetType
{
    Font,
    Image,
}
