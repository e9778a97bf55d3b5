/*
 * Plain Text and ImagePath values for a data block. Init only runs a resolution step that does
 * nothing, and Update copies no fields.
 */
using JaltaNor.FlexRenderer.Models.Base;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.BlockOptions;
internal class DataOptions : global::JaltaNor.FlexRenderer.Models.Base.BlockOptions
{
    public string? Text { get; set; }

    public string? ImagePath { get; set; }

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
