/*
 * Track layout variants with display names in Description attributes; GrandPrix is zero, so an
 * unset value reads as GrandPrix.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities
{
    public enum TrackLayout
    {
        [Description("Grand Prix")]
        GrandPrix = 0,

        [Description("Regular")]
        Regular,

        [Description("Short")]
        Short,

        [Description("Full")]
        Full,

        [Description("National")]
        National,

        [Description("International")]
        International,

        [Description("Endurance")]
        Endurance,
    }
}
