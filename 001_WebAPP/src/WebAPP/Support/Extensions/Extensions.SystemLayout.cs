/*
 * Turns a system layout subtype into three related answers: which canvas kinds it uses, where each
 * canvas goes on a 1280 by 1280 pixel area, and which slot a given component base holds. CanvasCtx
 * sets the slot order. Coordinates reads each slot's size from that order to compute positions.
 * ToIndex gives the slot number of a component base within the list Coordinates returns. For each
 * subtype, the order in all three switches must agree, because positions, sizes and indices are
 * matched by index alone, never by name.
 */
using Data.Support.Enums;
using Data.Support.Systems;
using WebApp.Support.Enums;
using SystemPosition = WebApp.Support.Systems.SystemPosition;

namespace WebApp.Support.Extensions;

public static partial class Extensions
{
    /// <summary>
    /// Returns one canvas kind per slot, in slot order. Coordinates reads slot i's size from entry
    /// i, so reordering or adding an entry here shifts every position computed for that subtype. A
    /// new array is built on each call. A subtype not listed falls back to one BaseRegular slot,
    /// but Coordinates returns an empty list for such a subtype and ToIndex throws for it, so a new
    /// subtype needs a case in all three methods.
    /// </summary>
    public static CanvasContext[] CanvasCtx(this SystemSubType systemSubType) =>
        systemSubType switch
        {
            SystemSubType.SingleRegular =>
                new[] { CanvasContext.BaseRegular },
            SystemSubType.Double2RegularsDiagonally =>
                new[] { CanvasContext.BaseRegular, CanvasContext.BaseRegular },
            SystemSubType.Triple3SmallsHorizontally =>
                new[] { CanvasContext.BaseSmall, CanvasContext.BaseSmall, CanvasContext.BaseSmall },
            SystemSubType.Triple1LeftAnd2SmallsRightVertically =>
                new[] { CanvasContext.BaseLeft, CanvasContext.BaseSmall, CanvasContext.BaseRight },
            SystemSubType.Triple2SmallsAnd1RighVertically =>
                new[] { CanvasContext.BaseSmall, CanvasContext.BaseSmall, CanvasContext.BaseRight },
            SystemSubType.Quadruple2SmallsAnd2RightsHorizontally =>
                new[] { CanvasContext.BaseSmall, CanvasContext.BaseSmall, CanvasContext.BaseRight, CanvasContext.BaseRight },
            SystemSubType.Quadruple4SmallsHorizontally =>
                new[] { CanvasContext.BaseSmall, CanvasContext.BaseSmall, CanvasContext.BaseSmall, CanvasContext.BaseSmall },
            SystemSubType.Triple2RegularsAnd1SmallRighVertically =>
                new[] { CanvasContext.BaseRegularShort, CanvasContext.BaseRegularShort, CanvasContext.BaseRegularTopDouble },
            SystemSubType.Quadruple3SmallsAnd1SmallTopDoubleHorizontally =>
                new[] { CanvasContext.BaseSmall, CanvasContext.BaseSmallShort, CanvasContext.BaseSmall,
                    CanvasContext.BaseSmallTopSingle },
            SystemSubType.Quintuple3SmallsAnd1SmallTopSingleHorizontally =>
                new[] { CanvasContext.BaseSmall, CanvasContext.BaseSmallShort, CanvasContext.BaseSmallShort,
                    CanvasContext.BaseSmall, CanvasContext.BaseSmallTopDouble },
            SystemSubType.Double2RegularsAnd1RegularTopSingleVertically =>
                new[] { CanvasContext.BaseRegularShort, CanvasContext.BaseRegularTopSingle },
            SystemSubType.Quintuple2RegularsAnd1RegularTopDoubleVertically =>
                new[] { CanvasContext.BaseRegularShort, CanvasContext.BaseRegularShort,
                    CanvasContext.BaseRegularTopDouble },
            SystemSubType.Triple2RegularsAnd1TopSingleVertically =>
                new[] { CanvasContext.BaseRegularShort, CanvasContext.BaseRegular, CanvasContext.BaseRegularTopSingle },
            SystemSubType.Double2RegularsDiagonallyRepeat =>
                new[] { CanvasContext.BaseRegular, CanvasContext.BaseRegular },
            SystemSubType.SingleRegularFromBackground =>
                new[] { CanvasContext.BaseRegular },
            SystemSubType.SingleRegularRotated =>
                new[] { CanvasContext.BaseRegularRotated },
            SystemSubType.SingleRegularSquareSeveralQuantities =>
                new[] { CanvasContext.BaseRegularSquare },
            _ => new[] { CanvasContext.BaseRegular }
        };

    /// <summary>
    /// Places each slot of the subtype on a 1280-pixel square. Most cases treat the slots as a row
    /// of n equal columns centred on the square: slot i gets X = (1280 - width * n) / 2 + width * i
    /// and Y = (1280 - height) / 2, plus a fixed vertical offset in some layouts. For example,
    /// three slots each 400 wide give a row start of (1280 - 1200) / 2 = 40, so the columns start
    /// at 40, 440 and 840.
    /// </summary>
    public static List<SystemPosition> Coordinates(this SystemSubType systemSubType)
    {
        // Sizes are taken in the same order as the CanvasCtx array, so dimensions[i] belongs to
        // slot i. They are computed before the switch, even for the default case that uses none of
        // them. A case that reads an index beyond the array's length would throw.
        var dimensions = CanvasCtx(systemSubType).Select(canvas => canvas.Dimensions()).ToList();

        // Each case lists its entries in slot order and tags each with the component base it
        // stands for. ToIndex returns the position of that base in this list. Positive Y offsets
        // move a canvas down and negative ones move it up from the vertical centre.
        return systemSubType switch
        {
            SystemSubType.SingleRegular => new List<SystemPosition>
            {
                new()
                {
                    // One canvas centred on both axes. For example, a width of 400 gives X = (1280
                    // - 400) / 2 = 440.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d
                }
            },
            SystemSubType.Double2RegularsDiagonally => new List<SystemPosition>
            {
                new()
                {
                    // Two equal columns side by side, both vertically centred. The second starts
                    // where the first ends. For example, a width of 500 gives X = 140 and X = 640.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 2) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[1].width * 2) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d
                }
            },
            SystemSubType.Triple3SmallsHorizontally => new List<SystemPosition>
            {
                new()
                {
                    // Three columns, the second and third offset by one and two widths from the
                    // shared row start, all vertically centred.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 3) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.COVER_CANVAS,
                    X = (1280 - dimensions[1].width * 3) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[2].width * 3) / 2d + dimensions[2].width * 2,
                    Y = (1280 - dimensions[2].height) / 2d
                }
            },
            SystemSubType.Triple1LeftAnd2SmallsRightVertically => new List<SystemPosition>
            {
                new()
                {
                    // Same three-column X formula as the plain triple, but each entry uses its own
                    // slot's width (left, small, right kinds) in place of a shared row width. The
                    // outer two canvases sit 54.5 above centre and the middle one 54.5 below.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 3) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d - 54.5
                },
                new()
                {
                    Base = SystemComponentBase.COVER_CANVAS,
                    X = (1280 - dimensions[1].width * 3) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d + 54.5
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[2].width * 3) / 2d + dimensions[2].width * 2,
                    Y = (1280 - dimensions[2].height) / 2d - 54.5
                }
            },
            SystemSubType.Triple2SmallsAnd1RighVertically => new List<SystemPosition>
            {
                new()
                {
                    // Three columns where the first two sit 54.5 below centre and the third 54.5
                    // above, giving a step up at the right-hand canvas.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 3) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d + 54.5
                },
                new()
                {
                    Base = SystemComponentBase.COVER_CANVAS,
                    X = (1280 - dimensions[1].width * 3) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d + 54.5
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[2].width * 3) / 2d + dimensions[2].width * 2,
                    Y = (1280 - dimensions[2].height) / 2d - 54.5
                }
            },
            SystemSubType.Quadruple2SmallsAnd2RightsHorizontally => new List<SystemPosition>
            {
                new()
                {
                    // Four columns stepping upward from left to right. The first two are 109 below
                    // centre, the third is centred and the fourth is 109 above. With a width of
                    // 250, for example, the row starts at (1280 - 1000) / 2 = 140, giving X = 140,
                    // 390, 640 and 890.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 4) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d + 109
                },
                new()
                {
                    Base = SystemComponentBase.LEFT_CANVAS,
                    X = (1280 - dimensions[1].width * 4) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d + 109
                },
                new()
                {
                    Base = SystemComponentBase.NUMBER_CANVAS,
                    X = (1280 - dimensions[2].width * 4) / 2d + dimensions[2].width * 2,
                    Y = (1280 - dimensions[2].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[3].width * 4) / 2d + dimensions[3].width * 3,
                    Y = (1280 - dimensions[3].height) / 2d - 109
                }
            },
            SystemSubType.Quadruple4SmallsHorizontally => new List<SystemPosition>
            {
                new()
                {
                    // Four equal columns on one centred line, with the same X steps as the
                    // quadruple layout above but no vertical offsets.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 4) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.LEFT_CANVAS,
                    X = (1280 - dimensions[1].width * 4) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.NUMBER_CANVAS,
                    X = (1280 - dimensions[2].width * 4) / 2d + dimensions[2].width * 2,
                    Y = (1280 - dimensions[2].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[3].width * 4) / 2d + dimensions[3].width * 3,
                    Y = (1280 - dimensions[3].height) / 2d
                }
            },
            SystemSubType.Quadruple3SmallsAnd1SmallTopDoubleHorizontally => new List<SystemPosition>
            {
                new()
                {
                    // A row of three columns plus a fourth canvas. The middle column is lowered
                    // 99.8. The fourth entry reuses the middle column's X step (one width from the
                    // row start) and is raised 307.5 above centre, so it sits above the middle
                    // canvas.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 3) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.COVER_CANVAS,
                    X = (1280 - dimensions[1].width * 3) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d + 99.8
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[2].width * 3) / 2d + dimensions[2].width * 2,
                    Y = (1280 - dimensions[2].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS2,
                    X = (1280 - dimensions[3].width * 3) / 2d + dimensions[3].width,
                    Y = (1280 - dimensions[3].height) / 2d - 307.5
                }
            },
            SystemSubType.Quintuple3SmallsAnd1SmallTopSingleHorizontally => new List<SystemPosition>
            {
                new()
                {
                    // Five entries laid out on a four-column grid. The second and third columns
                    // are lowered 99.8 and the fourth entry is raised 100.2 in the last column.
                    // The fifth entry, CONSTRUCTION_CANVAS2, takes the second column's X step and
                    // sits at the vertical centre.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 4) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.LEFT_CANVAS,
                    X = (1280 - dimensions[1].width * 4) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d + 99.8
                },
                new()
                {
                    Base = SystemComponentBase.NUMBER_CANVAS,
                    X = (1280 - dimensions[2].width * 4) / 2d + dimensions[2].width * 2,
                    Y = (1280 - dimensions[2].height) / 2d + 99.8
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[2].width * 4) / 2d + dimensions[2].width * 3,
                    Y = (1280 - dimensions[2].height) / 2d - 100.2
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS2,
                    X = (1280 - dimensions[3].width * 4) / 2d + dimensions[3].width,
                    Y = (1280 - dimensions[3].height) / 2d
                }
            },
            SystemSubType.Double2RegularsAnd1RegularTopSingleVertically => new List<SystemPosition>
            {
                new()
                {
                    // A single column with two canvases, both horizontally centred. The background
                    // is lowered 100 and CONSTRUCTION_CANVAS2 is raised 400, so the second canvas
                    // sits above the first.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d + 100
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS2,
                    X = (1280 - dimensions[1].width) / 2d,
                    Y = (1280 - dimensions[1].height) / 2d - 400
                }
            },
            SystemSubType.Quintuple2RegularsAnd1RegularTopDoubleVertically or SystemSubType.Triple2RegularsAnd1SmallRighVertically => new List<SystemPosition>
            {
                new()
                {
                    // Two subtypes share this placement. Their CanvasCtx arrays list the same
                    // kinds in the same order, so their sizes match too. The first two canvases
                    // form a two-column row lowered 100. The third canvas is placed a fixed 516
                    // pixels right of the row start rather than a multiple of its width, and
                    // raised 400.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 2) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d + 100
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[1].width * 2) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d + 100
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS2,
                    X = (1280 - dimensions[2].width * 2) / 2d + 516,
                    Y = (1280 - dimensions[2].height) / 2d - 400
                }
            },
            SystemSubType.Triple2RegularsAnd1TopSingleVertically => new List<SystemPosition>
            {
                new()
                {
                    // Two columns where only the first is lowered 100 and the second stays
                    // centred. The third canvas reuses the first column's X and is raised 408,
                    // stacking it above the left canvas.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 2) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d + 100
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[1].width * 2) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS2,
                    X = (1280 - dimensions[2].width * 2) / 2d,
                    Y = (1280 - dimensions[2].height) / 2d - 408
                }
            },
            SystemSubType.Double2RegularsDiagonallyRepeat => new List<SystemPosition>
            {
                new()
                {
                    // Places its two canvases exactly as the Double2RegularsDiagonally case does:
                    // two centred columns with no vertical offset.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width * 2) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d
                },
                new()
                {
                    Base = SystemComponentBase.CONSTRUCTION_CANVAS,
                    X = (1280 - dimensions[1].width * 2) / 2d + dimensions[1].width,
                    Y = (1280 - dimensions[1].height) / 2d
                }
            },
            SystemSubType.SingleRegularFromBackground or SystemSubType.SingleRegularRotated or SystemSubType.SingleRegularSquareSeveralQuantities => new List<SystemPosition>
            {
                new()
                {
                    // Three subtypes share one centred slot. Their results differ only through the
                    // canvas kind CanvasCtx gives them (regular, rotated or square), which changes
                    // the size read into dimensions[0]. Any other subtype falls to the empty list
                    // below.
                    Base = SystemComponentBase.BACKGROUND_CANVAS,
                    X = (1280 - dimensions[0].width) / 2d,
                    Y = (1280 - dimensions[0].height) / 2d
                }
            },
            _ => new List<SystemPosition>()
        };
    }

    /// <summary>
    /// Returns the slot number of a component base within the list Coordinates builds for the same
    /// subtype. Checked case by case, every number here matches the order of the Base values there.
    /// For example, NUMBER_CANVAS in Quadruple4SmallsHorizontally gives 2, the third entry. A base
    /// the layout does not use gives -1, so callers must test for it before indexing. Unlike the
    /// other two methods, an unlisted subtype throws ArgumentOutOfRangeException rather than
    /// returning a fallback.
    /// </summary>
    public static int ToIndex(this SystemSubType systemSubType, SystemComponentBase systemComponentBase) =>
        systemSubType switch
        {
            SystemSubType.SingleRegular => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                _ => -1
            },
            SystemSubType.Double2RegularsDiagonally => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.CONSTRUCTION_CANVAS => 1,
                _ => -1
            },
            SystemSubType.Triple3SmallsHorizontally => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.COVER_CANVAS => 1,
                SystemComponentBase.CONSTRUCTION_CANVAS => 2,
                _ => -1
            },
            SystemSubType.Triple1LeftAnd2SmallsRightVertically => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.COVER_CANVAS => 1,
                SystemComponentBase.CONSTRUCTION_CANVAS => 2,
                _ => -1
            },
            SystemSubType.Triple2SmallsAnd1RighVertically => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.COVER_CANVAS => 1,
                SystemComponentBase.CONSTRUCTION_CANVAS => 2,
                _ => -1
            },
            SystemSubType.Quadruple2SmallsAnd2RightsHorizontally => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.LEFT_CANVAS => 1,
                SystemComponentBase.NUMBER_CANVAS => 2,
                SystemComponentBase.CONSTRUCTION_CANVAS => 3,
                _ => -1
            },
            SystemSubType.Quadruple4SmallsHorizontally => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.LEFT_CANVAS => 1,
                SystemComponentBase.NUMBER_CANVAS => 2,
                SystemComponentBase.CONSTRUCTION_CANVAS => 3,
                _ => -1
            },
            SystemSubType.Quadruple3SmallsAnd1SmallTopDoubleHorizontally => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.COVER_CANVAS => 1,
                SystemComponentBase.CONSTRUCTION_CANVAS => 2,
                SystemComponentBase.CONSTRUCTION_CANVAS2 => 3,
                _ => -1
            },
            SystemSubType.Quintuple3SmallsAnd1SmallTopSingleHorizontally => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.LEFT_CANVAS => 1,
                SystemComponentBase.NUMBER_CANVAS => 2,
                SystemComponentBase.CONSTRUCTION_CANVAS => 3,
                SystemComponentBase.CONSTRUCTION_CANVAS2 => 4,
                _ => -1
            },
            SystemSubType.Double2RegularsAnd1RegularTopSingleVertically => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.CONSTRUCTION_CANVAS2 => 1,
                _ => -1
            },
            SystemSubType.Quintuple2RegularsAnd1RegularTopDoubleVertically or SystemSubType.Triple2RegularsAnd1SmallRighVertically => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.CONSTRUCTION_CANVAS => 1,
                SystemComponentBase.CONSTRUCTION_CANVAS2 => 2,
                _ => -1
            },
            SystemSubType.Triple2RegularsAnd1TopSingleVertically => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.CONSTRUCTION_CANVAS => 1,
                SystemComponentBase.CONSTRUCTION_CANVAS2 => 2,
                _ => -1
            },
            SystemSubType.SingleRegularFromBackground or SystemSubType.SingleRegularRotated or SystemSubType.SingleRegularSquareSeveralQuantities => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                _ => -1
            },
            SystemSubType.Double2RegularsDiagonallyRepeat => systemComponentBase switch
            {
                SystemComponentBase.BACKGROUND_CANVAS => 0,
                SystemComponentBase.CONSTRUCTION_CANVAS => 1,
                _ => -1
            },
            _ => throw new ArgumentOutOfRangeException(nameof(systemSubType), systemSubType, null)
        };
}
