/*
 * The kinds of system component, numbered from Glass = 0 to OrbHole = 18; a SystemComponent's Type
 * number picks one of them.
 */
namespace Data.Support.Enums;

public enum SystemComponentType
{
    Glass,
    GlassSeparator,
    Column,
    Hinge,
    HandleButterfly,
    FullVerticalHandle,
    MiniVerticalHandle,
    TopHydraulicPivot,
    TopHydraulicPivotWithoutGlass,
    BottomHydraulicPivot,
    TrolleyForCeiling,
    TrolleyForFloor,
    CrossedBars,
    PerforatedCrossedBars,
    Perforation,
    OrbPerforation,
    MiniOrbPerforation,
    PlankPerforation,
    OrbHole
}
