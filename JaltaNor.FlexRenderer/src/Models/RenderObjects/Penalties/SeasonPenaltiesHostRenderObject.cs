/*
 * Extends RenderObject with a season and a per-driver list of season penalty objects, both null
 * until assigned.
 */
using JaltaNor.FlexRenderer.Models.Base;
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects.Penalties
{
    public class SeasonPenaltiesHostRenderObject : RenderObject
    {
        public SeasonRenderObject Season { get; set; }
        public List<DriverPenaltiesSeasonRenderObject> Drivers { get; set; }
    }
}
