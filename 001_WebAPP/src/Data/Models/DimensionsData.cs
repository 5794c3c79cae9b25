namespace Data.Models;

public class DimensionsData
{
    public int? RoundedCornerGuid { get; set; }
}
