/*
 * Draws fixed vector shapes onto 2D canvas contexts held in the shared _ctx array, each method
 * picking its context by casting a CanvasContext value to an index. Every method follows the same
 * sequence: open a batch, apply a CanvasStyle through SetStyle, build one or more paths from move,
 * line and cubic Bézier calls, fill them, and close the batch. All coordinates are literals, so
 * each shape has one fixed size in its context's coordinate space. The methods do not depend on
 * one another, but each needs _ctx to already hold a usable context at its index when it is
 * awaited.
 */
using Blazor.Extensions.Canvas.Canvas2D;
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Components;
using Newtonsoft.Json;
using WebApp.Support;
using WebApp.Support.Enums;

namespace WebApp.Shared.Systems;

public partial class SystemGenerator : ComponentBase
{
    #region Drawings

    /// <summary>
    /// Paints a white quadrilateral 9.8 units wide, then a dark gray contour over it. The contour's
    /// straight runs end at x 82.5171, in line with the quad's right edge at 82.517.
    /// DrawHingeRotatedInverse draws the same figure flipped top to bottom.
    /// </summary>
    private async Task DrawHingeRotated()
    {
        // Calls made between BeginBatchAsync and EndBatchAsync are queued by the library and sent
        // together, so the EndBatchAsync at the end of the method is what delivers this drawing to
        // the canvas.
        await _ctx[(int)CanvasContext.HingeRotated].BeginBatchAsync();
        // The style is applied before the path is built, so the FillAsync that closes this shape
        // paints in white.
        await SetStyle(CanvasContext.HingeRotated, CanvasStyle.White);
        await _ctx[(int)CanvasContext.HingeRotated].BeginPathAsync();
        // Both vertical edges are 75 long: 37.886 to 112.886 at x 72.717, and 41.439 to 116.439 at
        // x 82.517. The right edge sits 3.553 lower, so the top and bottom edges slope by 3.553
        // over the 9.8 width.
        await _ctx[(int)CanvasContext.HingeRotated].MoveToAsync(72.717, 37.886);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(82.517, 41.439);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(82.517, 116.439);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(72.717, 112.886);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(72.717, 37.886);
        // The last LineTo already returns to the start point, so the quad is closed before it is
        // filled.
        await _ctx[(int)CanvasContext.HingeRotated].FillAsync();

        // The dark gray contour is filled after the white quad and covers it where they overlap.
        // At x 72.717 the upper strap spans about y 33.9 to 41.9, which overlaps the top of the
        // quad starting at 37.886.
        await SetStyle(CanvasContext.HingeRotated, CanvasStyle.DarkGray);
        // A new path is needed after the style change. Without it the quad's subpath would still
        // be in the current path, and the next FillAsync would repaint it in dark gray.
        await _ctx[(int)CanvasContext.HingeRotated].BeginPathAsync();
        // One closed contour. It starts on the small inner curve of the upper end, runs out along
        // the upper strap to x 82.5171 and back, and goes around the outer edge of the upper end.
        // It then goes down the left side at x 12.0171 and around the lower end. Next it runs out
        // and back along the lower strap and around the inner curve of the lower end. Finally it
        // climbs the right side at x 20.0171 back to (15.0171, 8.968).
        await _ctx[(int)CanvasContext.HingeRotated].MoveToAsync(15.0171, 8.968);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(18.883, 10.3695, 22.0171, 14.6397, 22.0171, 18.5057);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(22.0171, 21.2657, 25.2071, 24.6621, 29.1471, 26.0905);
        // The strap rises 19.3482 over 53.37, about 0.3625 per unit of x. That matches the white
        // quad's slope of 3.553 over 9.8, so the strap runs parallel to the quad's top edge.
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(82.5171, 45.4387);
        // The strap is 8 units tall at its outer end, from y 37.4387 to 45.4387.
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(82.5171, 37.4387);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(29.7171, 18.2972);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(29.6929, 18.2953);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(28.402618, 12.374846, 24.953041, 7.147396, 20.0171, 3.6327);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(12.2084, -1.9646, 3.6355, -0.9848, 0.8691, 5.821);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(-1.8973, 12.6268, 2.19, 22.6816, 9.9991, 28.2788);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(10.650395, 28.742177, 11.326138, 29.170195, 12.0234, 29.561);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(12.0171, 29.5804);
        // The left side is a straight vertical run at x 12.0171, from y 29.5804 down to 77.19.
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(12.0171, 77.19);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(12.0179, 77.1934);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(7.0356, 76.4061, 2.69, 78.3413, 0.8666, 82.8225);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(-1.902, 89.6268, 2.1831, 99.6817, 9.9911, 105.281);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(17.7991, 110.8803, 26.373, 109.9033, 29.1416, 103.0991);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(29.374861, 102.509947, 29.557847, 101.902112, 29.6886, 101.2821);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(29.6986, 101.2865, 29.7074, 101.2928, 29.7171, 101.2972);
        // The lower strap is the upper one shifted down by 75, the same spacing as the quad's
        // edges. Its ends 120.4387 and 112.4387 match 45.4387 and 37.4387 plus 75.
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(82.5171, 120.4387);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(82.5171, 112.4387);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(29.1471, 93.0905);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(29.0171, 93.0434);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(28.692638, 92.915256, 28.358174, 92.814047, 28.0171, 92.7408);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(24.6071, 91.8846, 22.0171, 93.0057, 22.0171, 95.4957);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(22.0171, 99.3617, 18.883, 101.3595, 15.0171, 99.958);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(11.1512, 98.5565, 8.0171, 94.2863, 8.0171, 90.4202);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(8.0171, 86.5541, 11.1511, 84.5564, 15.0171, 85.958);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(17.7718, 86.9566, 20.0077, 84.5891, 20.0163, 80.6625);
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(20.0171, 80.6606);
        // This run at x 20.0171 goes from y 80.6606 up to 31.7806. Together with the left run at
        // 12.0171 it gives the vertical part a width of 8.
        await _ctx[(int)CanvasContext.HingeRotated].LineToAsync(20.0171, 31.7806);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(20.018039, 31.437575, 19.994647, 31.094915, 19.9471, 30.7552);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(19.5671, 27.2075, 17.5071, 23.8707, 15.0171, 22.968);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(11.1511, 21.5664, 8.0171, 17.2963, 8.0171, 13.4303);
        await _ctx[(int)CanvasContext.HingeRotated].BezierCurveToAsync(8.0171, 9.5643, 11.1511, 7.5664, 15.0171, 8.968);
        // The final curve ends exactly on the start point, so the implicit closing segment of the
        // fill has zero length.
        await _ctx[(int)CanvasContext.HingeRotated].FillAsync();
        // Sends the queued white and dark gray drawing for this context in one go.
        await _ctx[(int)CanvasContext.HingeRotated].EndBatchAsync();
    }

    /// <summary>
    /// Draws DrawHingeRotated's figure flipped top to bottom while x stays the same. Each y here
    /// equals 120.4387 minus the matching y there, for example 37.886 becomes 82.553 and 45.4387
    /// becomes 75.
    /// </summary>
    private async Task DrawHingeRotatedInverse()
    {
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BeginBatchAsync();
        await SetStyle(CanvasContext.HingeRotatedInverse, CanvasStyle.White);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BeginPathAsync();
        // The quad now slopes the other way: the right edge starts at y 4, which is 3.553 above
        // the left edge's 7.553, and both edges are still 75 long.
        await _ctx[(int)CanvasContext.HingeRotatedInverse].MoveToAsync(72.717, 7.553);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(82.517, 4);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(82.517, 79);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(72.717, 82.553);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(72.717, 7.553);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].FillAsync();
        
        await SetStyle(CanvasContext.HingeRotatedInverse, CanvasStyle.DarkGray);
        // As in the rotated version, a new path keeps the white quad out of the dark gray fill.
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BeginPathAsync();
        // The contour visits the flipped points of the rotated version in reverse order. The start
        // (8.0171, 107.0084) is the flip of that method's (8.0171, 13.4303), since 120.4387 minus
        // 13.4303 is 107.0084.
        await _ctx[(int)CanvasContext.HingeRotatedInverse].MoveToAsync(8.0171, 107.0084);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(8.0171, 103.1424, 11.1511, 98.8723, 15.0171, 97.4707);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(17.5071, 96.568, 19.5671, 93.2312, 19.9471, 89.6835);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(19.994604, 89.34378, 20.017996, 89.001124, 20.0171, 88.6581);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(20.0171, 39.7781);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(20.0163, 39.7762);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(20.0077, 35.8496, 17.7718, 33.4821, 15.0171, 34.4807);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(11.1511, 35.8823, 8.0171, 33.8846, 8.0171, 30.0185);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(8.0171, 26.1524, 11.1512, 21.8822, 15.0171, 20.4807);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(18.883, 19.0792, 22.0171, 21.077, 22.0171, 24.943);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(22.0171, 27.433, 24.6071, 28.5541, 28.0171, 27.6979);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(28.358186, 27.624699, 28.692653, 27.523489, 29.0171, 27.3953);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(29.1471, 27.3482);
        // These strap ends at y 8 and 0 are the flips of 112.4387 and 120.4387, so this is now the
        // upper strap.
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(82.5171, 8);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(82.5171, 0);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(29.7171, 19.1415);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(29.7071, 19.1459, 29.6986, 19.1522, 29.6886, 19.1566);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(29.557835, 18.536591, 29.374849, 17.928757, 29.1416, 17.3396);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(26.373, 10.5354, 17.7991, 9.5584, 9.9916, 15.1577);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(2.1841, 20.757, -1.902, 30.8119, 0.8666, 37.6162);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(2.69, 42.0974, 7.0356, 44.0326, 12.0179, 43.2453);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(12.0171, 43.2487);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(12.0171, 90.8587);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(12.0234, 90.8781);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(11.326134, 91.26879, 10.650391, 91.696708, 9.9991, 92.16);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(2.19, 97.7571, -1.8973, 107.8119, 0.8691, 114.6177);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(3.6355, 121.4235, 12.2084, 122.4033, 20.0171, 116.806);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(24.953034, 113.291297, 28.402609, 108.06385, 29.6929, 102.1434);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(29.7171, 102.1415);
        // The lower strap ends at 83 and 75, the flips of 37.4387 and 45.4387.
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(82.5171, 83);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(82.5171, 75);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].LineToAsync(29.1471, 94.3482);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(25.2071, 95.7766, 22.0171, 99.173, 22.0171, 101.933);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(22.0171, 105.799, 18.883, 110.0692, 15.0171, 111.4707);
        await _ctx[(int)CanvasContext.HingeRotatedInverse].BezierCurveToAsync(11.1512, 112.8722, 8.0171, 110.8744, 8.0171, 107.0084);
        // The last curve returns to (8.0171, 107.0084), so the contour is already closed when it
        // is filled.
        await _ctx[(int)CanvasContext.HingeRotatedInverse].FillAsync();
        await _ctx[(int)CanvasContext.HingeRotatedInverse].EndBatchAsync();
    }

    /// <summary>
    /// Paints a white band across the top of the context, then a dark gray contour. The contour has
    /// two legs 8 units wide, from x 12 to 20 and from x 87.01 to 95.01, running from y 0 down to
    /// about y 53. A bar between y 74.5 and 82.5 joins them. Around (15, 67.5) and (92, 67.5) the
    /// contour curves out to a radius of about 15 and in to a radius of 7, leaving round openings.
    /// </summary>
    private async Task DrawHingeTopBivel()
    {
        await _ctx[(int)CanvasContext.HingeTopBivel].BeginBatchAsync();
        await SetStyle(CanvasContext.HingeTopBivel, CanvasStyle.White);
        // SaveAsync and RestoreAsync confine the transform to the white rectangle. Without
        // RestoreAsync, the dark gray contour would be drawn through the same rotation and offset.
        await _ctx[(int)CanvasContext.HingeTopBivel].SaveAsync();
        await _ctx[(int)CanvasContext.HingeTopBivel].BeginPathAsync();
        // With a=0, b=-1, c=1, d=0, the transform maps (x, y) to (y + 48.6053, 58.4053 - x), a
        // quarter turn plus a shift. The rectangle's corner (48.6053, -32.6053) lands on (16,
        // 9.8), and the far corner (58.4053, 42.4053) lands on (91.0106, 0). The white fill
        // therefore covers x 16 to 91.0106 and y 0 to 9.8.
        await _ctx[(int)CanvasContext.HingeTopBivel].TransformAsync(0, -1, 1, 0, 48.6053, 58.4053);
        await _ctx[(int)CanvasContext.HingeTopBivel].RectAsync(48.6053, -32.6053, 9.8, 75.0106);
        await _ctx[(int)CanvasContext.HingeTopBivel].FillAsync();
        await _ctx[(int)CanvasContext.HingeTopBivel].RestoreAsync();

        await SetStyle(CanvasContext.HingeTopBivel, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HingeTopBivel].BeginPathAsync();
        // The contour starts and ends at (28.2618, 74.5) on the inner edge of the bar, so the
        // fill's closing segment has zero length.
        await _ctx[(int)CanvasContext.HingeTopBivel].MoveToAsync(28.2618, 74.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(92.1047, 74.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(92.1047, 74.4953);
        // These two curves trace the inner edge of the right opening from (92.1047, 74.4953) round
        // to (92.0107, 60.5). Both points are about 7 units from the centre (92, 67.5).
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(95.948968, 74.440988, 99.029505, 71.295562, 99.003683, 67.450997);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(98.977861, 63.606432, 95.85535, 60.50267, 92.0107, 60.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(92.0107, 60.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(89.2586, 60.5, 87.0336, 57.3182, 87.0218, 53.381);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(87.0107, 53.3792);
        // The right leg runs to y 0 at x 87.0107, crosses 8 units to x 95.0107 and climbs back.
        // The left leg does the same between x 11.9995 and 19.9995.
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(87.0107, 0);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(95.0107, 0);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(95.0107, 52.8012);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(95.0107, 52.8012);
        // These curves form the outer edge of the right end, reaching x about 106.93, roughly 15
        // from the centre at x 92.
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(102.555775, 54.341642, 107.708911, 61.34491, 106.934968, 69.006641);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(106.161024, 76.668373, 99.711422, 82.4996, 92.0107, 82.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(91.9537, 82.5, 91.8981, 82.4947, 91.8413, 82.494);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(91.524609, 82.517716, 91.206665, 82.51972, 90.8897, 82.5);
        // The bar's outer edge runs straight along y 82.5 from about x 90.89 back to 15.7167, 8
        // units beyond the inner edge at 74.5.
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(15.7167, 82.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(15.653, 82.4947, 15.5928, 82.4871, 15.5295, 82.4814);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(15.353, 82.4876, 15.178, 82.5, 14.9995, 82.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(7.298778, 82.4996, 0.849176, 76.668373, 0.075232, 69.006641);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(-0.698711, 61.34491, 4.454425, 54.341642, 11.9995, 52.8012);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(11.9995, 52.8012);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(11.9995, 0);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(19.9995, 0);
        // Every control point lies on x 19.9995 at even thirds of the span (0, 17.79, 35.58,
        // 53.37). This Bézier is therefore a straight vertical segment, the same as a LineTo.
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(19.9995, 17.790733, 19.9995, 35.581433, 19.9995, 53.3721);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(19.9995, 53.3721);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(19.9987, 53.4109, 19.996, 53.449, 19.9954, 53.488);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(20.003154, 53.824577, 19.981505, 54.161189, 19.9307, 54.494);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(19.5486, 57.9, 17.4916, 60.5, 15, 60.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(15, 60.5);
        // Three curves sweep the inner edge of the left opening from (15, 60.5) through (8.94, 64)
        // and (8.94, 71) to (15, 74.5). Each point is 7 from (15, 67.5); for example, offsets of
        // 6.06 and 3.5 give a distance of 7.
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(12.499141, 60.5, 10.188252, 61.834192, 8.937822, 64);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(7.687393, 66.165808, 7.687393, 68.834192, 8.937822, 71);
        await _ctx[(int)CanvasContext.HingeTopBivel].BezierCurveToAsync(10.188252, 73.165808, 12.499141, 74.5, 15, 74.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].LineToAsync(28.2618, 74.5);
        await _ctx[(int)CanvasContext.HingeTopBivel].FillAsync();
        // Sends the queued band and contour for this context together.
        await _ctx[(int)CanvasContext.HingeTopBivel].EndBatchAsync();
    }

    /// <summary>
    /// The dark gray contour here is the top version's contour flipped top to bottom: each y is
    /// about 82.5136 minus the y there. The bar now lies near the top, between y 0.0136 and 8.0136,
    /// and the legs run from about y 29.13 to 82.51.
    /// </summary>
    private async Task DrawHingeBottomBivel()
    {
        await _ctx[(int)CanvasContext.HingeBottomBivel].BeginBatchAsync();
        await SetStyle(CanvasContext.HingeBottomBivel, CanvasStyle.White);
        // Save and restore again limit the transform to the white rectangle, so the dark gray
        // contour uses plain coordinates.
        await _ctx[(int)CanvasContext.HingeBottomBivel].SaveAsync();
        await _ctx[(int)CanvasContext.HingeBottomBivel].BeginPathAsync();
        // This transform maps (x, y) to (131.119 - y, x + 24.1083). The corner (49.6053, 40.1083)
        // lands on (91.0107, 73.7136), and the opposite corner (59.4053, 115.1189) lands on
        // (16.0001, 83.5136). The white band therefore covers x 16 to 91.01 and y 73.7136 to
        // 83.5136.
        await _ctx[(int)CanvasContext.HingeBottomBivel].TransformAsync(0, 1, -1, 0, 131.119, 24.1083);
        await _ctx[(int)CanvasContext.HingeBottomBivel].RectAsync(49.6053, 40.1083, 9.8, 75.0106);
        await _ctx[(int)CanvasContext.HingeBottomBivel].FillAsync();
        await _ctx[(int)CanvasContext.HingeBottomBivel].RestoreAsync();

        await SetStyle(CanvasContext.HingeBottomBivel, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BeginPathAsync();
        // The start (28.2618, 8.0136) is the flip of the top version's (28.2618, 74.5), since
        // 82.5136 minus 74.5 is 8.0136.
        await _ctx[(int)CanvasContext.HingeBottomBivel].MoveToAsync(28.2618, 8.0136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(92.1047, 8.0136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(92.1047, 8.0184);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(95.951796, 8.068764, 99.036679, 11.215363, 99.010838, 15.062701);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(98.984997, 18.91004, 95.858125, 22.014917, 92.0107, 22.0136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(92.0107, 22.0136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(89.2586, 22.0136, 87.0336, 25.1953, 87.0218, 29.1326);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(87.0107, 29.1344);
        // The right leg now runs down to y 82.5134 instead of up to 0.
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(87.0107, 82.5134);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(95.0107, 82.5134);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(95.0107, 29.7124);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(95.0107, 29.7124);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(102.555775, 28.171958, 107.708911, 21.16869, 106.934968, 13.506959);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(106.161024, 5.845227, 99.711422, 0.014, 92.0107, 0.0136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(91.9537, 0.0136, 91.8981, 0.019, 91.8413, 0.0196);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(91.524706, -0.004052, 91.206867, -0.006057, 90.89, 0.0136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(15.7167, 0.0136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(15.653, 0.019, 15.5928, 0.0266, 15.5295, 0.0323);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(15.353, 0.0261, 15.178, 0.0136, 15, 0.0136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(7.299278, 0.014, 0.849676, 5.845227, 0.075732, 13.506959);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(-0.698211, 21.16869, 4.454925, 28.171958, 12, 29.7124);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(12, 29.7124);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(12, 82.5136);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(20, 82.5136);
        // The control points sit on x 20 at even steps from 82.5136 through 64.723 and 46.932 to
        // 29.1416. This is again a straight vertical segment.
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(20, 64.723, 20, 46.932333, 20, 29.1416);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(20, 29.1416);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(19.9992, 29.1027, 19.9965, 29.0646, 19.9959, 29.0256);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(20.003651, 28.689023, 19.982002, 28.352411, 19.9312, 28.0196);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(19.5491, 24.6138, 17.4921, 22.0132, 15.0006, 22.0132);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(15.0006, 22.0132);
        // These two curves complete the inner edge of the left opening. They pass through (8.0006,
        // 15.0132), 7 units left of the centre (15.0006, 15.0132).
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(11.134607, 22.0132, 8.0006, 18.879193, 8.0006, 15.0132);
        await _ctx[(int)CanvasContext.HingeBottomBivel].BezierCurveToAsync(8.0006, 11.147207, 11.134607, 8.0132, 15.0006, 8.0132);
        await _ctx[(int)CanvasContext.HingeBottomBivel].LineToAsync(28.2618, 8.0132);
        await _ctx[(int)CanvasContext.HingeBottomBivel].FillAsync();
        // Sends the queued band and contour for this context together.
        await _ctx[(int)CanvasContext.HingeBottomBivel].EndBatchAsync();

    }

    /// <summary>
    /// Fills two dark gray shapes inside a 65 by 65 square. One is a ring centred on (7.5, 57.5).
    /// The other is a band 8 units thick along the top edge, the right edge and a quarter circle of
    /// radius 65 about (65, 0).
    /// </summary>
    private async Task DrawHydraulicPivot1Top()
    {
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BeginBatchAsync();
        await SetStyle(CanvasContext.HydraulicPivot1Top, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BeginPathAsync();
        // The first subpath is a circle of radius 7.5 about (7.5, 57.5), drawn as six Bézier arcs
        // starting from its top point (7.5, 50).
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].MoveToAsync(7.5, 50);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(4.466533, 50, 1.731761, 51.827316, 0.570904, 54.629874);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(-0.589954, 57.432432, 0.051714, 60.658316, 2.196699, 62.803301);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(4.341684, 64.948286, 7.567568, 65.589954, 10.370126, 64.429096);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(13.172684, 63.268239, 15, 60.533467, 15, 57.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(15, 55.510876, 14.209824, 53.603222, 12.803301, 52.196699);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(11.396778, 50.790176, 9.489124, 50, 7.5, 50);
        // The second subpath is a circle of radius 4 about the same centre, traced in the opposite
        // direction from its bottom point. Under the canvas's default nonzero rule the inner disc
        // stays unfilled, so only a ring 3.5 wide is painted.
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].MoveToAsync(7.5, 61.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(5.882151, 61.5, 4.423606, 60.525431, 3.804482, 59.030734);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(3.185358, 57.536036, 3.527581, 55.815565, 4.671573, 54.671573);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(5.815565, 53.527581, 7.536036, 53.185358, 9.030734, 53.804482);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(10.525431, 54.423606, 11.5, 55.882151, 11.5, 57.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(11.5, 58.560866, 11.078573, 59.578282, 10.328427, 60.328427);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(9.578282, 61.078573, 8.560866, 61.5, 7.5, 61.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].FillAsync();

        // The same style is applied again. The new BeginPathAsync keeps the ring's subpaths out of
        // this second fill.
        await SetStyle(CanvasContext.HydraulicPivot1Top, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BeginPathAsync();
        // Outer subpath: from (57, 0) along the top edge to (0, 0), then a quarter circle of
        // radius 65 about (65, 0) down to (65, 65), then up the right edge to (65, 0). The fill
        // closes it back to the start.
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].MoveToAsync(57, 0);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(0, 17.239072, 6.848195, 33.772076, 19.038059, 45.961941);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(31.227924, 58.151805, 47.760928, 65, 65, 65);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].LineToAsync(65, 0);
        // Inner subpath, traced the other way: a quarter circle of radius 57 about (65, 0) from
        // (57, 56.43) to (8.57, 8), then straight to (57, 8). Its edges sit 8 inside the outer
        // ones (57 vs 65, y 8 vs 0), so only the 8-wide band is filled.
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].MoveToAsync(57, 56.43);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].BezierCurveToAsync(31.878961, 52.860976, 12.139024, 33.121039, 8.57, 8);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].LineToAsync(57, 8);
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].FillAsync();
        // Sends the ring and the band for this context together.
        await _ctx[(int)CanvasContext.HydraulicPivot1Top].EndBatchAsync();

    }

    /// <summary>
    /// The same two shapes as DrawHydraulicPivot1Top, flipped top to bottom within the square: each
    /// y becomes 65 minus y. The ring centre moves from (7.5, 57.5) to (7.5, 7.5), and the arc
    /// centre moves from (65, 0) to (65, 65).
    /// </summary>
    private async Task DrawHydraulicPivot1Bottom()
    {
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BeginBatchAsync();
        await SetStyle(CanvasContext.HydraulicPivot1Bottom, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BeginPathAsync();
        // The outer circle of radius 7.5 starts at its rightmost point (15, 7.5). The inner circle
        // of radius 4 starts at (11.5, 7.5) and is traced the other way, which leaves the hole
        // unfilled.
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].MoveToAsync(15, 7.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(15, 4.466533, 13.172684, 1.731761, 10.370126, 0.570904);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(7.567568, -0.589954, 4.341684, 0.051714, 2.196699, 2.196699);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(0.051714, 4.341684, -0.589954, 7.567568, 0.570904, 10.370126);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(1.731761, 13.172684, 4.466533, 15, 7.5, 15);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(9.489124, 15, 11.396778, 14.209824, 12.803301, 12.803301);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(14.209824, 11.396778, 15, 9.489124, 15, 7.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].MoveToAsync(11.5, 7.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(11.5, 9.117849, 10.525431, 10.576394, 9.030734, 11.195518);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(7.536036, 11.814642, 5.815565, 11.472419, 4.671573, 10.328427);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(3.527581, 9.184435, 3.185358, 7.463964, 3.804482, 5.969266);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(4.423606, 4.474569, 5.882151, 3.5, 7.5, 3.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(8.560866, 3.5, 9.578282, 3.921427, 10.328427, 4.671573);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(11.078573, 5.421718, 11.5, 6.439134, 11.5, 7.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].FillAsync();

        await SetStyle(CanvasContext.HydraulicPivot1Bottom, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BeginPathAsync();
        // Outer subpath: up the right edge from (65, 65) to (65, 0), a quarter circle of radius 65
        // about (65, 65) to (0, 65), then along the bottom edge back to the start.
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].MoveToAsync(65, 65);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].LineToAsync(65, 0);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(47.760928, -0, 31.227924, 6.848195, 19.038059, 19.038059);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(6.848195, 31.227924, 0, 47.760928, 0, 65);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].LineToAsync(65, 65);
        // The inner subpath from (57, 57) is the flip of the top version's cut-out. It again
        // leaves a band 8 wide along the arc, the right edge and now the bottom edge.
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].MoveToAsync(57, 57);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].LineToAsync(8.57, 57);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].BezierCurveToAsync(12.139024, 31.878961, 31.878961, 12.139024, 57, 8.57);
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].FillAsync();
        // Sends both shapes for this context together.
        await _ctx[(int)CanvasContext.HydraulicPivot1Bottom].EndBatchAsync();

    }

    /// <summary>
    /// Fills three dark gray shapes. The first is a 100 by 206 rectangular frame with 8-unit walls.
    /// The other two are rings of outer radius 7.5 and inner radius 4, centred on x 50 at y 45.5
    /// and y 160.5. The ring centres are 115 apart, and each is 45.5 from the nearer short side of
    /// the frame.
    /// </summary>
    private async Task DrawHydraulicPivot1Extra()
    {
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BeginBatchAsync();
        await SetStyle(CanvasContext.HydraulicPivot1Extra, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BeginPathAsync();
        // The outer subpath outlines the rectangle from (0, 0) to (100, 206) and is left for
        // FillAsync to close along the top. The inner subpath from (92, 198) traces x 8 to 92 and
        // y 8 to 198 in the opposite direction. As a result only the 8-wide wall is painted.
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].MoveToAsync(0, 0);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].LineToAsync(0, 206);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].LineToAsync(100, 206);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].LineToAsync(100, 0);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].MoveToAsync(92, 198);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].LineToAsync(8, 198);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].LineToAsync(8, 8);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].LineToAsync(92, 8);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].FillAsync();

        await SetStyle(CanvasContext.HydraulicPivot1Extra, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BeginPathAsync();
        // Lower ring: the outer circle of radius 7.5 about (50, 160.5) starts at its top point
        // (50, 153). The inner circle of radius 4 starts at its bottom point (50, 164.5) and runs
        // the other way.
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].MoveToAsync(50, 153);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(46.966533, 153, 44.231761, 154.827316, 43.070904, 157.629874);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(41.910046, 160.432432, 42.551714, 163.658316, 44.696699, 165.803301);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(46.841684, 167.948286, 50.067568, 168.589954, 52.870126, 167.429096);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(55.672684, 166.268239, 57.5, 163.533467, 57.5, 160.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(57.5, 158.510876, 56.709824, 156.603222, 55.303301, 155.196699);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(53.896778, 153.790176, 51.989124, 153, 50, 153);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].MoveToAsync(50, 164.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(48.382151, 164.5, 46.923606, 163.525431, 46.304482, 162.030734);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(45.685358, 160.536036, 46.027581, 158.815565, 47.171573, 157.671573);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(48.315565, 156.527581, 50.036036, 156.185358, 51.530734, 156.804482);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(53.025431, 157.423606, 54, 158.882151, 54, 160.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(54, 161.560866, 53.578573, 162.578282, 52.828427, 163.328427);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(52.078282, 164.078573, 51.060866, 164.5, 50, 164.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].FillAsync();

        // Each shape gets its own BeginPathAsync, so no fill repaints an earlier shape's subpaths.
        await SetStyle(CanvasContext.HydraulicPivot1Extra, CanvasStyle.DarkGray);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BeginPathAsync();
        // Upper ring about (50, 45.5): the outer circle starts at its bottom point (50, 53) and
        // the inner one at its rightmost point (54, 45.5). The start points differ from the lower
        // ring's, but the two circles are again traced in opposite directions.
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].MoveToAsync(50, 53);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(53.033467, 53, 55.768239, 51.172684, 56.929096, 48.370126);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(58.089954, 45.567568, 57.448286, 42.341684, 55.303301, 40.196699);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(53.158316, 38.051714, 49.932432, 37.410046, 47.129874, 38.570904);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(44.327316, 39.731761, 42.5, 42.466533, 42.5, 45.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(42.5, 47.489124, 43.290176, 49.396778, 44.696699, 50.803301);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(46.103222, 52.209824, 48.010876, 53, 50, 53);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].MoveToAsync(54, 45.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(54, 47.117849, 53.025431, 48.576394, 51.530734, 49.195518);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(50.036036, 49.814642, 48.315565, 49.472419, 47.171573, 48.328427);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(46.027581, 47.184435, 45.685358, 45.463964, 46.304482, 43.969266);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(46.923606, 42.474569, 48.382151, 41.5, 50, 41.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(51.060866, 41.5, 52.078282, 41.921427, 52.828427, 42.671573);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].BezierCurveToAsync(53.578573, 43.421718, 54, 44.439134, 54, 45.5);
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].FillAsync();
        // Sends the frame and both rings for this context together.
        await _ctx[(int)CanvasContext.HydraulicPivot1Extra].EndBatchAsync();

    }

    #endregion
}
