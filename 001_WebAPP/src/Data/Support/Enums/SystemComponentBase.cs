/*
 * The Base numbers a system component can carry, counted from Top = 0 to NUMBER_CANVAS = 13.
 */
namespace Data.Support.Enums;

public enum SystemComponentBase
{
    Top,
    Bottom,
    Left,
    Right,
    UpperBase,
    LowerBase,
    Structure,
    Truss,
    BACKGROUND_CANVAS,
    CONSTRUCTION_CANVAS,
    CONSTRUCTION_CANVAS2,
    COVER_CANVAS,
    LEFT_CANVAS,
    NUMBER_CANVAS
}
