/*
 * Represents a game as a RenderObject subtype; it adds no members beyond the base.
 */
using JaltaNor.FlexRenderer.Models.Base;
using System.Collections.Concurrent;

namespace JaltaNor.FlexRenderer.Models
{
    public class GameRenderObject : RenderObject
    {
    }
}
