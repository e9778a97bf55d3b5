namespace JaltaNor.DAL.Entities
{
    /// <summary>
    /// The roles the league has built in; a LeagueRole without one is user-defined.
    /// </summary>
    public enum LeagueRoleBuiltIn
    {
    }
}
