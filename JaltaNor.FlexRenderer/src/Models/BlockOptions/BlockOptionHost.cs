/*
 * Holds, for one layer, a name-keyed table of predefined option sets for each block options type,
 * and hands out entries by type and name. Init fills every table by asking BlockLoader for the
 * options stored under the current layout directory and the given layer. It passes a fresh empty
 * instance of each type, which fixes the element type of the returned table. GetOption then picks
 * a table from the runtime type of the instance it receives and looks the name up there. Init must
 * run before GetOption, because the tables stay null until it does.
 */
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using JaltaNor.SharedLibrary.Models;
using System.Collections.Generic;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;
internal class BlockOptionHost
{
    /// <summary>
    /// Each table maps an option set name to its loaded instance; all of them are null until Init
    /// assigns them.
    /// </summary>
    public Dictionary<string, ImageOptions>? ImageOptions { get; set; }
    public Dictionary<string, TextOptions>? TextOptions { get; set; }
    public Dictionary<string, DataOptions>? DataOptions { get; set; }
    public Dictionary<string, TableOptions>? TableOptions { get; set; }
    public Dictionary<string, CanvasOptions>? CanvasOptions { get; set; }
    public Dictionary<string, ComponentOptions>? ComponentOptions { get; set; }
    public Dictionary<string, GridOptions>? GridOptions { get; set; }
    public Dictionary<string, ItemStackOptions>? ItemStackOptions { get; set; }
    public Dictionary<string, PanelOptions>? PanelOptions { get; set; }
    public Dictionary<string, ShapeOptions>? ShapeOptions { get; set; }
    public Dictionary<string, ColorizeOptions>? ColorizeOptions { get; set; }

    /// <summary>
    /// All eleven tables are loaded from the same layout directory and layer name, one loader call
    /// per type, in the order listed.
    /// </summary>
    public void Init(RenderType renderType, string layerName)
    {
        ImageOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new ImageOptions());
        TextOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new TextOptions());
        DataOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new DataOptions());
        CanvasOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new CanvasOptions());
        ComponentOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new ComponentOptions());
        GridOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new GridOptions());
        ItemStackOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new ItemStackOptions());
        PanelOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new PanelOptions());
        ShapeOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new ShapeOptions());
        TableOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new TableOptions());
        ColorizeOptions = BlockLoader.LoadBlockOptions(Env.CurrentLayoutDirectoryName, layerName, new ColorizeOptions());
    }

    /// <summary>
    /// blockOptions is used only for its runtime type, and its contents are ignored. A name missing
    /// from the matching table yields null, and so does any type without an arm here (DataOptions,
    /// for example). The result is typed object, so callers cast it back themselves.
    /// </summary>
    public object? GetOption<T>(string name, T blockOptions) where T : Base.BlockOptions
    {
        return blockOptions switch
        {
            ImageOptions _ => ImageOptions.TryGetValue(name, out var r) ? r : null,
            TextOptions _ => TextOptions.TryGetValue(name, out var r) ? r : null,
            CanvasOptions _ => CanvasOptions.TryGetValue(name, out var r) ? r : null,
            ComponentOptions _ => ComponentOptions.TryGetValue(name, out var r) ? r : null,
            GridOptions _ => GridOptions.TryGetValue(name, out var r) ? r : null,
            ItemStackOptions _ => ItemStackOptions.TryGetValue(name, out var r) ? r : null,
            PanelOptions _ => PanelOptions.TryGetValue(name, out var r) ? r : null,
            ShapeOptions _ => ShapeOptions.TryGetValue(name, out var r) ? r : null,
            TableOptions _ => TableOptions.TryGetValue(name, out var r) ? r : null,
            ColorizeOptions _ => ColorizeOptions.TryGetValue(name, out var r) ? r : null,
            _ => null
        };
    }
}
