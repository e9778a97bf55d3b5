/*
 * Qualification format, with Regular as zero and Q1 to Q3 numbered explicitly.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum QualificationType
    {
        Regular = 0,
        Q1 = 1,
        Q2 = 2,
        Q3 = 3,
    }
}
