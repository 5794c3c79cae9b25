namespace Data.Views;

/// <summary>
/// The sum over a report's filtered rows (report/.../total).
/// </summary>
public class TotalView
{
    public float? Total { get; set; }
}
