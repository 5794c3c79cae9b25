namespace WebApp.Support.Systems;

/// <summary>
/// Represents the system position (base x.y).
/// </summary>
public class SystemPosition
{
    /// <summary>
    /// Gets or sets the system component base.
    /// </summary>
    public SystemComponentBase Base { get; set; }

    /// <summary>
    /// Gets or sets the value for the X-axis.
    /// </summary>
    public double X { get; set; }

    /// <summary>
    /// Gets or sets the value for the Y-axis.
    /// </summary>
    public double Y { get; set; }
}
