namespace JaltaNor.DAL.Entities
{
    /// <summary>
    /// Which time zone a season's times are shown in.
    /// </summary>
    public enum TimeZoneUser
    {
    }
}
