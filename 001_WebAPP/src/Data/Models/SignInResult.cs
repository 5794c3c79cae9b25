namespace Data.Models;

public class SignInResult
{
    public int? Code { get; set; }
    public string? Bearer { get; set; }
}
