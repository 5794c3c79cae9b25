namespace WebApp.Support.Systems;

/// <summary>
/// Represents a system component in a building and contains details on the component's type, position, base, and position percent.
/// </summary>
public class SystemComponent
{
    /// <summary>
    /// System component type <see cref="SystemComponentType"/>.
    /// </summary>
    public SystemComponentType Type { get; set; }

    /// <summary>
    /// System component base  <see cref="SystemComponentBase"/>.
    /// </summary>
    public SystemComponentBase Base { get; set; }

    /// <summary>
    /// System component position <see cref="SystemComponentPosition"/>.
    /// </summary>
    public SystemComponentPosition Position { get; set; }

    /// <summary>
    /// System component position percent <see cref="SystemComponentPositionPercent"/>.
    /// </summary>
    public SystemComponentPositionPercent Percent { get; set; }
}
