/*
 * How many points a session awards; the zero default is full points, and Description attributes
 * hold the display labels.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities.Base
{
    public enum SessionStatus
    {
        [Description("Full points")]
        FullPoints = 0,

        [Description("Half points")]
        HalfPoints,

        [Description("No points")]
        NoPoints,
    }
}
