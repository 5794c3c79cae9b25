/*
 * Positions a system component can take, from Top = 0 to FloorEnd = 5.
 */
namespace Data.Support.Enums;

public enum SystemComponentPosition
{
    Top,
    Bottom,
    Left,
    Center,
    TopEnd,
    FloorEnd
}
