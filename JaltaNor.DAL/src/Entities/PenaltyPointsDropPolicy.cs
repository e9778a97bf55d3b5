namespace JaltaNor.DAL.Entities
{
    /// <summary>
    /// How a penalty system lets accumulated penalty points drop; a null slot is unused.
    /// </summary>
    public enum PenaltyPointsDropPolicy
    {
    }
}
