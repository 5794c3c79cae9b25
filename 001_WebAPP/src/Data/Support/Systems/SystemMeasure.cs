namespace Data.Support.Systems;

/// <summary>
/// Where a measure label of a system drawing goes (canvas coordinates, bar ends, rotation).
/// </summary>
public class SystemMeasure
{
    public int Index { get; set; }
    public int? NullIndex { get; set; }
    public float Radians { get; set; }
    public double X { get; set; }
    public double Y { get; set; }
    public double XBar { get; set; }
    public double YBar { get; set; }
    public int Canvas { get; set; }
}
