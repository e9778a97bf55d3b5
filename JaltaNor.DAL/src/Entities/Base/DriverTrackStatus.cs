/*
 * Tells where a driver is: in the garage, on track, or on a particular kind of lap.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum DriverTrackStatus
    {
        InGarage = 0,
        FlyingLap,
        InLap,
        OutLap,
        Track,
    }
}
