namespace JaltaNor.WEB.Shared;

/// <summary>
/// The signed-in user and the clock that the data layer stamps on every write and change-log row.
/// It lives here, not in JaltaNor.SharedLibrary, because that namespace already holds the
/// ObjectManager namespace of PathManager, and one assembly cannot hold both under one name.
/// </summary>
public static class ObjectManager
{
    public static int UserId { get; set; }

    public static string UserName { get; set; } = string.Empty;

    public static class TimeService
    {
        /// <summary>
        /// The current UTC time in Unix seconds.
        /// </summary>
        public static long CurrentDateTimeUtcUnix => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}
