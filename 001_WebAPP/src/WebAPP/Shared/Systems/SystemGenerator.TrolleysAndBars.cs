/*
 * Draws fixed shapes, each onto its own canvas context: five dark gray outlines, some with holes
 * and wheels, and eight blue bars made of two separate end pieces. Each method picks its context
 * by casting a CanvasContext value to an index into the shared _ctx collection. It then sets a
 * style and issues awaited path commands in order before filling. Coordinates are local to each
 * context, with the shape's top-left near (0, 0). Holes come from an inner subpath traced in the
 * opposite direction to its outer one, and extra BeginPathAsync calls keep separately filled
 * pieces apart.
 */
using Microsoft.AspNetCore.Components;
using WebApp.Support.Enums;

namespace WebApp.Shared.Systems;
public partial class SystemGenerator : ComponentBase
{
    /// <summary>
    /// Fills one dark gray frame about 122 wide and 74.5 tall, with walls 8 units thick. The outer
    /// outline and the inner cutout share a single path, so one FillAsync paints the frame and
    /// leaves its opening empty.
    /// </summary>
    private async Task DrawHydraulicPivot2Bottom()
    {
        // Groups every command up to the matching EndBatchAsync at the end of the method into one
        // batch on this context.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BeginBatchAsync();

        // The style is set before any drawing call, so the fill below is made with the DarkGray
        // style.
        await SetStyle(CanvasContext.HydraulicPivot2Bottom, CanvasStyle.DarkGray);

        // Clears any subpaths left on this context by an earlier draw, so the FillAsync below only
        // paints what follows.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BeginPathAsync();

        // Outer outline, traced counterclockwise on screen from the right edge. It runs across the
        // top to x 0, down the left side, along the bottom to x 110 and back up the right side.
        // The top-right corner is a rounded end about 15 units from (106.9973, 15.013): for
        // example (121.6943, 12.0136) is 14.697 across and 3 up from it, and sqrt(14.697² + 3²) ≈
        // 15.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].MoveToAsync(121.6943, 12.0136);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BezierCurveToAsync(120.268402, 5.029902, 114.125078, 0.01392, 106.9973, 0.0136);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BezierCurveToAsync(106.9402, 0.0136, 106.8846, 0.019, 106.8279, 0.0196);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BezierCurveToAsync(106.511308, -0.004097, 106.193466, -0.006102, 105.8766, 0.0136);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(41.9015, 0.0136);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(41.9015, 0d);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(0.0146, 0d);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(0.0146, 66.5134);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(0d, 66.5134);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(0d, 74.5134);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(110d, 74.5134);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(110d, 66.5134);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(109.9973, 66.5134);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(109.9973, 29.7122);
        // These two curves carry the outline from the outer face of the right wall at x 109.9973
        // round the rounded end to the exact start point, which closes this subpath.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BezierCurveToAsync(113.895399, 28.916339, 117.317688, 26.604561, 119.511302, 23.285429);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BezierCurveToAsync(121.704915, 19.966297, 122.490163, 15.911699, 121.6943, 12.0136);

        // Inner outline, traced clockwise on screen, the opposite way to the outer one. Under the
        // canvas default nonzero fill rule that makes it a hole. If its point order were reversed,
        // both subpaths would wind the same way and the whole frame would fill solid.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].MoveToAsync(8.0143, 66.5136);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(8.0143, 8d);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(35.7738, 8d);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(35.7738, 8.013);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(43.2484, 8.013);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(43.2484, 8.013);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(107.0912, 8.013);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(107.0912, 8.0178);
        // Round the rounded end, the inner edge keeps 7 units from (106.9973, 15.013). That part
        // of the wall is therefore 15 - 7 = 8 thick, like the straight walls.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BezierCurveToAsync(110.938275, 8.068165, 114.023149, 11.214733, 113.997335, 15.062051);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BezierCurveToAsync(113.971522, 18.909369, 110.844705, 22.014261, 106.9973, 22.013);
        // Blends the rounded end into the inner face of the right wall at about x 102, 8 units in
        // from the outer face at 109.9973.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].BezierCurveToAsync(104.2452, 22.013, 102.0202, 25.1947, 102.0084, 29.132);
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(101.9973, 29.1338);
        // The subpath stops at y 66.5134 without returning to its start. FillAsync closes it with
        // a straight edge back to (8.0143, 66.5136), which forms the top of the 8-unit bottom bar
        // running from y 66.5134 to 74.5134.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].LineToAsync(101.9973, 66.5134);

        // A single fill covers both subpaths; filling after the outer outline alone would paint a
        // solid block.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].FillAsync();

        // Closes the batch opened at the start of the method.
        await _ctx[(int)CanvasContext.HydraulicPivot2Bottom].EndBatchAsync();
    }

    /// <summary>
    /// Fills a dark gray ring in a 35 by 35 box, with both circles centred at (17.5, 17.5). The
    /// outer circle has radius 17.5 and the inner one radius 29.9444 - 17.5 = 12.4444, so the band
    /// is about 5.06 units wide. Each circle is built from six cubic Bezier segments.
    /// </summary>
    private async Task DrawPerforation()
    {
        await _ctx[(int)CanvasContext.Perforation].BeginBatchAsync();

        await SetStyle(CanvasContext.Perforation, CanvasStyle.DarkGray);

        await _ctx[(int)CanvasContext.Perforation].BeginPathAsync();

        // The outer circle starts at the top (17.5, 0) and runs counterclockwise on screen,
        // through the left, bottom and right sides back to the top.
        await _ctx[(int)CanvasContext.Perforation].MoveToAsync(17.5, 0);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(10.421911, -0, 4.040776, 4.263738, 1.332108, 10.80304);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(-1.376559, 17.342342, 0.120666, 24.869404, 5.125631, 29.874369);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(10.130596, 34.879334, 17.657658, 36.376559, 24.19696, 33.667892);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(30.736262, 30.959224, 35, 24.578089, 35, 17.5);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(35, 12.858711, 33.156255, 8.407518, 29.874369, 5.125631);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(26.592482, 1.843745, 22.141289, 0, 17.5, 0);

        // The inner circle starts at the bottom (17.5, 29.9444) and runs clockwise on screen,
        // opposite to the outer one. The nonzero fill therefore leaves its disc empty and only the
        // band is painted.
        await _ctx[(int)CanvasContext.Perforation].MoveToAsync(17.5, 29.9444);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(12.46671, 29.9444, 7.92903, 26.912419, 6.002874, 22.262266);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(4.076717, 17.612112, 5.141407, 12.259554, 8.70048, 8.70048);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(12.259554, 5.141407, 17.612112, 4.076717, 22.262266, 6.002874);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(26.912419, 7.92903, 29.9444, 12.46671, 29.9444, 17.5);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(29.944427, 20.800468, 28.633332, 23.965765, 26.299549, 26.299549);
        await _ctx[(int)CanvasContext.Perforation].BezierCurveToAsync(23.965765, 28.633332, 20.800468, 29.944427, 17.5, 29.9444);

        // Both circles must be in this one path for the inner one to cut the hole.
        await _ctx[(int)CanvasContext.Perforation].FillAsync();

        await _ctx[(int)CanvasContext.Perforation].EndBatchAsync();
    }

    /// <summary>
    /// Fills five dark gray pieces, each in its own path: two wheels of radius 5 centred on y 6 at
    /// x 9.0058 and 49.0058, an end piece outside each wheel, and a body between them with a ring
    /// hanging below it. The body and end pieces are cut back by curves of radius 8 about each
    /// wheel centre, leaving a 3-unit gap round every wheel.
    /// </summary>
    private async Task DrawTrolleyChetumal()
    {
        await _ctx[(int)CanvasContext.TrolleyChetumal].BeginBatchAsync();

        await SetStyle(CanvasContext.TrolleyChetumal, CanvasStyle.DarkGray);

        await _ctx[(int)CanvasContext.TrolleyChetumal].BeginPathAsync();

        // Full circle for the left wheel. With a sweep of 2π the arc covers the whole
        // circumference, whichever direction the last argument selects.
        await _ctx[(int)CanvasContext.TrolleyChetumal].ArcAsync(9.0058, 6, 5, 0, 2 * Math.PI, true);

        await _ctx[(int)CanvasContext.TrolleyChetumal].FillAsync();

        // A fresh path is needed before the next arc. Otherwise the arc would be joined by a
        // straight segment from the point where the previous circle ended, and the next FillAsync
        // would paint the previous wheel again.
        await _ctx[(int)CanvasContext.TrolleyChetumal].BeginPathAsync();

        await _ctx[(int)CanvasContext.TrolleyChetumal].ArcAsync(49.0058, 6, 5, 0, 2 * Math.PI, true);

        await _ctx[(int)CanvasContext.TrolleyChetumal].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyChetumal].BeginPathAsync();

        // Right end piece, from x 54.2851 to 58 and y 0 to 12. Its left side curves out to x
        // 57.005797 at y 6, following radius 8 about the right wheel centre: (54.2851, 12) is
        // 5.2793 across and 6 down from (49.0058, 6), and sqrt(5.2793² + 6²) ≈ 8.
        await _ctx[(int)CanvasContext.TrolleyChetumal].MoveToAsync(54.2851, 12);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(58, 12);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(58, 0);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(54.2851, 0);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(56.014169,1.51455, 57.005797, 3.701405, 57.005797, 6);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(57.005797, 8.298595, 56.014169, 10.48545, 54.2851, 12);

        await _ctx[(int)CanvasContext.TrolleyChetumal].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyChetumal].BeginPathAsync();

        // Left end piece, mirroring the right one. Its curved side reaches x 1.0058, which is 8
        // units left of the left wheel centre at 9.0058, and its straight edge lies at x 0.
        await _ctx[(int)CanvasContext.TrolleyChetumal].MoveToAsync(1.0058, 6);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(1.005304, 3.701297, 1.997022, 1.514246, 3.7265, 0);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(0, 12);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(3.7265, 12);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(1.997001, 10.48577, 1.005278, 8.298709, 1.0058, 6);

        await _ctx[(int)CanvasContext.TrolleyChetumal].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyChetumal].BeginPathAsync();

        // The body and the ring form one subpath. It runs along y 12 to the curved cut round the
        // right wheel, then left along y 0 to the cut round the left wheel, and back along y 12 to
        // x 25.0058. From there it drops down an 8-wide neck (x 25.0058 to 33.0058) into the ring
        // and ends where it began.
        await _ctx[(int)CanvasContext.TrolleyChetumal].MoveToAsync(33.0058, 13.3026);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(33.0058, 12);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(43.7265, 12);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(41.997431, 10.48545, 41.005803, 8.298595, 41.005803, 6);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(41.005803, 3.701405, 41.997431, 1.51455, 43.7265, 0);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(14.2851, 0);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(16.014169, 1.51455, 17.005797, 3.701405, 17.005797, 6);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(17.005797, 8.298595, 16.014169, 10.48545, 14.2851, 12);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(25.0058, 12);
        await _ctx[(int)CanvasContext.TrolleyChetumal].LineToAsync(25.0058, 13.3011);
        // Outer edge of the ring, about 26.36 units from (29, 39.365): for example (25.0058,
        // 13.3011) is about 4 across and 26.06 up from that centre. These four curves run
        // counterclockwise on screen: left, bottom, right, then back to the neck.
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(11.382452, 15.389641, 1.666741, 27.618965, 2.712751, 41.361726);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(3.758761, 55.104486, 15.21346, 65.722456, 28.995971, 65.725041);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(42.778481, 65.727625, 54.237161, 55.113951, 55.288325, 41.371584);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(56.339488, 27.629216, 46.628363, 15.396249, 33.0058, 13.3026);

        // Inner edge of the ring, with radius 57.73 - 39.365 = 18.365 about the same centre, so
        // the ring is about 8 units wide. It is drawn clockwise on screen from the bottom point,
        // so the nonzero fill leaves it empty.
        await _ctx[(int)CanvasContext.TrolleyChetumal].MoveToAsync(29, 57.73);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(21.572042, 57.73, 14.87549, 53.255501, 12.032943, 46.392958);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(9.190396, 39.530416, 10.761645, 31.631294, 16.014019, 26.378949);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(21.266393, 21.126603, 29.165524, 19.555397, 36.028051, 22.397981);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(42.890577, 25.240566, 47.36504, 31.937142, 47.365, 39.3651);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(47.365, 44.235792, 45.430118, 48.906991, 41.98601, 52.351081);
        await _ctx[(int)CanvasContext.TrolleyChetumal].BezierCurveToAsync(38.541902, 55.79517, 33.870692, 57.730027, 29, 57.73);

        // Fills the body, neck and ring together; the inner circle cuts a hole only because it
        // shares this path with the outline round it.
        await _ctx[(int)CanvasContext.TrolleyChetumal].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyChetumal].EndBatchAsync();
    }

    /// <summary>
    /// Fills a dark gray rectangular frame 110 wide, from y 19.8 to 72.5, with 8-unit walls and a
    /// carriage above it. It also fills two wheels of radius 5 at (35, 6) and (75, 6), with an end
    /// piece beside each. The frame is filled first, then each wheel and end piece in its own path.
    /// </summary>
    private async Task DrawTrolleyHuatulco1()
    {
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BeginBatchAsync();

        await SetStyle(CanvasContext.TrolleyHuatulco1, CanvasStyle.DarkGray);

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BeginPathAsync();

        // Outer outline, counterclockwise on screen. It goes up the right side to y 19.8, left
        // along the top to the 8-wide neck at x 51 to 59, and over the carriage between x 40.3 and
        // 69.7. It then comes back down the neck, on to x 0, down, across the bottom at y 72.5 and
        // up to the start.
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].MoveToAsync(110, 64.5);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(110, 19.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(59, 19.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(59, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(69.7, 12);
        // The carriage ends curve inwards round each wheel, staying about 8 units from its centre:
        // (69.7, 12) is 5.3 across and 6 down from (75, 6), and sqrt(5.3² + 6²) ≈ 8.
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BezierCurveToAsync(66.4, 9.1, 66.1, 4.1, 69, 0.7);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BezierCurveToAsync(69.2, 0.4, 69.5, 0.2, 69.7, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(40.3, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BezierCurveToAsync(43.6, 2.9, 43.9, 7.9, 41, 11.3);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BezierCurveToAsync(40.8, 11.6, 40.5, 11.8, 40.3, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(51, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(51, 19.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(0, 19.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(0, 27.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(0, 27.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(0, 64.5);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(0, 64.5);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(0, 72.5);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(110, 72.5);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(110, 64.5);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(110, 64.5);

        // Inner rectangle from (8, 27.8) to (102, 64.5), traced clockwise on screen, opposite to
        // the outer outline. The nonzero fill leaves it empty, so only walls 8 units thick remain:
        // 8 - 0, 27.8 - 19.8, 110 - 102 and 72.5 - 64.5.
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].MoveToAsync(102, 64.5);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(8, 64.5);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(8, 27.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(102, 27.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(102, 64.5);

        // Fills the frame and carriage with the rectangle cut out. This must happen before the
        // BeginPathAsync below, which discards these subpaths.
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BeginPathAsync();

        // Left wheel, a full circle of radius 5 set between the left end piece and the carriage.
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].ArcAsync(35, 6, 5, 0, 2 * Math.PI, true);

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BeginPathAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].ArcAsync(75, 6, 5, 0, 2 * Math.PI, true);

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BeginPathAsync();

        // Right end piece, from x 80.3 to 84 and y 0 to 12, with its inner side curving round the
        // right wheel about 8 units from (75, 6).
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].MoveToAsync(80.3, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(84, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(84, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(80.3, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BezierCurveToAsync(83.6, 2.9, 83.9, 7.9, 81, 11.3);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BezierCurveToAsync(80.8, 11.5, 80.5, 11.8, 80.3, 12);

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BeginPathAsync();

        // Left end piece, from x 26 to 29.7, the mirror of the right piece about x 55 (110 - 84 =
        // 26). Its curved side reaches x 27, which is 8 units left of the wheel centre at 35.
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].MoveToAsync(27, 6);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BezierCurveToAsync(27, 3.7, 28, 1.5, 29.7, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(26, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(26, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].LineToAsync(29.7, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco1].BezierCurveToAsync(28, 10.5, 27, 8.3, 27, 6);

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco1].EndBatchAsync();
    }

    /// <summary>
    /// Fills a dark gray frame 58 wide, from y 19.8 to 77.8, with 8-unit top and side walls and a
    /// rounded bottom. An 8-wide neck hangs it from a carriage on y 0 to 12. It also fills two
    /// wheels of radius 5 at (9, 6) and (49, 6), with an end piece beside each.
    /// </summary>
    private async Task DrawTrolleyHuatulco2()
    {
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BeginBatchAsync();

        await SetStyle(CanvasContext.TrolleyHuatulco2, CanvasStyle.DarkGray);

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BeginPathAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].ArcAsync(9, 6, 5, 0, 2 * Math.PI, true);

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BeginPathAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].ArcAsync(49, 6, 5, 0, 2 * Math.PI, true);

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BeginPathAsync();

        // Right end piece from x 54.3 to 58. The curve stops at (55, 11.3), and FillAsync closes
        // the piece with a straight edge back to (54.3, 12).
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].MoveToAsync(54.3, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(58, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(58, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(54.3, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(57.597444, 2.935038, 57.909991, 7.98043, 55, 11.3);

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BeginPathAsync();

        // Left end piece from x 0 to 3.7; its curved side reaches x 1, which is 8 units left of
        // the wheel centre at 9.
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].MoveToAsync(1, 6);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(1.002175, 3.706261, 1.984715, 1.522839, 3.7, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(0, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(3.7, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(1.984715, 10.477161, 1.002175, 8.293739, 1, 6);

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BeginPathAsync();

        // Outer outline of carriage, neck and frame, counterclockwise on screen. It starts on the
        // frame's top edge at x 33 and goes up the neck's right side, round the carriage and down
        // the neck's left side at x 25. It then runs along y 19.8 to x 0, down the left wall and
        // round the bottom.
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].MoveToAsync(33, 19.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(33, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(43.7, 12);
        // The carriage ends curve round each wheel about 8 units from its centre: (43.7, 12) is
        // 5.3 across and 6 down from (49, 6).
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(40.402556, 9.064962, 40.090009, 4.01957, 43, 0.7);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(43.207589, 0.442269, 43.442269, 0.207589, 43.7, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(14.3, 0);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(17.597444, 2.935038, 17.909991, 7.98043, 15, 11.3);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(14.792411, 11.557731, 14.557731, 11.792411, 14.3, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(25, 12);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(25, 19.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(0, 19.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(0, 49.8);
        // The bottom is two curves that meet at the lowest point, (28, 77.8).
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(0, 57.226062, 2.949992, 64.347971, 8.20101, 69.59899);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(13.452029, 74.850008, 20.573938, 77.8, 28, 77.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(28, 77.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(35.956495, 77.8, 43.587112, 74.639295, 49.213203, 69.013203);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(54.839295, 63.387112, 58, 55.756495, 58, 47.8);
        // The outline ends at (58, 19.8) without returning to (33, 19.8). The MoveToAsync below
        // starts a new subpath, and FillAsync closes this one with a straight edge along y 19.8
        // that forms the right part of the frame's top.
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(58, 19.8);

        // Inner opening, traced clockwise on screen, the opposite way to the outline, so the
        // nonzero fill leaves it empty. It runs from the right side at x 50, round the bottom and
        // up the left side at x 8 to y 27.8. FillAsync closes it from (50, 27.8) down to the
        // start.
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].MoveToAsync(50, 49.1793);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(49.999945, 61.177166, 40.273766, 70.903345, 28.2759, 70.9034);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(28.2759, 70.9034);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(22.898406, 70.903427, 17.741151, 68.767244, 13.93868, 64.964791);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].BezierCurveToAsync(10.136208, 61.162338, 8, 56.005094, 8, 50.6276);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(8, 27.8);
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].LineToAsync(50, 27.8);

        // Both subpaths must be in this one path for the opening to appear as a hole.
        await _ctx[(int)CanvasContext.TrolleyHuatulco2].FillAsync();

        await _ctx[(int)CanvasContext.TrolleyHuatulco2].EndBatchAsync();
    }

    //-------------------------- Bars -------------------------- Bars -------------------------- Bars ---------------

    private async Task DrawBarRegularH()
    {
        // Horizontal bar 516 wide and 48 tall, drawn as two end pieces. Each is an 8-wide upright
        // the full 48 high, with an 8-thick arm along y 20 to 28 pointing inwards. The arms stop
        // at x 178 and 338, leaving a 160-unit gap centred at 258, half of 516.
        await SetStyle(CanvasContext.BarRegularH, CanvasStyle.TuftsBlue);

        await _ctx[(int)CanvasContext.BarRegularH].BeginPathAsync();

        // Right end piece: upright from x 508 to 516, with its arm reaching left to x 338. The two
        // pieces do not overlap, so the direction each is traced in does not change the fill.
        await _ctx[(int)CanvasContext.BarRegularH].MoveToAsync(508, 0);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(508, 20);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(338, 20);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(338, 28);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(508, 28);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(508, 48);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(516, 48);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(516, 28);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(516, 20);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(516, 0);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(508, 0);

        // Left end piece: upright from x 0 to 8, with its arm reaching right to x 178; the last
        // LineToAsync returns to the start point.
        await _ctx[(int)CanvasContext.BarRegularH].MoveToAsync(178, 20);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(8, 20);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(8, 0);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(0, 20);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(0, 28);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(0, 48);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(8, 48);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(8, 28);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(178, 28);
        await _ctx[(int)CanvasContext.BarRegularH].LineToAsync(178, 20);

        // A single fill paints both end pieces, because both subpaths belong to this one path.
        await _ctx[(int)CanvasContext.BarRegularH].FillAsync();

        await _ctx[(int)CanvasContext.BarRegularH].EndBatchAsync();
    }

    /// <summary>
    /// Vertical form of the regular bar, 48 wide and 1016 tall. It has 8-thick crosspieces at the
    /// top (y 0 to 8) and bottom (y 1008 to 1016), each with an 8-wide stem along x 20 to 28
    /// running towards the middle. The stems end at y 428 and 588, a 160-unit gap centred at 508,
    /// half of 1016.
    /// </summary>
    private async Task DrawBarRegularV()
    {
        await SetStyle(CanvasContext.BarRegularV, CanvasStyle.TuftsBlue);

        await _ctx[(int)CanvasContext.BarRegularV].BeginPathAsync();

        // Top piece: a crosspiece across the full 48 width, with its stem running down to y 428.
        await _ctx[(int)CanvasContext.BarRegularV].MoveToAsync(28, 0);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(20, 0);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(0, 8);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(20, 8);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(20, 428);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(28, 428);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(28, 8);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(48, 8);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(48, 0);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(28, 0);

        // Bottom piece: a stem from y 588 down to the crosspiece at y 1008 to 1016.
        await _ctx[(int)CanvasContext.BarRegularV].MoveToAsync(28, 588);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(20, 588);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(20, 1008);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(0, 1008);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(0, 1016);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(20, 1016);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(28, 1016);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(48, 1016);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(48, 1008);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(28, 1008);
        await _ctx[(int)CanvasContext.BarRegularV].LineToAsync(28, 588);

        await _ctx[(int)CanvasContext.BarRegularV].FillAsync();

        await _ctx[(int)CanvasContext.BarRegularV].EndBatchAsync();
    }

    /// <summary>
    /// Shorter horizontal bar, 300 wide and 48 tall, built like DrawBarRegularH. It has 8-wide
    /// uprights at x 0 and 292, with arms along y 20 to 28 that stop at x 70 and 230. The gap is
    /// again 160 units, centred at 150, half of 300.
    /// </summary>
    private async Task DrawBarSmallH()
    {
        await SetStyle(CanvasContext.BarSmallH, CanvasStyle.TuftsBlue);

        await _ctx[(int)CanvasContext.BarSmallH].BeginPathAsync();

        // Here the left piece is drawn first, then the right one; the order of the two subpaths
        // does not affect the result.
        await _ctx[(int)CanvasContext.BarSmallH].MoveToAsync(70, 20);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(8, 20);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(8, 0);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(0, 20);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(0, 28);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(0, 48);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(8, 48);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(8, 28);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(70, 28);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(70, 20);

        await _ctx[(int)CanvasContext.BarSmallH].MoveToAsync(292, 0);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(292, 20);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(230, 20);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(230, 28);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(292, 28);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(292, 48);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(300, 48);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(300, 28);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(300, 20);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(300, 0);
        await _ctx[(int)CanvasContext.BarSmallH].LineToAsync(292, 0);

        await _ctx[(int)CanvasContext.BarSmallH].FillAsync();

        await _ctx[(int)CanvasContext.BarSmallH].EndBatchAsync();
    }

    /// <summary>
    /// Vertical bar 48 wide and 814.8 tall. It has crosspieces at y 0 to 8 and 806.8 to 814.8, with
    /// stems along x 20 to 28 ending at 327.4 and 487.4. That leaves a 160-unit gap centred at
    /// 407.4, half of 814.8.
    /// </summary>
    private async Task DrawBarSmallV()
    {
        await SetStyle(CanvasContext.BarSmallV, CanvasStyle.TuftsBlue);

        await _ctx[(int)CanvasContext.BarSmallV].BeginPathAsync();

        await _ctx[(int)CanvasContext.BarSmallV].MoveToAsync(48, 0);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(28, 0);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(20, 0);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(0, 8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(20, 8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(20, 327.4);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(28, 327.4);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(28, 8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(48, 8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(48, 0);

        // Bottom piece, traced from the top of the crosspiece up the stem's right side to y 487.4
        // and back down its left side.
        await _ctx[(int)CanvasContext.BarSmallV].MoveToAsync(28, 806.8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(28, 487.4);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(20, 487.4);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(20, 806.8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(0, 806.8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(0, 814.8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(20, 814.8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(28, 814.8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(48, 814.8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(48, 806.8);
        await _ctx[(int)CanvasContext.BarSmallV].LineToAsync(28, 806.8);

        await _ctx[(int)CanvasContext.BarSmallV].FillAsync();

        await _ctx[(int)CanvasContext.BarSmallV].EndBatchAsync();
    }

    /// <summary>
    /// Slanted bar 300 wide and 151.468 tall. Each end is an 8-wide upright 48 high: one at the
    /// top-left (x 0 to 8, y 0 to 48) and one at the bottom-right (x 292 to 300, y 103.468 to
    /// 151.468). Each arm falls 22.566 for every 62 across, a slope of about 0.364, roughly 20
    /// degrees.
    /// </summary>
    private async Task DrawBarSmallL()
    {
        await SetStyle(CanvasContext.BarSmallL, CanvasStyle.TuftsBlue);

        await _ctx[(int)CanvasContext.BarSmallL].BeginPathAsync();

        // Left arm: the top edge runs from (8, 19.857) to (70, 42.423) and the bottom edge from
        // (8, 28.37) to (70, 50.936). Measured vertically the arm is 8.513 thick, which is 8
        // divided by the cosine of the slope angle.
        await _ctx[(int)CanvasContext.BarSmallL].MoveToAsync(70, 42.423);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(8, 19.857);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(8, 0);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(0, 48);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(8, 48);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(8, 28.37);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(70, 50.936);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(70, 42.423);

        // The right arm lies on the same lines as the left one: from (70, 42.423) to (230,
        // 100.658) the top edge falls 58.235 over 160, the same slope. The two arms therefore read
        // as one slanted bar with a 160-unit horizontal gap.
        await _ctx[(int)CanvasContext.BarSmallL].MoveToAsync(292, 103.468);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(292, 123.224);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(230, 100.658);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(230, 109.171);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(292, 131.738);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(292, 151.468);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(300, 151.468);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(300, 103.468);
        await _ctx[(int)CanvasContext.BarSmallL].LineToAsync(292, 103.468);

        await _ctx[(int)CanvasContext.BarSmallL].FillAsync();

        await _ctx[(int)CanvasContext.BarSmallL].EndBatchAsync();
    }

    /// <summary>
    /// Mirror image of DrawBarSmallL about x 150, where every x becomes 300 - x. The uprights sit
    /// at the top-right and bottom-left, and the arms rise from left to right; for example (70,
    /// 42.423) in DrawBarSmallL becomes (230, 42.423) here.
    /// </summary>
    private async Task DrawBarSmallR()
    {
        await SetStyle(CanvasContext.BarSmallR, CanvasStyle.TuftsBlue);

        await _ctx[(int)CanvasContext.BarSmallR].BeginPathAsync();

        // Top-right piece: upright from x 292 to 300, with its arm reaching left and down to x
        // 230.
        await _ctx[(int)CanvasContext.BarSmallR].MoveToAsync(230, 42.423);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(292, 19.857);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(292, 0);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(300, 0);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(300, 48);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(292, 48);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(292, 28.37);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(230, 50.936);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(230, 42.423);

        // Bottom-left piece: upright from x 0 to 8 between y 103.468 and 151.468, with its arm
        // reaching right and up to x 70.
        await _ctx[(int)CanvasContext.BarSmallR].MoveToAsync(8, 103.468);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(8, 123.224);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(70, 100.658);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(70, 109.171);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(8, 131.738);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(8, 151.468);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(0, 151.468);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(0, 103.468);
        await _ctx[(int)CanvasContext.BarSmallR].LineToAsync(8, 103.468);

        await _ctx[(int)CanvasContext.BarSmallR].FillAsync();

        await _ctx[(int)CanvasContext.BarSmallR].EndBatchAsync();
    }

    /// <summary>
    /// Vertical bar 48 wide and 614.8 tall, 200 shorter than DrawBarSmallV. The stems end at y
    /// 227.4 and 387.4, a 160-unit gap centred at 307.4, half of 614.8.
    /// </summary>
    private async Task DrawBarSmallShortV()
    {
        await SetStyle(CanvasContext.BarSmallShortV, CanvasStyle.TuftsBlue);

        await _ctx[(int)CanvasContext.BarSmallShortV].BeginPathAsync();

        // The top piece starts at the bottom of the stem's left edge rather than at a corner, and
        // the subpath still ends on its start point.
        await _ctx[(int)CanvasContext.BarSmallShortV].MoveToAsync(20, 227.4);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(28, 227.4);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(28, 8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(48, 8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(48, 0);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(28, 0);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(20, 0);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(0, 8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(20, 8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(20, 227.4);

        // Bottom piece: a stem from y 387.4 down to the crosspiece at y 606.8 to 614.8.
        await _ctx[(int)CanvasContext.BarSmallShortV].MoveToAsync(28, 387.4);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(20, 387.4);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(20, 606.8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(0, 606.8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(0, 614.8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(20, 614.8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(28, 614.8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(48, 614.8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(48, 606.8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(28, 606.8);
        await _ctx[(int)CanvasContext.BarSmallShortV].LineToAsync(28, 387.4);

        await _ctx[(int)CanvasContext.BarSmallShortV].FillAsync();

        await _ctx[(int)CanvasContext.BarSmallShortV].EndBatchAsync();
    }

    /// <summary>
    /// Shortest vertical bar, 48 wide and 200.085 tall, with stems only about 12 long: y 8 to
    /// 20.043 at the top and 180.043 to 192.085 at the bottom. The 160-unit gap between them is
    /// centred near 100.04, half of 200.085.
    /// </summary>
    private async Task DrawBarSmallShortT()
    {
        await SetStyle(CanvasContext.BarSmallShortT, CanvasStyle.TuftsBlue);

        await _ctx[(int)CanvasContext.BarSmallShortT].BeginPathAsync();

        // In this method the bottom piece comes first; the subpath order makes no difference to
        // the filled result.
        await _ctx[(int)CanvasContext.BarSmallShortT].MoveToAsync(28, 180.043);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(20, 180.043);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(20, 192.085);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(0, 192.085);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(0, 200.085);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(20, 200.085);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(28, 200.085);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(48, 200.085);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(48, 192.085);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(28, 192.085);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(28, 180.043);

        // Top piece: a crosspiece at y 0 to 8 with a short stem down to y 20.043.
        await _ctx[(int)CanvasContext.BarSmallShortT].MoveToAsync(28, 0);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(20, 0);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(0, 0);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(0, 8);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(20, 8);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(20, 20.043);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(28, 20.043);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(28, 8);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(48, 8);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(48, 0);
        await _ctx[(int)CanvasContext.BarSmallShortT].LineToAsync(28, 0);

        await _ctx[(int)CanvasContext.BarSmallShortT].FillAsync();

        await _ctx[(int)CanvasContext.BarSmallShortT].EndBatchAsync();
    }
}
