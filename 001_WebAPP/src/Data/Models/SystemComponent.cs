namespace Data.Models;

/// <summary>
/// A system piece as the API sends it: the numbers of the SystemComponent* enums.
/// </summary>
public class SystemComponent
{
    public int? Type { get; set; }
    public int? Base { get; set; }
    public int? Position { get; set; }
    public int? Percent { get; set; }
}
