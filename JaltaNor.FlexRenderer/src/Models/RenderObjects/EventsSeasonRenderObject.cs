/*
 * Holds one EventRenderObject list, null until a caller assigns it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    public class EventsSeasonRenderObject
    {
        public List<EventRenderObject> Events { get; set; }
    }
}
