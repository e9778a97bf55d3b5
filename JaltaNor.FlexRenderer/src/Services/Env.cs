/*
 * Holds the state shared by one render in static members: the current layer and layout, the active
 * render options, a block id counter, multithreading switches with thread limits, and one
 * DataConverterHost. Nothing here is synchronized, so values set by one render stay visible to the
 * next.
 */
using JaltaNor.FlexRenderer.Models;
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services.DataConverters;

namespace JaltaNor.FlexRenderer.Services;

internal static class Env
{
    private static Layer? _currentLayer;
    private static Layout? _currentLayout;
    private static DataConverterHost? _dataConverterHost;

    public static bool IsMultithreadingInit { get; set; } = true;
    public static bool IsMultithreadingRender { get; set; } = true;
    public static int MultithreadingMaxThreadsInit { get; set; } = 2;
    public static int MultithreadingMaxThreadsInitCollection { get; set; } = 6;
    public static int MultithreadingMaxThreadsRender { get; set; } = 16;
    public static int DebugBlockCurrentId { get; set; } = 0;
    public static Layer? CurrentLayer => _currentLayer;
    public static Layout? CurrentLayout => _currentLayout;

    /// <summary>
    /// Dereferences CurrentLayout, so reading this before SetCurrentLayout throws
    /// NullReferenceException.
    /// </summary>
    public static string? CurrentLayoutDirectoryName => CurrentLayout!.LayoutDescription.DirectoryName;
    public static RenderOptions? CurrentRenderOptions { get; set; }

    /// <summary>
    /// Created on first access and then reused.
    /// </summary>
    public static DataConverterHost DataConverterHost => _dataConverterHost ?? (_dataConverterHost = new DataConverterHost());

    public static void SetCurrentLayer(Layer layer) { _currentLayer = layer; }
    public static void SetCurrentLayout(Layout layout) { _currentLayout = layout; }
}
