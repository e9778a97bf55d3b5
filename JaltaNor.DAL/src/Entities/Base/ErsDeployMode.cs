/*
 * Lists ERS deployment modes, with None as the zero default.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum ErsDeployMode
    {
        None = 0,
        Medium,
        Hotlap,
        Overtake,
    }
}
