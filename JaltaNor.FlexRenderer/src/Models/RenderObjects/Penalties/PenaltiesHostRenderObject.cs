/*
 * Bundles an event with its penalty items and a caller-set full-event flag.
 */
using JaltaNor.FlexRenderer.Models.Base;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects.Penalties
{
    public class PenaltiesHostRenderObject
    {
        public EventRenderObject Event { get; set; }
        public List<PenaltyItemRenderObject> Penalties { get; set; }
        /// <summary>
        /// A null list gives false, as does any count other than one.
        /// </summary>
        public bool IsSinglePenalty => Penalties?.Count == 1;
        public bool IsFullPenaltiesForEvent { get; set; }
    }
}
