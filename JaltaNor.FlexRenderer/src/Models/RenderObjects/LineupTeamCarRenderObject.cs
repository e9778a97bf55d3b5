/*
 * Pairs a team and car with their lineup entries and exposes the first four by position.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace JaltaNor.FlexRenderer.Models.RenderObjects
{
    public class LineupTeamCarRenderObject
    {
        public List<LineupRenderObject> Lines { get; set; } = new();
        /// <summary>
        /// Each LineN is null when Lines has N or fewer entries: with two entries, Line2 and Line3
        /// are null.
        /// </summary>
        public LineupRenderObject Line0 => Lines.Count >= 1 ? Lines[0] : null;
        public LineupRenderObject Line1 => Lines.Count >= 2 ? Lines[1] : null;
        public LineupRenderObject Line2 => Lines.Count >= 3 ? Lines[2] : null;
        public LineupRenderObject Line3 => Lines.Count >= 4 ? Lines[3] : null;

        public TeamRenderObject Team { get; set; }
        public CarRenderObject Car { get; set; }
    }
}
