using System.Security.Cryptography;

namespace JaltaNor.WEB.Shared;

public static class WebHelpers
{
    private const string UniqueStringChars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";

    /// <summary>
    /// A random string of letters and digits of the given length.
    /// </summary>
    public static string GenerateUniqueString(int length)
    {
        return RandomNumberGenerator.GetString(UniqueStringChars, length);
    }
}
