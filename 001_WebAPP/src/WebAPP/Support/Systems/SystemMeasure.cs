namespace WebApp.Support.Systems;

/// <summary>
/// Represents a system of measurements.
/// It contains the index, null index, radians, position coordinates, canvas, and bar coordinates.
/// </summary>
public class SystemMeasure
{
    /// <summary>
    /// System measure index.
    /// </summary>
    public int Index { get; init; }

    /// <summary>
    /// System measure null index.
    /// </summary>
    public int? NullIndex { get; init; }

    /// <summary>
    /// System measure radians.
    /// </summary>
    public float Radians { get; init; }

    /// <summary>
    /// System measure position X.
    /// </summary>
    public double X { get; init; }

    /// <summary>
    /// System measure position Y.
    /// </summary>
    public double Y { get; init; }

    /// <summary>
    /// System measure canvas.
    /// </summary>
    public int Canvas { get; init; }

    /// <summary>
    /// System measure bar X.
    /// </summary>
    public double XBar { get; init; }

    /// <summary>
    /// System measure bar Y.
    /// </summary>
    public double YBar { get; init; }
}
