/*
 * Builds, for a system sub type, the list of measure labels drawn around a layout of parts. Each
 * entry holds an Index, sometimes a NullIndex, a rotation from Radians, a label point X/Y, a bar
 * origin XBar/YBar and a Canvas number. MeasureLabels first turns the sub type's canvases from
 * CanvasCtx into width/height pairs with Dimensions. One switch case then lays the parts out by
 * centring their combined size in a span of 1280 and offsetting each label from a part's edge. The
 * finishedMeasure flag moves some labels and changes their Canvas or Index, a few uid values pick
 * other positions in three of the cases, and sub types with no case get an empty list.
 */
using System.Collections.Generic;
using System.Linq;
using System;

namespace WebApp.Support.Extensions;

public static partial class Extensions
{
    /// <summary>
    /// Extension on SystemSubType. uid is read only in the InternalBank (34, 70), InternalUsers
    /// (56, 27) and ExternalUsers (18) cases, while finishedMeasure is read in most cases. Each
    /// call builds a new list of new SystemMeasure objects. The list keeps the order written in
    /// each case and is not sorted by Index; InternalCustomers, for example, returns Index 2, 0, 1,
    /// 3.
    /// </summary>
    public static List<Data.Support.Systems.SystemMeasure> MeasureLabels(this Data.Support.Enums.SystemSubType systemSubType, int uid, bool finishedMeasure)
    {
        // measures[i] is the width/height pair for the i-th canvas of the sub type, in CanvasCtx
        // order. It is turned into a List before the switch so the cases can index it, and
        // Dimensions runs for every canvas even when the sub type ends in the empty result. The
        // cases index up to fixed positions: InternalCustomers only [0], ExternalMessages up to
        // [3], InternalSuppliers up to [4]. CanvasCtx must yield at least that many canvases, or
        // the List indexer throws ArgumentOutOfRangeException.
        var measures = CanvasCtx(systemSubType).Select(canvas => Dimensions(canvas)).ToList();
        // Read only by the inner vertical entries below. Set to true, it places X 37 and XBar 13
        // to the right of a part's left boundary; for a middle part starting at 440 that gives 477
        // and 453.
        bool leftRight = true;
        // Consulted only when leftRight is false. In that case, true picks the offsets taken from
        // the part's width (width - 37 and width - 61) and false picks the centred ones (width / 2
        // and width / 2 - 24); each pair keeps XBar 24 below X.
        bool reverseLeftRight = false;
        // Every case returns its own list, so no case falls through. A sub type missing here
        // reaches the empty list at the end.
        switch (systemSubType)
        {
            // One part centred in the 1280 span, with left = (1280 - w) / 2 and top = (1280 - h) /
            // 2. With w = 400 and h = 300, left is 440 and top is 490. Index 2 then sits above at
            // X 640, Y 456 with its bar at 440, 432, and Index 0 sits below at Y 824 with bar Y
            // 800. Index 1 is on the left at X 406 with bar X 382, and Index 3 is on the right at
            // X 874 with bar X 850.
            case Data.Support.Enums.SystemSubType.InternalCustomers:
                // In these entries the bar coordinate across the edge is the label coordinate
                // minus 24 (456 to 432, 824 to 800, 406 to 382, 874 to 850). Along the edge, the
                // bar starts at the part's corner and the label sits at its midpoint. Horizontal
                // labels use Canvas 37 and vertical ones Canvas 38, and neither finishedMeasure
                // nor uid is read.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 2, NullIndex = 0, Radians = Radians(0), X = (1280 - measures[0].width) / 2d + measures[0].width / 2d, Y = (1280 - measures[0].height) / 2d - 34, XBar = (1280 - measures[0].width) / 2d, YBar = (1280 - measures[0].height) / 2d - 58, Canvas = 37 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = (1280 - measures[0].width) / 2d + measures[0].width / 2d, Y = (1280 - measures[0].height) / 2d + measures[0].height + 34, XBar = (1280 - measures[0].width) / 2d, YBar = (1280 - measures[0].height) / 2d + measures[0].height + 10, Canvas = 37 },
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width) / 2d - 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, XBar = (1280 - measures[0].width) / 2d - 58, YBar = (1280 - measures[0].height) / 2d, Canvas = 38 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[0].width) / 2d + measures[0].width + 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, XBar = (1280 - measures[0].width) / 2d + measures[0].width + 10, YBar = (1280 - measures[0].height) / 2d, Canvas = 38 },
                };

            // Two parts of width measures[0].width side by side, with the pair's left edge at
            // (1280 - 2w) / 2. That is 240 for w = 400, so the outer left label is at X 206 and
            // the outer right one at 240 + 800 + 34 = 1074. Both outer side entries carry
            // NullIndex 1.
            case Data.Support.Enums.SystemSubType.InternalBank:
                // The two side entries ignore finishedMeasure and uid. The bottom labels are
                // appended after them, Index 0 first and then Index 2.
                var list = new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 3, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[0].width * 2) / 2d - 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, XBar = (1280 - measures[0].width * 2) / 2d - 58, YBar = (1280 - measures[0].height) / 2d, Canvas = 38 },
                    new Data.Support.Systems.SystemMeasure { Index = 1, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[0].width * 2) / 2d + measures[0].width * 2 + 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, XBar = (1280 - measures[0].width * 2) / 2d + measures[0].width * 2 + 10, YBar = (1280 - measures[0].height) / 2d, Canvas = 38 },
                };

                // When finishedMeasure is true, Index 0 sits under the second part on Canvas 37,
                // with X at that part's midpoint and Y = top + measures[0].height + 34. Otherwise
                // it moves above on Canvas 45, with Y = top - 34 and YBar = top - 60. Its X is
                // then 270 right of, and XBar 260 left of, the left edge of one centred
                // measures[1] part. For a width of 400 that left edge is 440, giving X 710 and
                // XBar 180.
                list.Add(new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[1].width * 2) / 2d + measures[0].width + measures[1].width / 2d : (1280 - measures[1].width) / 2d + 270, Y = finishedMeasure ? (1280 - measures[1].height) / 2d + measures[0].height + 34 : (1280 - measures[1].height) / 2d - 34, Canvas = finishedMeasure ? 37 : 45, XBar = finishedMeasure ? (1280 - measures[1].width * 2) / 2d + measures[0].width : (1280 - measures[1].width) / 2d - 260, YBar = finishedMeasure ? (1280 - measures[1].height) / 2d + measures[0].height + 10 : (1280 - measures[1].height) / 2d - 60 });
                // When finished, Index 2 goes under the first part. Unfinished, uid 34 or 70 gives
                // X = 1280 - w1 / 2 - 120 (960 for w1 = 400) and XBar = 1280 - w1 - 120 (760).
                // Other uids give X = left + 250 (490) with XBar at the left edge (240). YBar is
                // the same in both states: 10 below the bottom of measures[1].
                list.Add(new Data.Support.Systems.SystemMeasure { Index = 2, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[1].width * 2) / 2d + measures[1].width / 2d : uid == 34 || uid == 70 ? 1280 - (measures[1].width * 2) + measures[1].width + measures[1].width / 2 - 120 : (1280 - measures[1].width * 2) / 2d + 250,
                    Y = finishedMeasure ? (1280 - measures[1].height) / 2d + measures[0].height + 34 : (1280 - measures[1].height) / 2d + measures[1].height + 34, Canvas = 37, XBar = finishedMeasure ? (1280 - measures[1].width * 2) / 2d : uid == 34 || uid == 70 ? 1280 - (measures[1].width * 2) + measures[1].width - 120 : (1280 - measures[1].width * 2) / 2d,
                    YBar = (1280 - measures[1].height) / 2d + measures[1].height + 10
                }); return list;

            // Three parts of width measures[0].width in a row, with left edge (1280 - 3w) / 2,
            // which is 40 for w = 400. uid 56 changes three Index values: the left side becomes 4
            // instead of 3, the first part's label 3 instead of 2, and the third part's label 2
            // instead of 4.
            case Data.Support.Enums.SystemSubType.InternalUsers:
                var list2 = new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = uid == 56 ? 4 : 3, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[0].width * 3) / 2d - 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, XBar = (1280 - measures[0].width * 3) / 2d - 58, YBar = (1280 - measures[0].height) / 2d, Canvas = 40 },
                };
                // When finished, this label goes under the first part at X 240 (left 40 plus half
                // of 400). Unfinished, it moves above with Y = top - 34; uid 56 keeps X at the
                // first part's midpoint, and other uids use left + 2w - 150 = 690. Unfinished XBar
                // is the left edge for uid 56 and left + w = 440 for uid 27. Any other uid gets
                // (1280 - 3w) * 2 + 35, which is 195 for w = 400.
                list2.Add(new Data.Support.Systems.SystemMeasure { Index = uid == 56 ? 3 : 2, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[0].width * 3) / 2d + measures[0].width / 2d : uid == 56 ? (1280 - measures[0].width * 3) / 2d + measures[0].width / 2d : (1280 - measures[0].width * 3) / 2d + measures[0].width * 2 - 150, Y = finishedMeasure ? (1280 - measures[0].height) / 2d + measures[0].height + 34 : (1280 - measures[0].height) / 2d - 34, Canvas = 39, XBar = finishedMeasure ? (1280 - measures[0].width * 3) / 2d : uid == 56 ? (1280 - measures[0].width * 3) / 2d : uid == 27 ? (1280 - measures[0].width * 3) / 2d + measures[0].width : (1280 - (measures[0].width * 3)) * 2 + 35,
                    YBar = finishedMeasure ? (1280 - measures[0].height) / 2d + measures[0].height + 10 : (1280 - measures[0].height) / 2d - 58 });

                // Index 0 goes under the middle part, with X at its midpoint from measures[1] (640
                // for width 400). Only Canvas (39 or 48) and XBar change with finishedMeasure.
                // XBar is the middle part's left edge when finished and the row's left edge
                // otherwise.
                list2.Add(new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = (1280 - measures[1].width * 3) / 2d + measures[1].width + measures[1].width / 2d, Y = (1280 - measures[1].height) / 2d + measures[1].height + 34, Canvas = finishedMeasure ? 39 : 48, XBar = finishedMeasure ? (1280 - measures[0].width * 3) / 2d + measures[1].width : (1280 - measures[0].width * 3) / 2d, YBar = (1280 - measures[0].height) / 2d + measures[0].height + 10 });
                // Index 1 sits inside the middle part at its left boundary plus the leftRight
                // offsets. The Y values are taken from measures[1] only.
                list2.Add(new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[1].width * 3) / 2d + measures[1].width + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[1].height) / 2d + measures[1].height / 2d, Canvas = 40, XBar = (1280 - measures[1].width * 3) / 2d + measures[1].width + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1280 - measures[1].height) / 2d });
                // Index 2 for uid 56, otherwise 4, with NullIndex 2. When finished it sits under
                // the third part at left + 2w + w / 2 = 1040. Unfinished, uid 56 puts X at the
                // middle part's midpoint (640), other uids put it at left + 2w + 150 = 990, and Y
                // moves above the row using measures[0].height. Unfinished XBar equals left + w,
                // since measures[1].width / 2d * 2 is the width itself.
                list2.Add(new Data.Support.Systems.SystemMeasure { Index = uid == 56 ? 2 : 4, NullIndex = 2, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[2].width * 3) / 2d + measures[2].width * 2 + measures[2].width / 2d : uid == 56 ? (1280 - measures[1].width * 3) / 2d + measures[1].width + measures[1].width / 2d : (1280 - measures[2].width * 3) / 2d + measures[2].width * 2 + 150, Y = finishedMeasure ? (1280 - measures[2].height) / 2d + measures[2].height + 34 : (1280 - measures[0].height) / 2d - 34,
                    Canvas = 39, XBar = finishedMeasure ? (1280 - measures[2].width * 3) / 2d + measures[1].width * 2 : (1280 - measures[2].width * 3) / 2d + measures[1].width / 2d * 2, YBar = finishedMeasure ? (1280 - measures[2].height) / 2d + measures[2].height + 10 : (1280 - measures[0].height) / 2d - 58 });

                // Index 5 with NullIndex 1, on the right outer side. X = left + 3w + 34, which is
                // 1274 for w = 400, and the bar is 10 outside the edge.
                list2.Add(new Data.Support.Systems.SystemMeasure { Index = 5, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[2].width * 3) / 2d + measures[2].width * 3 + 34, Y = (1280 - measures[2].height) / 2d + measures[2].height / 2d, Canvas = 40, XBar = (1280 - measures[2].width * 3) / 2d + measures[2].width * 3 + 10, YBar = (1280 - measures[2].height) / 2d });
                return list2;

            // Three parts in a row, staggered vertically. The first and third parts' side labels
            // are lifted by 54.5 and the middle part's lowered by 54.5. Up to three entries take
            // Radians(20) or Radians(-20), and finishedMeasure renumbers several Index values, so
            // the position of an entry does not give a fixed Index.
            case Data.Support.Enums.SystemSubType.ExternalBank:
                // For the Index 2 or 1 entry, finished means it goes under the first part on
                // Canvas 41 with Radians(20). Unfinished, X moves 450 right of the row's left edge
                // and Y to 760 + 34 above the part's bottom, on Canvas 39 with Radians(0). With w
                // = 400 and h = 600, left is 40 and top is 340, giving unfinished X 490 and Y 146.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 3, Radians = Radians(90), X = (1280 - measures[0].width * 3) / 2d - 34, Y = (1280 - measures[0].height) / 2d - 54.5 + measures[0].height / 2d, XBar = (1280 - measures[0].width * 3) / 2d - 58, YBar = (1280 - measures[0].height) / 2d - 54.5, Canvas = 40 },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 2 : 1, Radians = finishedMeasure ? Radians(20) : Radians(0), X = finishedMeasure ? (1280 - measures[0].width * 3) / 2d + measures[0].width / 2d - 5 : (1280 - measures[0].width * 3) / 2d + 450, Y = finishedMeasure ? (1280 - measures[0].height) / 2d + measures[0].height + 34 : (1280 - measures[0].height) / 2d + measures[0].height - 760 - 34,
                        Canvas = finishedMeasure ? 41 : 39, XBar = finishedMeasure ? (1280 - measures[0].width * 3) / 2d : (1280 - measures[0].width * 3) / 2d + 300, YBar = finishedMeasure ? (1280 - measures[0].height) / 2d + measures[0].height - 49 + 10 : (1280 - measures[0].height) / 2d + measures[0].height - 760 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = finishedMeasure ? Radians(0) : Radians(20), X = finishedMeasure ? (1280 - measures[1].width * 3) / 2d + measures[1].width + measures[1].width / 2d : (1280 - measures[1].width * 3) / 2d + 150, Y = finishedMeasure ? (1280 - measures[1].height) / 2d + 54.5 + measures[2].height + 34 : (1280 - measures[0].height) / 2d + measures[0].height - 850, Canvas = finishedMeasure ? 39 : 41, XBar = finishedMeasure ? (1280 - measures[1].width * 3) / 2d + measures[1].width : (1280 - measures[1].width * 3) / 2d, YBar = finishedMeasure ? (1280 - measures[1].height) / 2d + 54.5 + measures[2].height + 10 : (1280 - measures[0].height) / 2d + measures[0].height - 925 },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 1 : 3, Radians = Radians(90), X = (1280 - measures[1].width * 3) / 2d + measures[1].width + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[1].height) / 2d + 54.5 + measures[1].height / 2d,
                        Canvas = 40, XBar = (1280 - measures[1].width * 3) / 2d + measures[1].width + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1280 - measures[1].height) / 2d + 54.5 },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 4 : 2, Radians = Radians(-20), X = (1280 - measures[2].width * 3) / 2d + measures[2].width * 2 + measures[2].width / 2d + 5, Y = finishedMeasure ? (1280 - measures[2].height) / 2d - 54.5 + measures[2].height + 34 + 54.5 : (1280 - measures[2].height) / 2d - 34,
                        Canvas = 42, XBar = (1280 - measures[2].width * 3) / 2d + measures[2].width * 2, YBar = finishedMeasure ? (1280 - measures[2].height) / 2d + measures[2].height - 49 + 10 : (1280 - measures[2].height) / 2d - 307.5 - 58 + 260 },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 5 : 4, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[2].width * 3) / 2d + measures[2].width * 3 + 34, Y = (1280 - measures[2].height) / 2d + measures[2].height / 2d - 54.5, Canvas = 40, XBar = (1280 - measures[2].width * 3) / 2d + measures[2].width * 3 + 10, YBar = (1280 - measures[2].height) / 2d - 54.5 },
                };

            // Three parts in a row. The first and middle parts' entries are lowered by 54.5, and
            // the right side is raised by 54.5. For the first part's unfinished bottom label, uid
            // 18 keeps the same X as the finished state. Other uids move it to 1240 - 3w + w,
            // which is 440 for w = 400, with XBar 1240 - 3w + w / 2 = 240.
            case Data.Support.Enums.SystemSubType.ExternalUsers:
                // Index 0 is the entry whose Canvas changes here (39 when finished, 47 otherwise).
                // Unfinished, its Y becomes the middle part's unshifted top + 60 - 34, and XBar
                // becomes 1120 - 3w - 40 instead of the middle part's left edge.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width * 3) / 2d - 34, Y = (1280 - measures[0].height) / 2d + 54.5 + measures[0].height / 2d, XBar = (1280 - measures[0].width * 3) / 2d - 58, YBar = (1280 - measures[0].height) / 2d + 54.5, Canvas = 40 },
                    new Data.Support.Systems.SystemMeasure { Index = 2, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[0].width * 3) / 2d + measures[0].width / 2d : uid == 18 ? (1280 - measures[0].width * 3) / 2d + measures[0].width / 2d : 1240 - (measures[0].width * 3) + measures[0].width, Y = (1280 - measures[0].height) / 2d + 54.5 + measures[0].height + 34, Canvas = 39, XBar = finishedMeasure ? (1280 - measures[0].width * 3) / 2d : uid == 18 ? (1280 - measures[0].width * 3) / 2d : 1240 - (measures[0].width * 3) + measures[0].width / 2, YBar = (1280 - measures[0].height) / 2d + 54.5 + measures[0].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[1].width * 3) / 2d + measures[1].width + measures[1].width / 2d : (1280 - measures[1].width * 3) / 2d + measures[1].width, Y = finishedMeasure ? (1280 - measures[1].height) / 2d + 54.5 + measures[1].height + 34 : (1280 - measures[1].height) / 2d + 60 - 34, Canvas = finishedMeasure ? 39 : 47, XBar = finishedMeasure ? (1280 - measures[1].width * 3) / 2d + measures[1].width : 1120 - (measures[1].width * 3) - 40, YBar = finishedMeasure ? (1280 - measures[1].height) / 2d + 54.5 + measures[1].height + 10 : (1280 - measures[1].height) / 2d + 60 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 4, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[1].width * 3) / 2d + measures[1].width + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[1].height) / 2d + 54.5 + measures[1].height / 2d, Canvas = 40, XBar = (1280 - measures[1].width * 3) / 2d + measures[1].width + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1280 - measures[1].height) / 2d + 54.5 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, Radians = Radians(-20), X = (1280 - measures[2].width * 3) / 2d + measures[2].width * 2 + measures[2].width / 2d + 5, Y = finishedMeasure ? (1280 - measures[2].height) / 2d + measures[2].height + 34 : (1280 - measures[2].height) / 2d - 300 + measures[2].width - 34, Canvas = 42, XBar = (1280 - measures[2].width * 3) / 2d + measures[2].width * 2, YBar = finishedMeasure ? (1280 - measures[2].height) / 2d + measures[2].height - 48.5 + 10 : (1280 - measures[2].height) / 2d - 50 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 5, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[2].width * 3) / 2d + measures[2].width * 3 + 34, Y = (1280 - measures[2].height) / 2d + measures[2].height / 2d - 54.5,
                        Canvas = 40, XBar = (1280 - measures[2].width * 3) / 2d + measures[2].width * 3 + 10, YBar = (1280 - measures[2].height) / 2d - 54.5 },
                };

            // Three parts in a row with the middle one lowered by 100, plus a fourth part
            // (measures[3]) placed 307.5 above centre over the middle column. Unfinished, the
            // Index 0 and Index 5 labels of the outer parts move to the same Y as Index 6 above
            // the fourth part, (1280 - h3) / 2 - 307.5 - 34, with bars 58 above.
            case Data.Support.Enums.SystemSubType.ExternalMessages:
                // The inner vertical entries, Index 3 on the middle part and Index 7 on the
                // fourth, use the leftRight offsets on Canvas 43 and 44. Index 2's X is the middle
                // part's midpoint in both states, so finishedMeasure changes only its Canvas (39
                // or 48) and its XBar.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width * 3) / 2d - 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, XBar = (1280 - measures[0].width * 3) / 2d - 58, YBar = (1280 - measures[0].height) / 2d, Canvas = 40 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = (1280 - measures[0].width * 3) / 2d + measures[0].width / 2d, Y = finishedMeasure ? (1280 - measures[0].height) / 2d + measures[0].height + 34 : (1280 - measures[3].height) / 2d - 307.5 - 34, Canvas = 39, XBar = (1280 - measures[0].width * 3) / 2d, YBar = finishedMeasure ? (1280 - measures[0].height) / 2d + measures[0].height + 10 : (1280 - measures[3].height) / 2d - 307.5 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 2, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[1].width * 3) / 2d + measures[1].width + measures[1].width / 2d : (1280 - measures[1].width * 3) / 2d + measures[1].width + measures[1].width / 2d, Y = (1280 - measures[1].height) / 2d + measures[1].height + 100 + 34, Canvas = finishedMeasure ? 39 : 48, XBar = finishedMeasure ? (1280 - measures[3].width * 3) / 2d + measures[3].width : 1280 - (measures[1].width * 3) - 200, YBar = (1280 - measures[1].height) / 2d + measures[1].height + 100 + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, Radians = Radians(90), X = (1280 - measures[1].width * 3) / 2d + measures[1].width + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[1].height) / 2d + measures[1].height / 2d + 100, Canvas = 43, XBar = (1280 - measures[1].width * 3) / 2d + measures[1].width + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1280 - measures[1].height) / 2d + 100 },
                    new Data.Support.Systems.SystemMeasure { Index = 5, Radians = Radians(0), X = (1280 - measures[2].width * 3) / 2d + measures[2].width * 2 + measures[2].width / 2d, Y = finishedMeasure ? (1280 - measures[2].height) / 2d + measures[2].height + 34 : (1280 - measures[3].height) / 2d - 307.5 - 34, Canvas = 39, XBar = (1280 - measures[2].width * 3) / 2d + measures[2].width * 2, YBar = finishedMeasure ? (1280 - measures[2].height) / 2d + measures[2].height + 10 : (1280 - measures[3].height) / 2d - 307.5 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 4, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[2].width * 3) / 2d + measures[2].width * 3 + 34, Y = (1280 - measures[2].height) / 2d + measures[2].height / 2d, Canvas = 40, XBar = (1280 - measures[2].width * 3) / 2d + measures[2].width * 3 + 10, YBar = (1280 - measures[2].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 6, NullIndex = 2, Radians = Radians(0), X = (1280 - measures[3].width * 3) / 2d + measures[3].width + measures[3].width / 2d, Y = (1280 - measures[3].height) / 2d - 307.5 - 34, Canvas = 39, XBar = (1280 - measures[3].width * 3) / 2d + measures[3].width, YBar = (1280 - measures[3].height) / 2d - 307.5 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 7, Radians = Radians(90), X = (1280 - measures[3].width * 3) / 2d + measures[3].width + (leftRight ? 37 : reverseLeftRight ? measures[3].width - 37 : measures[3].width / 2d), Y = (1280 - measures[3].height) / 2d - 307.5 + measures[3].height / 2d, Canvas = 44, XBar = (1280 - measures[3].width * 3) / 2d + measures[3].width + (leftRight ? 13 : reverseLeftRight ? measures[3].width - 61 : measures[3].width / 2d - 24), YBar = (1280 - measures[3].height) / 2d - 307.5 },
                };

            // Two parts, each centred on its own width; measures[0] is lowered by 100 and
            // measures[1] is raised by 200 or 400 depending on the entry. Index 2 changes
            // orientation. When finished it is a horizontal label above measures[1] on Canvas 37.
            // Unfinished it is vertical on Canvas 38, and its X and Y reduce to 930 and 660
            // whatever measures[0].height is, because (1280 - h) / 2 + h / 2 = 640.
            case Data.Support.Enums.SystemSubType.ExternalManagement:
                // Index 3 lies on the left of measures[1], on Canvas 44. With h1 = 200, top is
                // 540, so Y = 540 - 200 - 100 = 240 and YBar = 540 - 200 - 200 = 140.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = (1280 - measures[0].width) / 2d + measures[0].width / 2d, Y = (1280 - measures[0].height) / 2d + 100 + measures[0].height + 34, Canvas = 37, XBar = (1280 - measures[0].width) / 2d, YBar = (1280 - measures[0].height) / 2d + 100 + measures[0].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width) / 2d - 34, Y = (1280 - measures[0].height) / 2d + 100 + measures[0].height / 2d, Canvas = 40, XBar = (1280 - measures[0].width) / 2d - 58, YBar = (1280 - measures[0].height) / 2d + 100 },
                    new Data.Support.Systems.SystemMeasure { Index = 2, Radians = finishedMeasure ? Radians(0) : Radians(90), X = finishedMeasure ? (1280 - measures[1].width) / 2d + measures[1].width / 2d : (1280 - measures[0].height) / 2d + 290 + measures[0].height / 2d, Y = finishedMeasure ? (1280 - measures[1].height) / 2d - 400 - 34 : (1280 - measures[0].height) / 2d + 20 + measures[0].height / 2d,
                        Canvas = finishedMeasure ? 37 : 38, XBar = finishedMeasure ? (1280 - measures[1].width) / 2d : 1280 - measures[1].width + 140, YBar = finishedMeasure ? (1280 - measures[1].height) / 2d - 400 - 58 : (1280 - measures[1].height) / 2d - 340 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, Radians = Radians(90), X = (1280 - measures[1].width) / 2d - 34, Y = (1280 - measures[1].height) / 2d - 200 - measures[1].height / 2d, Canvas = 44, XBar = (1280 - measures[1].width) / 2d - 58, YBar = (1280 - measures[1].height) / 2d - measures[1].height - 200 },
                };

            // Four parts in a row with left edge (1280 - 4w) / 2. X and Y use the 1280 span, while
            // most XBar and YBar values use 1380. That places each bar 50 further right and down
            // than the same formula over 1280, since (1380 - w) / 2 - (1280 - w) / 2 = 50. A few
            // unfinished XBar values use 1380 - 4w without halving.
            case Data.Support.Enums.SystemSubType.ExternalInvoices:
                // finishedMeasure swaps Index 0 and 2 between the first two bottom labels and
                // renumbers others (3 or 6, 5 or 3, 6 or 5). Canvas 46 and 51 occur only in this
                // case. The inner vertical entry on the third part also applies the leftRight
                // choice to YBar, giving -19.8 as the flags are set.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width * 4) / 2d - 34, Y = (1280 - measures[0].height) / 2d + 109 + measures[0].height / 2d, Canvas = 40, XBar = (1380 - measures[0].width * 4) / 2d - 58, YBar = (1380 - measures[0].height) / 2d + 109 },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 0 : 2, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[0].width * 4) / 2d + measures[0].width / 2d : (1280 - measures[0].width * 4) / 2d + measures[0].width * 3 / 2d, Y = (1280 - measures[0].height) / 2d + 109 + measures[0].height + 34,
                        Canvas = finishedMeasure ? 39 : 47, XBar = finishedMeasure ? (1380 - measures[0].width * 4) / 2d : 1380 - (measures[0].width * 4) - 90, YBar = finishedMeasure ? (1380 - measures[0].height) / 2d + 109 + measures[0].height + 10 : (1380 - measures[0].height) / 2d + 54.5 },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 2 : 0, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[1].width * 4) / 2d + measures[1].width + measures[1].width / 2d : (1280 - measures[1].width * 4) / 2d + measures[1].width, Y = finishedMeasure ? (1280 - measures[1].height) / 2d + 109 + measures[1].height + 34 : (1280 - measures[1].height) / 2d + 110 - 34,
                        Canvas = 39, XBar = (1380 - measures[1].width * 4) / 2d + measures[1].width, YBar = (1380 - measures[1].height) / 2d + 109 + measures[1].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 3 : 6, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[1].width * 4) / 2d + measures[1].width + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[1].height) / 2d + 109 + measures[1].height / 2d,
                        Canvas = 40, XBar = (1380 - measures[1].width * 4) / 2d + measures[1].width + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1380 - measures[1].height) / 2d + 109 },
                    new Data.Support.Systems.SystemMeasure { Index = 4, Radians = Radians(-20), X = finishedMeasure ? (1280 - measures[2].width * 4) / 2d + measures[2].width * 2 + measures[2].width / 2d : (1280 - measures[2].width * 4) / 2d + measures[2].width * 2 + measures[2].width + 40, Y = finishedMeasure ? (1280 - measures[2].height) / 2d + measures[2].height + 34 + 54.5 : (1280 - measures[2].height) / 2d + measures[2].height + 34,
                        Canvas = finishedMeasure ? 42 : 51, XBar = finishedMeasure ? (1380 - measures[2].width * 4) / 2d + measures[2].width * 2 : (1380 - measures[2].width * 4) / 2d + measures[2].width * 2 + measures[2].width / 2d - 140, YBar = finishedMeasure ? (1380 - measures[2].height) / 2d + 15 + measures[2].height : (1380 - measures[2].height) / 2d + measures[2].height - 100 },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 5 : 3, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[2].width * 4) / 2d + measures[2].width * 2 + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[2].height) / 2d + 109 + measures[1].height / 2d - 10,
                        Canvas = 46, XBar = (1380 - measures[2].width * 4) / 2d + measures[2].width * 2 + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1380 - measures[2].height) / 2d + 109 + (leftRight ? -19.8 : reverseLeftRight ? 10 : 20) },
                    new Data.Support.Systems.SystemMeasure { Index = finishedMeasure ? 6 : 5, Radians = Radians(-20), X = finishedMeasure ? (1280 - measures[3].width * 4) / 2d + measures[3].width * 3 + measures[3].width / 2d + 5 : (1280 - measures[3].width * 4) / 2d + measures[3].width * 3 + measures[3].width / 2d - 290, Y = finishedMeasure ? (1280 - measures[3].height) / 2d - 54.5 + measures[3].height + 34 : (1280 - measures[3].height) / 2d - 940 + measures[3].height + 34 + 100,
                        Canvas = 42, XBar = finishedMeasure ? (1380 - measures[3].width * 4) / 2d + measures[3].width * 3 : (1380 - measures[3].width * 4) / 2d + measures[3].width * 3 - 289, YBar = finishedMeasure ? (1380 - measures[3].height) / 2d - 109 + measures[3].height + 20 : (1380 - measures[3].height) / 2d - 80 + 20 },
                    new Data.Support.Systems.SystemMeasure { Index = 7, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[3].width * 4) / 2d + measures[3].width * 4 + 34, Y = (1280 - measures[3].height) / 2d - 109 + measures[3].height / 2d, Canvas = 40, XBar = (1380 - measures[3].width * 4) / 2d + measures[3].width * 4 + 10, YBar = (1380 - measures[3].height) / 2d - 109 },
                };

            // Four parts in a row. There are vertical entries at the outer left edge, at the two
            // inner boundaries and at the outer right edge, each paired with a horizontal label
            // under or above a part (Index 1/0, 3/2, 5/4, 7/6). The inner vertical entries use
            // fixed offsets of +20 for X and -24 for XBar rather than the leftRight offsets.
            case Data.Support.Enums.SystemSubType.ExternalStock:
                // Unfinished, Index 0 and Index 2 both move to X = left + 2w, on Canvas 49 and 47.
                // With w = 300, left is (1280 - 1200) / 2 = 40, so both land at 640. Unfinished,
                // Index 2 and Index 6 rise to (1280 - measures[1].height) / 2 - 28, with YBar at
                // the top of measures[2].
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width * 4) / 2d - 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, Canvas = 40, XBar = (1380 - measures[0].width * 4) / 2d - 58, YBar = (1380 - measures[0].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[0].width * 4) / 2d + measures[0].width / 2d : (1280 - measures[1].width * 4) / 2d + measures[1].width + measures[1].width, Y = (1280 - measures[0].height) / 2d + measures[0].height + 34,
                        Canvas = finishedMeasure ? 39 : 49, XBar = finishedMeasure ? (1380 - measures[0].width * 4) / 2d : 1380 - (measures[1].width * 4) + measures[1].width / 2 - 240, YBar = (1380 - measures[0].height) / 2d + measures[0].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[1].width * 4) / 2d + measures[1].width + 20, Y = (1280 - measures[1].height) / 2d + measures[1].height / 2d, Canvas = 40, XBar = (1380 - measures[1].width * 4) / 2d + measures[1].width - 24, YBar = (1380 - measures[1].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 2, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[1].width * 4) / 2d + measures[1].width + measures[1].width / 2d : (1280 - measures[1].width * 4) / 2d + measures[1].width + measures[1].width, Y = finishedMeasure ? (1280 - measures[1].height) / 2d + measures[1].height + 34 : (1280 - measures[1].height) / 2d - 28,
                        Canvas = finishedMeasure ? 39 : 47, XBar = finishedMeasure ? (1380 - measures[1].width * 4) / 2d + measures[1].width : 1380 - (measures[1].width * 4) + measures[1].width - 90, YBar = finishedMeasure ? (1380 - measures[1].height) / 2d + measures[1].height + 10 : (1280 - measures[2].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 5, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[2].width * 4) / 2d + measures[2].width * 2 + 20, Y = (1280 - measures[2].height) / 2d + measures[2].height / 2d, Canvas = 40, XBar = (1380 - measures[2].width * 4) / 2d + measures[2].width * 2 - 24, YBar = (1380 - measures[2].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 4, Radians = Radians(0), X = (1280 - measures[2].width * 4) / 2d + measures[2].width * 2 + measures[2].width / 2d, Y = (1280 - measures[2].height) / 2d + measures[2].height + 34, Canvas = 39, XBar = (1380 - measures[2].width * 4) / 2d + measures[2].width * 2, YBar = (1380 - measures[2].height) / 2d + measures[2].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 7, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[3].width * 4) / 2d + measures[3].width * 4 + 34, Y = (1280 - measures[3].height) / 2d + measures[3].height / 2d, Canvas = 40, XBar = (1380 - measures[3].width * 4) / 2d + measures[3].width * 4 + 10, YBar = (1380 - measures[3].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 6, Radians = Radians(0), X = (1280 - measures[3].width * 4) / 2d + measures[3].width * 3 + measures[3].width / 2d, Y = finishedMeasure ? (1280 - measures[3].height) / 2d + measures[3].height + 34 : (1280 - measures[1].height) / 2d - 28,
                        Canvas = 39, XBar = (1380 - measures[3].width * 4) / 2d + measures[3].width * 3, YBar = finishedMeasure ? (1380 - measures[3].height) / 2d + measures[3].height + 10 : (1280 - measures[2].height) / 2d },
                };

            // Four parts in a row as in ExternalStock, but the entries of the second and third
            // parts are lowered by 99.8. The inner vertical entries use Canvas 43 and the
            // leftRight offsets. The last entry reads measures[4].height, so this case needs at
            // least five canvases from CanvasCtx.
            case Data.Support.Enums.SystemSubType.InternalSuppliers:
                // Unfinished, the bottom labels of the second and third parts both move to X =
                // left + 2w on Canvas 47, with XBar taken from measures[3]. The Index 6 label
                // above the fourth part changes Canvas (47 or 49) and XBar, and the Index 7 entry
                // changes Canvas (44 or 42).
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 3, Radians = Radians(90), X = (1280 - measures[0].width * 4) / 2d - 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, Canvas = 40, XBar = (1380 - measures[0].width * 4) / 2d - 58, YBar = (1380 - measures[0].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 2, Radians = Radians(0), X = (1280 - measures[0].width * 4) / 2d + measures[0].width / 2d, Y = (1280 - measures[0].height) / 2d + measures[0].height + 34, Canvas = 39, XBar = (1380 - measures[0].width * 4) / 2d, YBar = (1380 - measures[0].height) / 2d + measures[0].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[1].width * 4) / 2d + measures[1].width + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[1].height) / 2d + 99.8 + measures[1].height / 2d,
                        Canvas = 43, XBar = (1380 - measures[1].width * 4) / 2d + measures[1].width + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1380 - measures[1].height) / 2d + 99.8 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[1].width * 4) / 2d + measures[1].width + measures[1].width / 2d : (1280 - measures[1].width * 4) / 2d + measures[1].width + measures[1].width, Y = (1280 - measures[1].height) / 2d + 99.8 + measures[1].height + 34,
                        Canvas = finishedMeasure ? 39 : 47, XBar = finishedMeasure ? (1380 - measures[1].width * 4) / 2d + measures[1].width : (1380 - measures[3].width * 4) / 2d + measures[3].width, YBar = (1380 - measures[1].height) / 2d + 99.8 + measures[1].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[1].width * 4) / 2d + measures[2].width * 2 + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[1].height) / 2d + 99.8 + measures[1].height / 2d,
                        Canvas = 43, XBar = (1380 - measures[1].width * 4) / 2d + measures[2].width * 2 + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1380 - measures[1].height) / 2d + 99.8 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[2].width * 4) / 2d + measures[2].width * 2 + measures[2].width / 2d : (1280 - measures[2].width * 4) / 2d + measures[2].width * 2, Y = (1280 - measures[2].height) / 2d + 99.8 + measures[2].height + 34,
                        Canvas = finishedMeasure ? 39 : 47, XBar = finishedMeasure ? (1380 - measures[2].width * 4) / 2d + measures[2].width * 2 : (1380 - measures[3].width * 4) / 2d + measures[3].width, YBar = (1380 - measures[2].height) / 2d + 99.8 + measures[2].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 5, Radians = Radians(90), X = (1280 - measures[3].width * 4) / 2d + measures[3].width * 4 + 34, Y = (1280 - measures[3].height) / 2d + measures[3].height / 2d, Canvas = 40, XBar = (1380 - measures[3].width * 4) / 2d + measures[3].width * 4 + 10, YBar = (1380 - measures[3].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 4, Radians = Radians(0), X = (1280 - measures[3].width * 4) / 2d + measures[3].width * 3 + measures[3].width / 2d, Y = (1280 - measures[3].height) / 2d + measures[3].height + 34, Canvas = 39, XBar = (1380 - measures[3].width * 4) / 2d + measures[3].width * 3, YBar = (1380 - measures[3].height) / 2d + measures[3].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 6, Radians = Radians(0), X = (1280 - measures[3].width * 4) / 2d + measures[3].width * 2, Y = (1280 - measures[3].height) / 2d - 34, Canvas = finishedMeasure ? 47 : 49, XBar = finishedMeasure ? (1380 - measures[3].width * 4) / 2d + measures[3].width : (1380 - measures[1].width * 4) / 2d, YBar = (1380 - measures[3].height) / 2d - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 7, Radians = Radians(90), X = (1280 - measures[3].width * 4) / 2d + measures[3].width + (leftRight ? 37 : reverseLeftRight ? measures[1].width - 37 : measures[1].width / 2d), Y = (1280 - measures[3].height) / 2d + measures[4].height / 2d,
                        Canvas = finishedMeasure ? 44 : 42, XBar = (1380 - measures[3].width * 4) / 2d + measures[3].width + (leftRight ? 13 : reverseLeftRight ? measures[1].width - 61 : measures[1].width / 2d - 24), YBar = (1380 - measures[3].height) / 2d },
                };

            // Two parts side by side, shifted 100 px down, plus a third part 408 px above centre.
            // The outer side measures placed beside the parts are rotated 90 degrees, and the
            // other entries have Radians 0.
            case Data.Support.Enums.SystemSubType.ExternalClient:
                // Index 0 is the entry that changes with finishedMeasure. With w0 = 400, the
                // finished state gives X = 240 + 200 = 440, XBar 240 and Canvas 37. The unfinished
                // state gives X = 1280 - 800 + 200 + 100 = 780, XBar 1280 - 800 - 120 = 360 and
                // Canvas 45.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width * 2) / 2d - 34, Y = (1280 - measures[0].height) / 2d + 100 + measures[0].height / 2d, XBar = (1280 - measures[0].width * 2) / 2d - 58, YBar = (1280 - measures[0].height) / 2d + 100, Canvas = 40 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[0].width * 2) / 2d + measures[0].width / 2d : 1280 - (measures[0].width * 2) + (measures[0].width) / 2 + 100,
                        Y = (1280 - measures[0].height) / 2d + 100 + measures[0].height + 34, Canvas = finishedMeasure ? 37 : 45, XBar = finishedMeasure ? (1280 - measures[0].width * 2) / 2d : 1280 - (measures[0].width * 2) - 120, YBar = (1280 - measures[0].height) / 2d + 100 + measures[0].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, Radians = Radians(90), X = (1280 - measures[1].width * 2) / 2d + measures[1].width * 2 + 34, Y = (1280 - measures[1].height) / 2d + measures[1].height / 2d, Canvas = 38, XBar = (1280 - measures[1].width * 2) / 2d + measures[1].width * 2 + 10, YBar = (1280 - measures[1].height) / 2d },
                    new Data.Support.Systems.SystemMeasure { Index = 2, Radians = Radians(0), X = (1280 - measures[1].width * 2) / 2d + measures[1].width + measures[1].width / 2d, Y = (1280 - measures[1].height) / 2d + measures[1].height + 34, Canvas = 37, XBar = (1280 - measures[1].width * 2) / 2d + measures[1].width, YBar = (1280 - measures[1].height) / 2d + measures[1].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 5, Radians = Radians(90), X = (1280 - measures[2].width * 2) / 2d - 34, Y = (1280 - measures[2].height) / 2d - 408 + measures[2].height / 2d, Canvas = 44, XBar = (1280 - measures[2].width * 2) / 2d - 58, YBar = (1280 - measures[2].height) / 2d - 408 },
                    new Data.Support.Systems.SystemMeasure { Index = 4, Radians = Radians(0), X = (1280 - measures[2].width * 2) / 2d + measures[2].width / 2d, Y = (1280 - measures[2].height) / 2d - 408 - 34, Canvas = 37, XBar = (1280 - measures[2].width * 2) / 2d, YBar = (1280 - measures[2].height) / 2d - 408 - 58 },
                };

            // Two parts side by side with no vertical shift. The second part's Y values use
            // measures[0].height, so both parts' bottom labels line up when the two heights are
            // equal.
            case Data.Support.Enums.SystemSubType.ExternalSupplier:
                // Only Index 2 depends on finishedMeasure. With w = 400 the pair's left edge is
                // 240. When finished, Index 2 sits under the second part's midpoint at 840 with
                // XBar 640, on Canvas 37. Unfinished, it moves to the shared boundary at 640 with
                // XBar 240, on Canvas 45.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width * 2) / 2d - 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, XBar = (1280 - measures[0].width * 2) / 2d - 58, YBar = (1280 - measures[0].height) / 2d, Canvas = 38 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = (1280 - measures[0].width * 2) / 2d + measures[0].width / 2d, Y = (1280 - measures[0].height) / 2d + measures[0].height + 34,
                        Canvas = 37, XBar = (1280 - measures[0].width * 2) / 2d, YBar = (1280 - measures[0].height) / 2d + measures[0].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 2, Radians = Radians(0), X = finishedMeasure ? (1280 - measures[1].width * 2) / 2d + measures[1].width + measures[1].width / 2d : (1280 - measures[1].width * 2) / 2d + measures[1].width,
                        Y = (1280 - measures[1].height) / 2d + measures[0].height + 34, Canvas = finishedMeasure ? 37 : 45, XBar = finishedMeasure ? (1280 - measures[1].width * 2) / 2d + measures[1].width : (1280 - measures[1].width * 2) / 2d, YBar = (1280 - measures[1].height) / 2d + measures[0].height + 10 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, Radians = Radians(90), X = (1280 - measures[1].width * 2) / 2d + measures[1].width * 2 + 34, Y = (1280 - measures[1].height) / 2d + measures[0].height / 2d,
                        Canvas = 38, XBar = (1280 - measures[1].width * 2) / 2d + measures[1].width * 2 + 10, YBar = (1280 - measures[1].height) / 2d },
                };

            // Two parts side by side lowered by 100, plus a third part placed 516 right of the
            // pair's left edge and 400 above centre. Unfinished, the bottom labels Index 0 and 2
            // move 307.5 + 34 above the first part's top, and their bars move to top + 185 - 58.
            // With h0 = 300, top is 490, which gives Y 148.5 and YBar 617.
            case Data.Support.Enums.SystemSubType.ExternalBookKeeper:
                // Index 3 on the right side changes Canvas (40 when finished, 38 otherwise) and
                // loses its +100 shift, with YBar 100 above the part's top when unfinished. The
                // third part's entries do not depend on finishedMeasure: Index 4 sits above it on
                // Canvas 45 and Index 5 on its left, both built from (1280 - 2 *
                // measures[2].width) / 2 + 516.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width * 2) / 2d - 34, Y = (1280 - measures[0].height) / 2d + 100 + measures[0].height / 2d, XBar = (1280 - measures[0].width * 2) / 2d - 58, YBar = (1280 - measures[0].height) / 2d + 100, Canvas = 40 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = (1280 - measures[0].width * 2) / 2d + measures[0].width / 2d,
                        Y = finishedMeasure ? (1280 - measures[0].height) / 2d + 100 + measures[0].height + 34 : (1280 - measures[0].height) / 2d - 307.5 - 34, Canvas = 37, XBar = (1280 - measures[0].width * 2) / 2d,
                        YBar = finishedMeasure ? (1280 - measures[0].height) / 2d + 100 + measures[0].height + 10 : (1280 - measures[0].height) / 2d + 185 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 2, Radians = Radians(0), X = (1280 - measures[1].width * 2) / 2d + measures[1].width + measures[1].width / 2d, Y = finishedMeasure ? (1280 - measures[0].height) / 2d + 100 + measures[0].height + 34 : (1280 - measures[0].height) / 2d - 307.5 - 34,
                        Canvas = 37, XBar = (1280 - measures[1].width * 2) / 2d + measures[1].width, YBar = finishedMeasure ? (1280 - measures[0].height) / 2d + 100 + measures[0].height + 10 : (1280 - measures[0].height) / 2d + 185 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, Radians = Radians(90), X = (1280 - measures[1].width * 2) / 2d + measures[1].width * 2 + 34, Y = finishedMeasure ? (1280 - measures[1].height) / 2d + 100 + measures[0].height / 2d : (1280 - measures[1].height) / 2d + measures[0].height / 2d,
                        Canvas = finishedMeasure ? 40 : 38, XBar = (1280 - measures[1].width * 2) / 2d + measures[1].width * 2 + 10, YBar = finishedMeasure ? (1280 - measures[1].height) / 2d + 100 : (1280 - measures[1].height) / 2d - 100 },
                    new Data.Support.Systems.SystemMeasure { Index = 4, Radians = Radians(0), X = (1280 - measures[2].width * 2) / 2d + 516 + measures[2].width / 2d, Y = (1280 - measures[2].height) / 2d - 400 - 34, Canvas = 45, XBar = (1280 - measures[2].width * 2) / 2d + 516, YBar = (1280 - measures[2].height) / 2d - 400 - 58 },
                    new Data.Support.Systems.SystemMeasure { Index = 5, Radians = Radians(90), X = (1280 - measures[2].width * 2) / 2d + 516 - 34, Y = (1280 - measures[2].height) / 2d - 400 + 100, Canvas = 44, XBar = (1280 - measures[2].width * 2) / 2d + 516 - 58, YBar = (1280 - measures[2].height) / 2d - 400 },
                };

            // One centred part, as in InternalCustomers, with label points 34 outside each edge.
            // Horizontal entries use Canvas 52 and vertical ones 53, and the bars are placed away
            // from their labels. With w = 400 the left edge is 440, so Index 2's XBar is 440 +
            // 1028 = 1468. Index 1's XBar reduces to the left edge itself (-58 + 58).
            case Data.Support.Enums.SystemSubType.InternalSupplier:
                // Neither finishedMeasure nor uid is read in this case, and only measures[0] is
                // used.
                return new List<Data.Support.Systems.SystemMeasure>
                {
                    new Data.Support.Systems.SystemMeasure { Index = 2, NullIndex = 0, Radians = Radians(0), X = (1280 - measures[0].width) / 2d + measures[0].width / 2d, Y = (1280 - measures[0].height) / 2d - 34,
                        Canvas = 52, XBar = (1280 - measures[0].width) / 2d + 1028, YBar = (1280 - measures[0].height) / 2d + 492 - 490 },
                    new Data.Support.Systems.SystemMeasure { Index = 0, Radians = Radians(0), X = (1280 - measures[0].width) / 2d + measures[0].width / 2d, Y = (1280 - measures[0].height) / 2d + measures[0].height + 34,
                        Canvas = 52, XBar = (1280 - measures[0].width) / 2d - 60, YBar = (1280 - measures[0].height) / 2d + measures[0].height - 515 },
                    new Data.Support.Systems.SystemMeasure { Index = 1, Radians = Radians(90), X = (1280 - measures[0].width) / 2d - 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, Canvas = 53, XBar = (1280 - measures[0].width) / 2d - 58 + 58, YBar = (1280 - measures[0].height) / 2d - 60 },
                    new Data.Support.Systems.SystemMeasure { Index = 3, NullIndex = 1, Radians = Radians(90), X = (1280 - measures[0].width) / 2d + measures[0].width + 34, Y = (1280 - measures[0].height) / 2d + measures[0].height / 2d, Canvas = 53, XBar = (1280 - measures[0].width) / 2d + measures[0].width + 10 - 1025, YBar = (1280 - measures[0].height) / 2d + 525 },
                };
        }
        // Reached only by sub types that have no case above. The caller gets an empty list rather
        // than null.
        return new List<Data.Support.Systems.SystemMeasure>();
    }
}
