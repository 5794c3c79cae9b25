namespace Data.Support.Enums;

public enum SystemComponentPositionPercent
{
    S1,
    S2
}
