/*
 * Chooses whether a reserve driver's status is taken as it stands now or as it was at each
 * session.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities
{
    public enum ReserveProcessingMode
    {
        [Description("Currently reserve - reserve for all past races")]
        CurrentStatus = 0,

        [Description("Reserve status at the time of each session")]
        InSessionsStatus,
    }
}
