/*
 * Names the component a block should render and carries a table of variables for it. Init resolves
 * the name against the block and rejects a block left without one. GetComponentName lets a name
 * set on the block itself take precedence.
 */
using JaltaNor.FlexRenderer.Models.Base;
using JaltaNor.FlexRenderer.Services;
using System.Collections.Generic;
using System.IO;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;
internal class ComponentOptions : global::JaltaNor.FlexRenderer.Models.Base.BlockOptions
{
    [JsonPropertyName("ComponentName")]
    public object? ComponentNameUser { get; set; }

    [JsonIgnore]
    public string? ComponentName => ComponentNameUser.ResolveString();

    public Dictionary<string, dynamic?>? Vars { get; set; }

    /// <summary>
    /// Resolution runs before the check, so a value that resolves to null also triggers the
    /// InvalidDataException.
    /// </summary>
    public override void Init(Block block)
    {
        PreresolveProperties(block);

        if (ComponentNameUser == null)
            throw new InvalidDataException("Component name cannot be empty ('" + block.GetName() + "')");
    }

    /// <summary>
    /// Vars is replaced as a whole, not merged key by key, whenever the override supplies a table.
    /// </summary>
    public override void Update(Base.BlockOptions blockOptions)
    {
        var opt = (ComponentOptions)blockOptions;
        if (opt.ComponentNameUser != null) ComponentNameUser = opt.ComponentNameUser;
        if (opt.Vars != null) Vars = opt.Vars;
    }

    public override void PreresolveProperties(Block block)
    {
        ComponentNameUser = ComponentNameUser.ResolveString(block);
    }

    /// <summary>
    /// A block-level name is written into this instance, so it persists for later reads of
    /// ComponentName. That stored value is not passed through the block-aware resolution step.
    /// </summary>
    public string? GetComponentName(Block block)
    {
        if (block.ComponentNameUser != null)
            ComponentNameUser = block.ComponentNameUser;

        return ComponentName;
    }
}
