/*
 * Tells whether an event counts toward the championship, with Description attributes supplying the
 * display text.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities.Base
{
    public enum EventStatus
    {
        [Description("Championship")]
        ChampionshipEvent = 0,

        [Description("Non-Championship")]
        NonChampionshipEvent,
    }
}
