/*
 * Scope over which penalties apply: one season, seasons of the same category, or all seasons, with
 * Description labels for display.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities
{
    public enum PenaltySeasonsArea
    {
        [Description("Single season")]
        SingleSeason = 0,

        [Description("Same category seasons")]
        SameCategorySeasons,

        [Description("All seasons")]
        AllSeason,
    }
}
