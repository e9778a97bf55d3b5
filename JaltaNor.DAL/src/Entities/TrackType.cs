/*
 * Circuit category, defaulting to a race circuit, with street, road and oval alternatives labelled
 * through Description.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities
{
    public enum TrackType
    {
        [Description("Race")]
        Race = 0,

        [Description("Street")]
        Street,

        [Description("Road")]
        Road,

        [Description("Oval")]
        Oval,
    }
}
