namespace JaltaNor.WEB.Shared.Models;

/// <summary>
/// What a recorded database change did.
/// </summary>
public enum DatabaseChangeMethod
{
    Add,
    Update,
    Remove,
}
