/*
 * Options for canvas blocks carry no settings of their own. Init only runs the shared resolution
 * step, and the other two overrides do nothing.
 */
using JaltaNor.FlexRenderer.Models.Base;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;
internal class CanvasOptions : global::JaltaNor.FlexRenderer.Models.Base.BlockOptions
{
    public override void Init(Block block)
    {
        PreresolveProperties(block);
    }

    public override void Update(Base.BlockOptions blockOptions)
    {
    }

    public override void PreresolveProperties(Block block)
    {
    }
}
