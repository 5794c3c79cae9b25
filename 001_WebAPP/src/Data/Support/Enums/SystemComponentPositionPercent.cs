/*
 * Percent values start at 1, so a 0 names no member.
 */
namespace Data.Support.Enums;

public enum SystemComponentPositionPercent
{
    S1 = 1,
    S2 = 2
}
