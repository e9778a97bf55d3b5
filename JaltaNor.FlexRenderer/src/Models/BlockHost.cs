/*
 * Holds a nullable root Block that code in this assembly can set.
 */
#nullable enable
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using JaltaNor.SharedLibrary.Utils;

namespace JaltaNor.FlexRenderer.Models;

internal class BlockHost
{
    public Block? BlockRoot { get; set; }
}
