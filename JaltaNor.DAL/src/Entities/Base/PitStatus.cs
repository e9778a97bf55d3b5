/*
 * Pit state of a driver; None is first, so it is the zero default.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum PitStatus
    {
        None,
        Pitting,
        Pit,
    }
}
