/*
 * Safety car state, zero meaning none; it also covers the virtual safety car and the formation
 * lap.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum SafetyCarStatus
    {
        NoSafetyCar = 0,
        SafetyCar,
        VirtualSafetyCar,
        FormationLap,
    }
}
