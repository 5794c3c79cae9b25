using Data.Models.Base;
using Data.Support.Enums;
using ObjectsComparer;

namespace Data.Models;

public class PostalCode
{
    public string? Code { get; set; }
    public string? State { get; set; }
    public string? Municipality { get; set; }
    public string? Country { get; set; }
}
