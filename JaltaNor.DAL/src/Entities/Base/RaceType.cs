/*
 * Race kind; every value is pinned explicitly, so reordering members keeps the stored numbers
 * unchanged.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum RaceType
    {
        Regular = 0,
        Main = 1,
        Sprint = 2,
        Feature = 3,
        First = 4,
        Second = 5,
        Third = 6,
        Safety = 7,
        Special = 8,
    }
}
