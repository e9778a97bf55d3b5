/*
 * Loads renderer configuration from JSON files found through PathManager and read by Serializer: a
 * layer's block host, block options for each type, reusable components, localization strings and
 * layer variables. The option, localization and variable loaders read every path returned for a
 * request and fold each file into a single dictionary, so the order of the files decides the
 * result. Components sit in a process-wide thread-safe cache keyed by name. Callers always get a
 * deep clone, so changes to a returned block never reach the cached copy, which stays until
 * ClearComponentCache empties the cache.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using JaltaNor.FlexRenderer.Models;
using JaltaNor.FlexRenderer.Models.Base;
using System.Collections.Generic;
using System.Linq;
using JaltaNor.SharedLibrary.Models;
using JaltaNor.SharedLibrary.ObjectManager;

namespace JaltaNor.FlexRenderer.Services;

internal static class BlockLoader
{
    private static string _blockHostFileName => "layer";

    public static bool IsUseCaching { get; set; } = false;

    private static readonly ConcurrentDictionary<string, Block> _componentsCache = new();

    public static BlockHost LoadBlockHost(string layoutDirectory, string layerDirectoryName)
    {
        // The host file is always named "layer.json". A null path means the file is absent, and
        // that is reported as invalid data instead of being returned.
        var fileName = PathManager.GetRendererBlockPath(layoutDirectory, $"{_blockHostFileName}.json", layerDirectoryName);
        if (fileName is null) throw new InvalidDataException($"layer file {_blockHostFileName}.json in '{layerDirectoryName}' was not found");
        return Serializer.Deserialize<BlockHost>(fileName);
    }

    public static Dictionary<string, T> LoadBlockOptions<T>(string layoutDirectory, string layerName, T options) where T : BlockOptions
    {
        // The file name comes from the runtime type of options: a TextOptions instance looks up
        // "text_options.json". The instance is used only to make that choice.
        var fileNames = PathManager.GetRendererOptionPaths(GetBlockOptionsString(options) + ".json", layoutDirectory, layerName);
        var blockOptions = new Dictionary<string, T>();
        foreach (var fileName in fileNames)
        {
            var list = Serializer.Deserialize<List<T>>(fileName);
            foreach (var item in list)
            {
                // A missing or empty name aborts the whole load.
                if (string.IsNullOrEmpty(item.Name)) throw new InvalidDataException($"Empty name for block option in file '{fileName}");
                // Names are trimmed before they are used as keys, so "Title" and " Title " in two
                // files refer to one entry. The first item seen stays in the dictionary, and later
                // items with that name are merged into it through Update.
                var name = item.Name.Trim();
                if (blockOptions.TryGetValue(name, out var blockOption))
                {
                    blockOption.Update(item);
                }
                else
                {
                    blockOptions[name] = item;
                }
            }

        }
        return blockOptions;
    }

    public static Block LoadComponent(string componentName)
    {
        if (string.IsNullOrEmpty(componentName)) throw new InvalidDataException("Empty name of component");
        // A cache hit skips the file lookup entirely. Cloning keeps the caller from changing the
        // cached block.
        if (_componentsCache.TryGetValue(componentName, out var cachedComponent))
        {
            return cachedComponent.GetDeepClone();
        }

        var fileName = PathManager.GetRendererComponentPath(componentName) ?? throw new InvalidOperationException($"Cannot find component '{componentName}'");
        var component = Serializer.Deserialize<Block>(fileName);
        // The cache holds the instance that was not cloned. Assigning through the indexer means a
        // concurrent load of the same name simply replaces the entry.
        _componentsCache[componentName] = component;
        return component.GetDeepClone();
    }

    public static Dictionary<string,string> LoadLocalizationVars(string localizationName)
    {
        var localizedVars = new Dictionary<string, string>();
        // A null or empty name returns an empty dictionary without any file lookup.
        if (string.IsNullOrEmpty(localizationName)) return localizedVars;

        var fileNames = PathManager.GetRendererLocalizationPaths(localizationName);
        foreach (var fileName in fileNames)
        {
            var localizationVars = Serializer.Deserialize<Dictionary<string, string>>(fileName);
            localizedVars.UpdateDictionary(localizationVars);
        }
        return localizedVars;
    }

    public static Dictionary<string, object> LoadVars(string layoutDirectory, string layerName)
    {
        var layerVars = new Dictionary<string, object>();
        var fileNames = PathManager.GetRendererVarsPaths(layoutDirectory, layerName);
        foreach (var fileName in fileNames)
        {
            var fileVars = Serializer.Deserialize<Dictionary<string, object>>(fileName);
            layerVars.UpdateDictionary(fileVars);
        }

        return layerVars;
    }

    public static string GetRenderTypeString(RenderType renderType)
    {
        // Only OverlayLive has a name, and every other render type maps to null.
        return renderType switch
        {
            RenderType.OverlayLive => "race_results",
            _ => null
        };
    }

    private static string GetBlockOptionsString(BlockOptions blockOptions)
    {
        return blockOptions switch
        {
            Models.BlockOptions.ImageOptions => "image_options",
            Models.BlockOptions.TextOptions => "text_options",
            Models.BlockOptions.CanvasOptions => "canvas_options",
            Models.BlockOptions.GridOptions => "grid_options",
            Models.BlockOptions.ComponentOptions => "component_options",
            Models.BlockOptions.PanelOptions => "panel_options",
            Models.BlockOptions.ItemStackOptions => "itemstack_options",
            Models.BlockOptions.ShapeOptions => "shape_options",
            Models.BlockOptions.TableOptions => "table_options",
            Models.BlockOptions.ColorizeOptions => "colorize_options",
            _ => null
        };
    }

    /// <summary>
    /// After this, each LoadComponent call reads its component file again.
    /// </summary>
    public static void ClearComponentCache() => _componentsCache.Clear();
}
