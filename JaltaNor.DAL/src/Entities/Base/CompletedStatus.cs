/*
 * Marks whether something is still upcoming, finished, or was skipped.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum CompletedStatus
    {
        InFuture,
        Completed,
        Skipped,
    }
}
