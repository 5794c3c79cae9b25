namespace Data.Models;

/// <summary>
/// Extra dimension data of a cut-to-size line.
/// </summary>
public class DimensionsData
{
    public int? RoundedCornerGuid { get; set; }
}
