/*
 * Classifies a driver's session outcome; each member's Description gives its short label, and Ok's
 * label is empty.
 */
using System.ComponentModel;

namespace JaltaNor.DAL.Entities.Base
{
    public enum DriverSessionStatus
    {
        [Description("")]
        Ok = 0,

        [Description("DNS")]
        Dns,

        [Description("DNF")]
        Dnf,

        [Description("DSQ")]
        Dsq,
    }
}
