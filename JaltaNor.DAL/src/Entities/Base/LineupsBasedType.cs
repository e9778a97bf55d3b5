/*
 * Chooses whether lineups are built from teams or from cars.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities.Base
{
    public enum LineupsBasedType
    {
        [Description("Teams")]
        Teams = 0,

        [Description("Cars")]
        Cars,
    }
}
