namespace WebApp.Support.Extensions;

/// <summary>
/// Extends the functionality of the System.Net.HttpStatusCode enum.
/// </summary>
public static class HttpStatusCodeExtensions
{
    /// <summary>
    /// Converts an HTTP status code to a corresponding status code enum.
    /// </summary>
    public static Support.Enums.HttpStatusCode ToStatusCode(this System.Net.HttpStatusCode httpStatusCode)
    {
        // Created and NoContent count as Ok, so callers treat any of these three results as
        // success. Every other code, including other 2xx codes and Forbidden, maps to Unknown.
        return httpStatusCode switch
        {
            System.Net.HttpStatusCode.OK => Support.Enums.HttpStatusCode.Ok,
            System.Net.HttpStatusCode.Unauthorized => Support.Enums.HttpStatusCode.Unauthorized,
            System.Net.HttpStatusCode.NoContent => Support.Enums.HttpStatusCode.Ok,
            System.Net.HttpStatusCode.Created => Support.Enums.HttpStatusCode.Ok,
            _ => Support.Enums.HttpStatusCode.Unknown
        };
    }
}
