using Data.Models.Base;
using Data.Support.Enums;
using ObjectsComparer;

namespace Data.Models;

public class File
{
    public string? Name { get; set; }
    public byte[]? Content { get; set; }
}
