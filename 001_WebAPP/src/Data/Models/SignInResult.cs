namespace Data.Models;

/// <summary>
/// The API's answer to user/signin: Code 0 and the bearer token on success.
/// </summary>
public class SignInResult
{
    public int? Code { get; set; }
    public string? Bearer { get; set; }
}
