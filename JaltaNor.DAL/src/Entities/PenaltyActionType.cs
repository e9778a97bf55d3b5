namespace JaltaNor.DAL.Entities
{
    /// <summary>
    /// What a penalty action does; stored as its number, written to JSON as its name.
    /// </summary>
    public enum PenaltyActionType
    {
    }
}
