namespace Data.Models;

public class SystemComponent
{
    public int? Type { get; set; }
    public int? Base { get; set; }
    public int? Position { get; set; }
    public int? Percent { get; set; }
}
