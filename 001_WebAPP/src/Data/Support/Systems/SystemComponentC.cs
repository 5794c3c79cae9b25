using Data.Support.Enums;

namespace Data.Support.Systems;

public class SystemComponentC
{
    public SystemComponentType Type { get; set; }
    public SystemComponentBase Base { get; set; }
    public SystemComponentPosition Position { get; set; }
    public SystemComponentPositionPercent Percent { get; set; }
}
