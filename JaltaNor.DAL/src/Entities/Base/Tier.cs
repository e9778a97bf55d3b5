/*
 * Rank tier from none to five; because numbering is implicit from NoTier at 0, each TierN member
 * has value N, so Tier3 is 3.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities.Base
{
    public enum Tier
    {
        [Description("No tier")]
        NoTier = 0,

        [Description("Tier 1")]
        Tier1,

        [Description("Tier 2")]
        Tier2,

        [Description("Tier 3")]
        Tier3,

        [Description("Tier 4")]
        Tier4,

        [Description("Tier 5")]
        Tier5,
    }
}
