/*
 * Draws a set of fixed shapes, each onto its own canvas context picked from _ctx by a
 * CanvasContext value, using hard-coded coordinates. Every method follows the same pattern: open a
 * batch on its context, set a style with SetStyle, build one or more paths, fill them, and close
 * the batch. Most shapes first fill a White area and then lay a DarkGray outline over it, so the
 * later fill covers the earlier one where they overlap. Each method touches only its own context
 * index, so the methods do not depend on each other's state or on the order in which they are
 * called.
 */
using Blazor.Extensions.Canvas.Canvas2D;
using Microsoft.AspNetCore.Components;
using WebApp.Support.Enums;
using WebApp.Support;

namespace WebApp.Shared.Systems
{
    public partial class SystemGenerator : ComponentBase
    {
        /// <summary>
        /// Fills a White rectangle, then a DarkGray U-shaped band whose curved inner and outer
        /// edges meet at the top, drawn under a translation of (-4, 4).
        /// </summary>
        private async Task DrawClipTop()
        {
            // With Blazor.Extensions.Canvas, calls made between BeginBatchAsync and EndBatchAsync
            // are queued and sent to the browser together, so all drawing calls below must stay
            // between this line and EndBatchAsync.
            await _ctx[(int)CanvasContext.ClipTop].BeginBatchAsync();

            // SetStyle is called before each fill so that fill uses the chosen colour; the White
            // area is drawn first so the DarkGray band drawn later sits on top of it.
            await SetStyle(CanvasContext.ClipTop, CanvasStyle.White);
            await _ctx[(int)CanvasContext.ClipTop].BeginPathAsync();
            // Four points with no ClosePath: FillAsync closes the subpath itself, giving the
            // rectangle x 6..46, y 0..10.4805.
            await _ctx[(int)CanvasContext.ClipTop].MoveToAsync(6.0000, 0.0000);
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(46.0000, 0.0000);
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(46.0000, 10.4805);
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(6.0000, 10.4805);
            await _ctx[(int)CanvasContext.ClipTop].FillAsync();

            await SetStyle(CanvasContext.ClipTop, CanvasStyle.DarkGray);
            // The save comes after the DarkGray style is set, so the RestoreAsync below removes
            // only the translation and leaves the fill colour DarkGray.
            await _ctx[(int)CanvasContext.ClipTop].SaveAsync();
            await _ctx[(int)CanvasContext.ClipTop].BeginPathAsync();
            // The matrix (1,0,0,1,-4,4) is a pure translation: every point added after it moves 4
            // left and 4 down. For example MoveTo(13.1384, -4) lands at canvas (9.1384, 0), and
            // the corner (56, -4) lands at (52, 0).
            await _ctx[(int)CanvasContext.ClipTop].TransformAsync(1.0000, 0.0000, 0.0000, 1.0000, -4.0000, 4.0000);
            // The path first follows the inner edge down to its lowest point (30, 47.7719) and
            // back up to (46.8616, -4), then runs right to x = 56 and follows the outer edge down
            // to (30, 56) and back up on the left.
            await _ctx[(int)CanvasContext.ClipTop].MoveToAsync(13.1384, -4.0000);
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(13.2660, -3.5687);
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(13.2607, -3.5687);
            // Each pair of Bezier segments meeting at x = 30 uses control points mirrored about x
            // = 30 (for example 24.748646 and 35.251354), so the band is left-right symmetric.
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(14.9475, 2.2613, 17.1565, 7.6641, 17.9407, 13.2657);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(18.746293, 18.93032, 18.725409, 24.681879, 17.8787, 30.3405);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(16.8249, 37.1056, 17.8687, 42.4437, 22.5056, 45.4687);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(24.748646, 46.901852, 27.339226, 47.697996, 30.0000, 47.7719);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(32.660774, 47.697996, 35.251354, 46.901852, 37.4944, 45.4687);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(42.1310, 42.4437, 43.1751, 37.1056, 42.1213, 30.3405);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(41.274591, 24.681879, 41.253707, 18.93032, 42.0593, 13.2657);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(42.8435, 7.6641, 45.0525, 2.2611, 46.7393, -3.5687);
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(46.7340, -3.5687);
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(46.8616, -4.0000);
            // This short run along y = -4 and the drop to y = 4.0046 form the flat top of the
            // right arm; the left arm repeats this at x = 4 near the end of the path.
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(56.0000, -4.0000);
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(56.0000, 4.0046);
            // The outer edge starts here and reaches its lowest point (30, 56), which after the
            // translation is canvas (26, 60), so the band spans canvas x 0..52 and y 0..60.
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(53.7560, 4.1396, 52.5400, 4.9435, 51.7286, 7.7361);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(49.4749, 15.4928, 47.9500, 22.9510, 50.1586, 31.1550);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(52.3035, 39.1243, 49.8834, 46.4398, 42.9779, 51.4900);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(39.246576, 54.344421, 34.697332, 55.925347, 30.0000, 56.0000);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(25.302668, 55.925347, 20.753424, 54.344421, 17.0221, 51.4900);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(10.1166, 46.4400, 7.6965, 39.1243, 9.8414, 31.1550);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(12.0500, 22.9510, 10.5251, 15.4928, 8.2714, 7.7361);
            await _ctx[(int)CanvasContext.ClipTop].BezierCurveToAsync(7.4600, 4.9435, 6.2440, 4.1400, 4.0000, 4.0046);
            // The path ends at (4, -4) without ClosePath; FillAsync closes it along y = -4 back to
            // the start at (13.1384, -4), which seals the top of the left arm.
            await _ctx[(int)CanvasContext.ClipTop].LineToAsync(4.0000, -4.0000);
            // Restoring before the fill still fills the translated shape: path points are
            // transformed when they are added, and the current path is not part of the saved
            // state, so RestoreAsync leaves it in place.
            await _ctx[(int)CanvasContext.ClipTop].RestoreAsync();
            await _ctx[(int)CanvasContext.ClipTop].FillAsync();

            // Flushes the queued calls; nothing appears on this context until this call completes.
            await _ctx[(int)CanvasContext.ClipTop].EndBatchAsync();
        }

        /// <summary>
        /// Draws the vertical mirror of DrawClipTop: a White rectangle at the bottom and the same
        /// DarkGray band with its opening at the bottom, under the same (-4, 4) translation.
        /// </summary>
        private async Task DrawClipBottom()
        {
            await _ctx[(int)CanvasContext.ClipBottom].BeginBatchAsync();

            // The White rectangle is drawn first so the DarkGray band covers it wherever they
            // overlap.
            await SetStyle(CanvasContext.ClipBottom, CanvasStyle.White);
            await _ctx[(int)CanvasContext.ClipBottom].BeginPathAsync();
            // RectAsync adds the closed rectangle x 6..46, y 51.5195..60; its height of 8.4805
            // differs from the 10.4805 of the rectangle in DrawClipTop.
            await _ctx[(int)CanvasContext.ClipBottom].RectAsync(6.0000, 51.5195, 40.0000, 8.4805);
            await _ctx[(int)CanvasContext.ClipBottom].FillAsync();

            await SetStyle(CanvasContext.ClipBottom, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.ClipBottom].SaveAsync();
            await _ctx[(int)CanvasContext.ClipBottom].BeginPathAsync();
            // The same translation as in DrawClipTop, so both shapes land in the same canvas
            // frame, x 0..52 and y 0..60.
            await _ctx[(int)CanvasContext.ClipBottom].TransformAsync(1.0000, 0.0000, 0.0000, 1.0000, -4.0000, 4.0000);
            // Every y value in this path is 52 minus the matching value in DrawClipTop's path, to
            // within 0.001. For example -4 becomes 56 and 47.7719 becomes 4.2281, which flips the
            // band upside down while keeping its x values.
            await _ctx[(int)CanvasContext.ClipBottom].MoveToAsync(13.1384, 56.0000);
            await _ctx[(int)CanvasContext.ClipBottom].LineToAsync(13.2660, 55.5687);
            await _ctx[(int)CanvasContext.ClipBottom].LineToAsync(13.2607, 55.5687);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(14.9475, 49.7387, 17.1565, 44.3359, 17.9407, 38.7343);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(18.746293, 33.06968, 18.725409, 27.318121, 17.8787, 21.6595);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(16.8249, 14.8944, 17.8687, 9.5563, 22.5056, 6.5313);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(24.748646, 5.098148, 27.339226, 4.302004, 30.0000, 4.2281);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(32.660774, 4.302004, 35.251354, 5.098148, 37.4944, 6.5313);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(42.1310, 9.5563, 43.1751, 14.8944, 42.1213, 21.6595);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(41.274591, 27.318121, 41.253707, 33.06968, 42.0593, 38.7343);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(42.8435, 44.3359, 45.0525, 49.7389, 46.7393, 55.5687);
            await _ctx[(int)CanvasContext.ClipBottom].LineToAsync(46.7340, 55.5687);
            await _ctx[(int)CanvasContext.ClipBottom].LineToAsync(46.8616, 56.0000);
            // The corner (56, 56) lands at canvas (52, 60) after the translation, the bottom-right
            // corner of the shape.
            await _ctx[(int)CanvasContext.ClipBottom].LineToAsync(56.0000, 56.0000);
            await _ctx[(int)CanvasContext.ClipBottom].LineToAsync(56.0000, 47.9954);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(53.7560, 47.8604, 52.5400, 47.0565, 51.7286, 44.2639);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(49.4749, 36.5072, 47.9500, 29.0490, 50.1586, 20.8450);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(52.3035, 12.8757, 49.8834, 5.5600, 42.9779, 0.5100);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(39.246576, -2.344421, 34.697332, -3.925347, 30.0000, -4.0000);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(25.302668, -3.925347, 20.753424, -2.344421, 17.0221, 0.5100);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(10.1166, 5.5600, 7.6965, 12.8757, 9.8414, 20.8450);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(12.0500, 29.0490, 10.5251, 36.5072, 8.2714, 44.2639);
            await _ctx[(int)CanvasContext.ClipBottom].BezierCurveToAsync(7.4600, 47.0565, 6.2440, 47.8600, 4.0000, 47.9954);
            await _ctx[(int)CanvasContext.ClipBottom].LineToAsync(4.0000, 56.0000);
            // As in DrawClipTop, the restore comes before the fill; the path has already been
            // translated and the DarkGray style was set before SaveAsync, so the result is the
            // same.
            await _ctx[(int)CanvasContext.ClipBottom].RestoreAsync();
            await _ctx[(int)CanvasContext.ClipBottom].FillAsync();

            await _ctx[(int)CanvasContext.ClipBottom].EndBatchAsync();
        }

        /// <summary>
        /// Draws a slanted form of the top clip: a White band tilted upward to the right, then a
        /// DarkGray band under a translation of (-4, 5.2715).
        /// </summary>
        private async Task DrawClipTopRotated()
        {
            await _ctx[(int)CanvasContext.ClipTopRotated].BeginBatchAsync();

            // The White band is filled first so the DarkGray shape drawn afterwards overlaps it.
            await SetStyle(CanvasContext.ClipTopRotated, CanvasStyle.White);
            await _ctx[(int)CanvasContext.ClipTopRotated].BeginPathAsync();
            // The band is 8.5 units tall at every x and slopes upward by 14.403 over its 40-unit
            // width: from y 2.16..10.66 at x = 6 to y 16.563..25.063 at x = 46. The last LineTo
            // repeats the start point, which closes the outline explicitly.
            await _ctx[(int)CanvasContext.ClipTopRotated].MoveToAsync(46.0000, 25.0630);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(6.0000, 10.6600);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(6.0000, 2.1600);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(46.0000, 16.5630);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(46.0000, 25.0630);
            await _ctx[(int)CanvasContext.ClipTopRotated].FillAsync();

            await SetStyle(CanvasContext.ClipTopRotated, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.ClipTopRotated].SaveAsync();
            await _ctx[(int)CanvasContext.ClipTopRotated].BeginPathAsync();
            // This is a translation by (-4, 5.2715); for example the point (4, -5.2715) added
            // below lands at canvas (0, 0), and (56, 13.4516) lands at (52, 18.7231).
            await _ctx[(int)CanvasContext.ClipTopRotated].TransformAsync(1.0000, 0.0000, 0.0000, 1.0000, -4.0000, 5.2715);
            // As in DrawClipTop, the path runs down the inner edge and back up, then around the
            // outer edge. Here both edges are slanted, so values that are equal in DrawClipTop
            // differ between the two sides.
            await _ctx[(int)CanvasContext.ClipTopRotated].MoveToAsync(46.9000, 10.1753);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(46.8000, 10.5393);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(46.8000, 10.5393);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(45.1, 15.7272, 42.9000, 20.3350, 42.1000, 25.6470);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(41.284338, 31.33242, 41.31804, 37.107487, 42.2000, 42.7830);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(43.3000, 49.9790, 42.2, 54.8830, 37.6000, 56.2267);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(35.117258, 56.857118, 32.501486, 56.717435, 30.1000, 55.8262);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(27.295759, 54.668283, 24.747203, 52.969075, 22.6000, 50.8257);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(18.0000, 46.1694, 16.9000, 40.3733, 18.0000, 34.0694);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(18.835323, 28.414382, 18.868987, 22.66982, 18.1000, 17.0054);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(17.3000, 11.1173, 15.1000, 4.9254, 13.4000, -1.4869);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(13.4000, -1.4869);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(13.3000, -1.9229);
            // These two LineTo calls form the straight left end of the band, from (4, -5.2715)
            // down to (4, 2.7285), before the outer edge starts.
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(4.0000, -5.2715);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(4.0000, 2.7285);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(6.2000, 3.6206, 7.5, 4.8885, 8.3000, 7.9768);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(10.5000, 16.5689, 12.0000, 24.6090, 9.8000, 32.0168);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(7.7, 39.2607, 10.1, 47.4249, 17.0000, 54.9093);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(20.527339, 58.975576, 24.988139, 62.125828, 30.0000, 64.0900);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(34.1693, 65.718252, 38.787031, 65.782474, 43.0000, 64.2708);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(49.9000, 61.6553, 52.3000, 55.2194, 50.2000, 46.5633);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(48.0000, 37.5711, 49.5000, 30.6112, 51.7000, 23.6033);
            await _ctx[(int)CanvasContext.ClipTopRotated].BezierCurveToAsync(52.5, 21.0913, 53.7, 20.7233, 56.0000, 21.4516);
            await _ctx[(int)CanvasContext.ClipTopRotated].LineToAsync(56.0000, 13.4516);
            // The path ends at (56, 13.4516) and FillAsync closes it back to (46.9, 10.1753).
            // Filling before the restore gives the same result as DrawClipTop's order, because the
            // points are already translated.
            await _ctx[(int)CanvasContext.ClipTopRotated].FillAsync();
            await _ctx[(int)CanvasContext.ClipTopRotated].RestoreAsync();

            await _ctx[(int)CanvasContext.ClipTopRotated].EndBatchAsync();
        }

        /// <summary>
        /// Draws the slanted bottom clip: a White band with the same 14.403-over-40 slope as
        /// DrawClipTopRotated's band, placed lower, then a DarkGray band under the same (-4,
        /// 5.2715) translation.
        /// </summary>
        private async Task DrawClipBottomRotated()
        {
            await _ctx[(int)CanvasContext.ClipBottomRotated].BeginBatchAsync();

            // The White band comes first so the DarkGray outline overlaps it.
            await SetStyle(CanvasContext.ClipBottomRotated, CanvasStyle.White);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BeginPathAsync();
            // The band runs from y 45.57..54.07 at x = 6 to y 59.973..68.473 at x = 46, so it is
            // 8.5 units tall throughout.
            await _ctx[(int)CanvasContext.ClipBottomRotated].MoveToAsync(6.0000, 45.5700);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(46.0000, 59.9730);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(46.0000, 68.4730);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(6.0000, 54.0700);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(6.0000, 45.5700);
            await _ctx[(int)CanvasContext.ClipBottomRotated].FillAsync();

            await SetStyle(CanvasContext.ClipBottomRotated, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.ClipBottomRotated].SaveAsync();
            await _ctx[(int)CanvasContext.ClipBottomRotated].BeginPathAsync();
            // This uses the same translation as DrawClipTopRotated, so the rotated top and bottom
            // shapes share one canvas frame.
            await _ctx[(int)CanvasContext.ClipBottomRotated].TransformAsync(1.0000, 0.0000, 0.0000, 1.0000, -4.0000, 5.2715);
            await _ctx[(int)CanvasContext.ClipBottomRotated].MoveToAsync(13.1000, 49.9149);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(13.2000, 49.5509);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(13.2000, 49.5509);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(14.9, 44.3630, 17.1, 39.7552, 17.9, 34.4432);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(18.715662, 28.75778, 18.68196, 22.982713, 17.8, 17.3072);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(16.7000, 10.1111, 17.8, 5.2072, 22.4000, 3.8635);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(24.882732, 3.232981, 27.498535, 3.372665, 29.9000, 4.2640);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(32.704259, 5.421882, 35.252822, 7.121094, 37.4000, 9.2645);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(42.0000, 13.9208, 43.1000, 19.7169, 42.0000, 26.0208);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(41.164676, 31.675818, 41.131011, 37.42038, 41.9000, 43.0848);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(42.7, 48.9728, 44.9, 55.1648, 46.6000, 61.5771);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(46.6000, 61.5771);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(46.7000, 62.0131);
            // This run from (46.7, 62.0131) to (56, 65.3617) and up to (56, 57.3617) forms the
            // right end of the band; it rises with the same slope as the White band.
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(56.0000, 65.3617);
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(56.0000, 57.3617);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(53.8, 56.4696, 52.5, 55.2017, 51.7, 52.1134);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(49.5, 43.5213, 48.0000, 35.4812, 50.2000, 28.0734);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(52.3, 20.8296, 49.9, 12.6654, 43, 5.1810);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(39.472695, 1.114614, 35.011892, -2.035742, 30.0000, -4.0000);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(25.830702, -5.628231, 21.21299, -5.692488, 17.0000, -4.1809);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(10.1, -1.5653, 7.7, 4.8705, 9.8000, 13.5267);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(12.0000, 22.5188, 10.5, 29.4787, 8.3, 36.4867);
            await _ctx[(int)CanvasContext.ClipBottomRotated].BezierCurveToAsync(7.5, 38.9986, 6.3, 39.3667, 4.0000, 38.6384);
            // The final LineTo reaches (4, 46.6384); FillAsync closes the path back to the start
            // at (13.1, 49.9149).
            await _ctx[(int)CanvasContext.ClipBottomRotated].LineToAsync(4.0000, 46.6384);
            await _ctx[(int)CanvasContext.ClipBottomRotated].FillAsync();
            await _ctx[(int)CanvasContext.ClipBottomRotated].RestoreAsync();

            await _ctx[(int)CanvasContext.ClipBottomRotated].EndBatchAsync();
        }

        /// <summary>
        /// Draws a White vertical strip produced by a rotation matrix, then a DarkGray bracket
        /// outline drawn without any transform.
        /// </summary>
        private async Task DrawClipV()
        {
            await _ctx[(int)CanvasContext.ClipV].BeginBatchAsync();

            // The White fill style is set before SaveAsync, so the restore after the fill keeps
            // White. The DarkGray call below then replaces it.
            await SetStyle(CanvasContext.ClipV, CanvasStyle.White);
            await _ctx[(int)CanvasContext.ClipV].SaveAsync();
            await _ctx[(int)CanvasContext.ClipV].BeginPathAsync();
            // The matrix (0,-1,1,0,9.1254,61.1254) maps a point (x, y) to (y + 9.1254, 61.1254 -
            // x). This rotates by a quarter turn and shifts the result so that it stays on the
            // canvas.
            await _ctx[(int)CanvasContext.ClipV].TransformAsync(0.0000, -1.0000, 1.0000, 0.0000, 9.1254, 61.1254);
            // Traced through the matrix, the corner (9.1254, 21.1) goes to (30.2254, 52) and the
            // corner (61.1254, 30.9) goes to (40.0254, 0). The 52 by 9.8 rectangle therefore
            // becomes the vertical strip x 30.2254..40.0254, y 0..52.
            await _ctx[(int)CanvasContext.ClipV].RectAsync(9.1254, 21.1000, 52.0000, 9.8000);
            await _ctx[(int)CanvasContext.ClipV].FillAsync();
            // The rectangle was transformed as it was added, so removing the rotation here affects
            // only the paths drawn after this point.
            await _ctx[(int)CanvasContext.ClipV].RestoreAsync();

            // No SaveAsync or TransformAsync follows, so the outline below uses canvas coordinates
            // directly.
            await SetStyle(CanvasContext.ClipV, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.ClipV].BeginPathAsync();
            // This single contour traces an outer box x 0..40.021, y 0..52 with a cut-out x
            // 8..40.021, y 8..44 that is open on the right. The result is a bracket with arms 8
            // units thick, whose ends overlap the White strip; the White shows only between y 8
            // and 44.
            await _ctx[(int)CanvasContext.ClipV].MoveToAsync(40.0210, 44.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(8.0000, 44.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(8.0000, 8.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(40.0210, 8.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(40.0210, 0.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(8.0000, 0.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(0.0000, 0.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(0.0000, 8.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(0.0000, 44.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(0.0000, 52.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(8.0000, 52.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(40.0210, 52.0000);
            await _ctx[(int)CanvasContext.ClipV].LineToAsync(40.0210, 44.0000);
            // The path already ends at its start point (40.021, 44). Points such as (8, 0) and (0,
            // 8) lie on straight runs and do not change the shape.
            await _ctx[(int)CanvasContext.ClipV].FillAsync();

            await _ctx[(int)CanvasContext.ClipV].EndBatchAsync();
        }

        /// <summary>
        /// Draws a sheared form of DrawClipV: the same White strip and DarkGray bracket, with each
        /// point's y raised in proportion to its x.
        /// </summary>
        private async Task DrawClipVRotated()
        {
            await _ctx[(int)CanvasContext.ClipVRotated].BeginBatchAsync();

            await SetStyle(CanvasContext.ClipVRotated, CanvasStyle.White);
            // The White strip covers x 30.225..40.025 and is 52 tall. Its edges rise 3.574 over
            // the 9.8 width, which is the same slope of about 0.365 that the bracket below uses.
            await _ctx[(int)CanvasContext.ClipVRotated].BeginPathAsync();
            await _ctx[(int)CanvasContext.ClipVRotated].MoveToAsync(40.0250, 14.5980);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(40.0250, 66.5980);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(30.2250, 63.0240);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(30.2250, 11.0240);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(40.0250, 14.5980);
            await _ctx[(int)CanvasContext.ClipVRotated].FillAsync();

            await SetStyle(CanvasContext.ClipVRotated, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.ClipVRotated].BeginPathAsync();
            // Each point of this outline is the matching DrawClipV point with y increased by about
            // 0.365 × x, while x is unchanged. For example (40.021, 44) becomes (40.021, 58.597)
            // and (8, 44) becomes (8, 46.918).
            await _ctx[(int)CanvasContext.ClipVRotated].MoveToAsync(40.0210, 58.5970);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(8.0000, 46.9180);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(8.0000, 10.9180);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(40.0210, 22.5970);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(40.0210, 14.5970);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(8.0000, 2.9180);
            // Points with x = 0 are unchanged by the shear, so the left edge still runs from y 0
            // to 52, as in DrawClipV.
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(0.0000, 0.0000);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(0.0000, 8.0000);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(0.0000, 44.0000);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(0.0000, 52.0000);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(8.0000, 54.9180);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(40.0210, 66.5970);
            await _ctx[(int)CanvasContext.ClipVRotated].LineToAsync(40.0210, 58.5970);
            await _ctx[(int)CanvasContext.ClipVRotated].FillAsync();

            await _ctx[(int)CanvasContext.ClipVRotated].EndBatchAsync();
        }

        /// <summary>
        /// Fills a single DarkGray disc of radius 20 centred at (20, 20), so it exactly fills the
        /// 40 by 40 square that starts at the origin.
        /// </summary>
        private async Task DrawHandle()
        {
            await _ctx[(int)CanvasContext.Handle].BeginBatchAsync();

            await SetStyle(CanvasContext.Handle, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.Handle].BeginPathAsync();
            // The arc runs from 0 to 6.28318531 radians, which is 2π to eight decimals, so the
            // filled path is the whole circle.
            await _ctx[(int)CanvasContext.Handle].ArcAsync(20.0000, 20.0000, 20.0000, 0.0000, 6.28318531, true);
            await _ctx[(int)CanvasContext.Handle].FillAsync();

            await _ctx[(int)CanvasContext.Handle].EndBatchAsync();
        }

        /// <summary>
        /// Fills a DarkGray ring: an outer circle of radius 22.5 and an inner circle of radius 11,
        /// both centred at (22.5, 22.5). This leaves a band 11.5 units wide.
        /// </summary>
        private async Task DrawHandleHole()
        {

            await _ctx[(int)CanvasContext.HandleHole].BeginBatchAsync();

            await SetStyle(CanvasContext.HandleHole, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.HandleHole].BeginPathAsync();
            // The outer circle is approximated by six Bezier segments. It starts at the top (22.5,
            // 0) and runs through the left side, which is anticlockwise on screen.
            await _ctx[(int)CanvasContext.HandleHole].MoveToAsync(22.5000, 0.0000);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(13.399599, -0.0000, 5.195283, 5.481949, 1.712711, 13.889623);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(-1.769862, 22.297297, 0.155143, 31.974948, 6.590097, 38.409903);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(13.025052, 44.844857, 22.702703, 46.769862, 31.110377, 43.287289);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(39.518051, 39.804717, 45.0000000, 31.600401, 45.0000000, 22.5000000);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(45.0000000, 16.532629, 42.629471, 10.809666, 38.409903, 6.590097);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(34.190334, 2.370529, 28.467371, 0.0000000, 22.5000000, 0.0000000);
            // MoveToAsync starts a second subpath in the same path. It begins at the bottom of the
            // inner circle and runs through its left side, which is clockwise on screen.
            await _ctx[(int)CanvasContext.HandleHole].MoveToAsync(22.5000000, 33.5000000);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(18.050915, 33.5000000, 14.039916, 30.819936, 12.337325, 26.709518);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(10.634734, 22.599099, 11.575847, 17.867803, 14.721825, 14.721825);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(17.867803, 11.575847, 22.599099, 10.634734, 26.709518, 12.337325);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(30.819936, 14.039916, 33.5000000, 18.050915, 33.5000000, 22.5000000);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(33.5000000, 25.417381, 32.341075, 28.215274, 30.278175, 30.278175);
            await _ctx[(int)CanvasContext.HandleHole].BezierCurveToAsync(28.215274, 32.341075, 25.417381, 33.5000000, 22.5000000, 33.5000000);
            // FillAsync uses the nonzero rule by default. Because the two circles turn in opposite
            // directions, points inside the inner circle have a winding count of zero and stay
            // unfilled, which leaves the hole.
            await _ctx[(int)CanvasContext.HandleHole].FillAsync();

            await _ctx[(int)CanvasContext.HandleHole].EndBatchAsync();
        }      
        
        /// <summary>
        /// Fills a DarkGray frame with rounded left corners and a matching opening, then fills a
        /// separate disc in the centre of that opening.
        /// </summary>
        private async Task DrawHandleButterfly()
        {
            await _ctx[(int)CanvasContext.HandleButterfly].BeginBatchAsync();

            await SetStyle(CanvasContext.HandleButterfly, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.HandleButterfly].BeginPathAsync();
            // The outer subpath runs from (62, 0) left along the top, curves down the left side
            // and back along the bottom to (62, 71.5385). FillAsync closes it up the straight
            // right edge.
            await _ctx[(int)CanvasContext.HandleButterfly].MoveToAsync(62.0000, 0.0000);
            await _ctx[(int)CanvasContext.HandleButterfly].LineToAsync(35.7692, 0.0000);
            await _ctx[(int)CanvasContext.HandleButterfly].BezierCurveToAsync(16.038397, 0.057775, 0.057775, 16.038397, 0, 35.7692);
            await _ctx[(int)CanvasContext.HandleButterfly].LineToAsync(0, 35.7692);
            await _ctx[(int)CanvasContext.HandleButterfly].BezierCurveToAsync(0.057775, 55.500019, 16.038381, 71.48067, 35.7692, 71.5385);
            await _ctx[(int)CanvasContext.HandleButterfly].LineToAsync(62, 71.5385);
            // The inner subpath is traced in the opposite direction to the outer one, so the
            // nonzero fill leaves it empty. Its edges sit 9.5385 inside the outer edges on all
            // four sides: 62 - 52.4615 = 9.5385.
            await _ctx[(int)CanvasContext.HandleButterfly].MoveToAsync(52.4615, 9.5385);
            await _ctx[(int)CanvasContext.HandleButterfly].LineToAsync(52.4615, 62);
            await _ctx[(int)CanvasContext.HandleButterfly].LineToAsync(33.3846, 62);
            await _ctx[(int)CanvasContext.HandleButterfly].BezierCurveToAsync(20.230703, 61.961501, 9.576944, 51.307697, 9.5385, 38.1538);
            await _ctx[(int)CanvasContext.HandleButterfly].LineToAsync(9.5385, 33.3845);
            await _ctx[(int)CanvasContext.HandleButterfly].BezierCurveToAsync(9.576999, 20.230659, 20.230758, 9.576944, 33.3846, 9.5385);
            // One fill covers both subpaths, producing the frame; the disc is drawn afterwards as
            // a separate path.
            await _ctx[(int)CanvasContext.HandleButterfly].FillAsync();

            // A new path is needed here; without BeginPathAsync the fill would cover the frame's
            // subpaths again.
            await _ctx[(int)CanvasContext.HandleButterfly].BeginPathAsync();
            // The centre (31, 35.7692) is the middle of the opening: 31 = (9.5385 + 52.4615) / 2
            // and 35.7692 is half of 71.5385. With a radius of 12.5, the disc stays clear of the
            // opening's 21.46 half-width.
            await _ctx[(int)CanvasContext.HandleButterfly].ArcAsync(31.0000, 35.7692, 12.5000, 0.0000, 6.28318531, true);
            await _ctx[(int)CanvasContext.HandleButterfly].FillAsync();

            await _ctx[(int)CanvasContext.HandleButterfly].EndBatchAsync();
        }        
        
        /// <summary>
        /// Fills a White vertical bar on the right, then one DarkGray outline made of two rings, a
        /// connecting upright and two horizontal arms that reach the bar.
        /// </summary>
        private async Task DrawHinge()
        {
            await _ctx[(int)CanvasContext.Hinge].BeginBatchAsync();

            await SetStyle(CanvasContext.Hinge, CanvasStyle.White);
            await _ctx[(int)CanvasContext.Hinge].BeginPathAsync();
            // The bar covers x 72.7..82.5 and y 16..91. The DarkGray arms drawn later cover its
            // ends at y 16..20 and 87..91, so only the part between y 20 and 87 stays White.
            await _ctx[(int)CanvasContext.Hinge].RectAsync(72.7, 16.0000, 9.8000, 75.0000);
            await _ctx[(int)CanvasContext.Hinge].FillAsync();

            await SetStyle(CanvasContext.Hinge, CanvasStyle.DarkGray);
            await _ctx[(int)CanvasContext.Hinge].BeginPathAsync();
            // The outline is a single contour. It starts at the top of an inner circle of radius 7
            // around (15, 15), leaves it at (22, 15) and curves out to the upper arm.
            await _ctx[(int)CanvasContext.Hinge].MoveToAsync(15.0000, 8.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(18.9000, 8.0000, 22.0000, 11.1000, 22.0000, 15.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(22.0000, 17.8000, 25.2000, 20.0000, 29.1000, 20.0000);
            // The upper arm spans y 12..20 and reaches x = 82.5, which is the right edge of the
            // White bar.
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(82.5000, 20.0000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(82.5000, 12.0000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(29.7000, 12.0000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(29.7000, 12.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(28.7000, 7.0000, 25.2000, 2.7000, 20.0000, 0.8000);
            // These curves follow the outer edge of the top ring, about 15 units from (15, 15);
            // for example the point (20, 0.8) is 15.05 away. The contour therefore bounds both
            // edges of the ring, and the centre stays open.
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(12.2000, -1.9000, 3.6000, 2.2000, 0.9000, 10.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(-1.9, 17.8, 2.2, 26.4, 10.0000, 29.1000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(10.7000, 29.3000, 11.3000, 29.5000, 12.0000, 29.6000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(12.0000, 29.6000);
            // This is the left side of the upright joining the two rings, x = 12 from y 29.6 to
            // 77.2. The midpoint at y 53.4 lies on the same straight line and does not change the
            // shape.
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(12.0000, 53.4000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(12.0000, 77.2000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(12.0000, 77.2000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(7.0000, 78.2000, 2.7000, 81.7000, 0.8000, 86.9000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(-2.0000, 94.7, 2.1000, 103.3000, 9.9000, 106.1000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(17.7000, 108.9000, 26.3000, 104.8000, 29.1000, 97.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(29.3000, 96.3000, 29.5000, 95.7000, 29.6000, 95.0000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(29.6000, 95.0000);
            // The lower arm spans y 87..95 and ends at x = 82.4, just short of the upper arm's
            // 82.5.
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(82.4000, 95.0000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(82.4000, 87.0000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(29.1000, 87.0000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(29.0000, 87.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(28.7000, 87.0000, 28.3000, 87.0000, 28.0000, 87.1000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(24.6000, 87.5000, 22.0000, 89.5000, 22.0000, 92.0000);
            // These three curves trace most of the inner circle of the bottom ring, radius 7
            // around (15, 92). They pass through (15, 99), (8, 92) and (15, 85), leaving the gap
            // where the contour joins the upright.
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(22.0000, 95.9000, 18.9000, 99.0000, 15.0000, 99.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(11.1000, 99.0000, 8.0000, 95.9000, 8.0000, 92.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(8.0000, 88.1000, 11.1000, 85.0000, 15.0000, 85.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(17.8000, 85.0000, 20.0000, 81.8000, 20.0000, 77.9000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(20.0000, 77.9000);
            // This is the right side of the upright at x = 20, running back up to the top ring.
            // Together with the left side at x = 12, it makes the upright 8 units wide.
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(20.0000, 53.5000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(20.0000, 29.1000);
            await _ctx[(int)CanvasContext.Hinge].LineToAsync(20.0000, 29.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(20.0000, 28.7000, 20.0000, 28.3000, 19.9000, 28.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(19.5000, 24.6000, 17.5000, 22.0000, 15.0000, 22.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(11.1000, 22.0000, 8.0000, 18.9000, 8.0000, 15.0000);
            await _ctx[(int)CanvasContext.Hinge].BezierCurveToAsync(8.0000, 11.1000, 11.1000, 8.0000, 15.0000, 8.0000);
            // The last curve ends at (15, 8), which is the start point, so FillAsync fills the
            // closed contour without adding any extra edge.
            await _ctx[(int)CanvasContext.Hinge].FillAsync();

            await _ctx[(int)CanvasContext.Hinge].EndBatchAsync();
        }
    }
}
