using Data.Models.Base;
using Data.Support.Enums;
using ObjectsComparer;

namespace Data.Models;

public class SignInResult
{
    public int? Code { get; set; }
    public string? Bearer { get; set; }
}
