/*
 * Session kind with fixed numbers: race 0, qualification 1, practice 2.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum SessionType
    {
        Race = 0,
        Qualification = 1,
        Practice = 2,
    }
}
