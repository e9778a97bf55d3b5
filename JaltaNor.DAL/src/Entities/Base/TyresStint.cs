namespace JaltaNor.DAL.Entities.Base
{
    /// <summary>
    /// One tyre stint of a driver in a session, listed per driver in the stints columns.
    /// </summary>
    public class TyresStint
    {
    }
}
