namespace WebApp.Support.Extensions;

/// <summary>
/// String extensions.
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// Capitalizes first word.
    /// </summary>
    public static string Capitalize(this string param)
    {
        if (string.IsNullOrEmpty(param))
        {
            return param;
        }

        return char.ToUpper(param[0]) + param.Substring(1);
    }

    /// <summary>
    /// Truncates a string.
    /// </summary>
    public static string Truncate(this string param, int maxLength)
    {
        // Returns the input unchanged when its length is at most maxLength; otherwise keeps
        // maxLength characters and appends "...", so "abcdef" with 3 gives "abc...".
        return param.Length <= maxLength ? param : $"{param[..maxLength]}...";
    }
}
