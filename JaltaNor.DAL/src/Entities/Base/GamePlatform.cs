namespace JaltaNor.DAL.Entities.Base
{
    /// <summary>
    /// The platform a driver plays on; stored as its number.
    /// </summary>
    public enum GamePlatform
    {
    }
}
