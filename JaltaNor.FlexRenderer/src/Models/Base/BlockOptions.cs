namespace JaltaNor.FlexRenderer.Models.Base;

/// <summary>
/// The base of every block's options. Options are read from layout files by name, merged with
/// Update (only values the other options set replace these), and resolved against their block by
/// Init.
/// </summary>
internal abstract class BlockOptions
{
    public string Name { get; set; }

    public abstract void Init(Block block);

    public abstract void Update(BlockOptions blockOptions);

    /// <summary>
    /// Replaces raw user values with their resolved form, so the getters can later resolve them
    /// without a block.
    /// </summary>
    public abstract void PreresolveProperties(Block block);
}
