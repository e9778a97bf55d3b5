/*
 * Names the kinds of value a data cell can hold, such as numbers, times, gaps, tyres and stints.
 */
namespace JaltaNor.DAL.Entities.Base
{
    public enum DataValueType
    {
        Number,
        String,
        Time,
        Gap,
        Rating,
        Stints,
        Separator,
        Tyres,
        SecondaryNumber,
        DriverCompact,
    }
}
