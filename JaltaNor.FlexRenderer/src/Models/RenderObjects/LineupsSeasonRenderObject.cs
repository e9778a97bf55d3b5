/*
 * Holds three lists, each null until assigned: lineup entries, reserve entries and
 * per-team-and-car groups.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    public class LineupsSeasonRenderObject
    {
        public List<LineupRenderObject> Lineups { get; set; }
        public List<LineupRenderObject> LineupsReserves { get; set; }

        public List<LineupTeamCarRenderObject> Teams { get; set; }
    }
}
