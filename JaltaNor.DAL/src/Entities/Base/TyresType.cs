/*
 * Tyre compounds; with no explicit values, Soft is 0 and Wet is 4.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum TyresType
    {
        Soft,
        Medium,
        Hard,
        Intermediate,
        Wet,
    }
}
