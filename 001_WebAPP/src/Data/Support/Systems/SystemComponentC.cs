using Data.Support.Enums;

namespace Data.Support.Systems;

/// <summary>
/// A piece of a system drawing and where it sits.
/// </summary>
public class SystemComponentC
{
    public SystemComponentType Type { get; set; }
    public SystemComponentBase Base { get; set; }
    public SystemComponentPosition Position { get; set; }
    public SystemComponentPositionPercent Percent { get; set; }
}
