/*
 * Names the shapes a canvas drawing can contain, grouped by prefix into container, bases, clips,
 * hinges, hydraulic pivots, perforation, trolleys, handles and bars; values are implicit from zero
 * in declaration order.
 */
namespace WebApp.Support.Enums;

#region CanvasContext

/// <summary>
/// Enum to identify all diferent drawings that can be made.
/// </summary>
public enum CanvasContext
{
    Container,
    BaseRegular,
    BaseSmall,
    BaseLeft,
    BaseRight,
    BaseSmallShort,
    BaseSmallTopSingle,
    BaseSmallTopDouble,
    BaseRegularShort,
    BaseRegularTopSingle,
    BaseRegularTopDouble,
    BaseRegularRotated,
    BaseRegularSquare,
    Clip,
    ClipRotated,
    ClipTop,
    ClipBottom,
    ClipTopRotated,
    ClipBottomRotated,
    ClipV,
    ClipVRotated,
    Handle,
    HandleHole,
    Hinge,
    HingeTopBivel,
    HingeBottomBivel,
    HingeRotated,
    HingeRotatedInverse,
    HydraulicPivot1Top,
    HydraulicPivot1Bottom,
    HydraulicPivot1Extra,
    HydraulicPivot2Bottom,
    Perforation,
    TrolleyChetumal,
    TrolleyHuatulco1,
    TrolleyHuatulco2,
    /// <summary>
    /// HandleButterfly comes after the trolleys, away from Handle and HandleHole, so the prefix
    /// groups are not contiguous.
    /// </summary>
    HandleButterfly,
    BarRegularH,
    BarRegularV,
    BarSmallH,
    BarSmallV,
    BarSmallL,
    BarSmallR,
    BarSmallShortV,
    BarSmallShortT,
    BarRegularDouble,
    BarSmallRRotated,
    BarSmallTDouble,
    BarSmallTTriple,
    BarSmallTQuadruple,
    BarSmallLRotatedDouble,
    BarSmallRRotatedDouble,
    BarRegularHRotated,
    /// <summary>
    /// BarRegularVRotated is last, at 53.
    /// </summary>
    BarRegularVRotated
}
#endregion
