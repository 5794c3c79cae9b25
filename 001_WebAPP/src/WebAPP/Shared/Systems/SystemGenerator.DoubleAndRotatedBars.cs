using System.Threading.Tasks;
using Blazor.Extensions.Canvas.Canvas2D;
using Microsoft.AspNetCore.Components;

namespace WebApp.Shared.Systems
{
    public partial class SystemGenerator : ComponentBase
    {
        // Bar Regular Double
        private async Task DrawBarRegularDouble()
        {
            // SetStyle takes a CanvasContext value, but the drawing calls use the hard-coded index
            // 45. The two are paired by hand, one index per method from 45 to 53. No scale factor
            // is applied here, so the millimetre values go to the canvas as they are. This profile
            // spans x 0 to 1032 and y 0 to 48, and y grows downward.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarRegularDouble, WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (434 mm, 20 mm)

            // 1. Left bar, top edge
            await _ctx[45].BeginPathAsync();
            // The bar starts at the inner face of the left end plate (x = 8) and is 426 long, so
            // its free end is at 8 + 426 = 434.
            await _ctx[45].MoveToAsync(426.0 + 8.0, 20.0);               // (434, 20)
            // Going back from 434 by the bar length lands on x = 8, the end plate's inner face.
            await _ctx[45].LineToAsync(426.0 + 8.0 - 426.0, 20.0);       // (8, 20)

            // 2. Left end, upper part
            await _ctx[45].LineToAsync(8.0, 0.0);                        // (8, 0)
            await _ctx[45].LineToAsync(0.0, 0.0);                        // (0, 0)
            await _ctx[45].LineToAsync(0.0, 20.0);                       // (0, 20)

            // 3. Left end, lower part and bottom edge
            await _ctx[45].LineToAsync(0.0, 28.0);                       // (0, 28)
            // Points along one straight edge, (0,0) to (0,20) to (0,28) to (0,48), add no area.
            // They only mark where the 8-thick bar (y 20 to 28) meets the 48-high end plate.
            await _ctx[45].LineToAsync(0.0, 48.0);                       // (0, 48)
            await _ctx[45].LineToAsync(8.0, 48.0);                       // (8, 48)
            await _ctx[45].LineToAsync(8.0, 28.0);                       // (8, 28)
            await _ctx[45].LineToAsync(434.0, 28.0);                     // (434, 28)
            // This subpath ends where it started, so the implicit close on fill adds no edge.
            await _ctx[45].LineToAsync(434.0, 20.0);                     // (434, 20)

            // 4. Right bar, top edge
            await _ctx[45].MoveToAsync(1024.0, 0.0);                     // (1024, 0)
            // The right bar is a second subpath, filled with the left one by the single FillAsync
            // below. The two do not overlap, so the fill rule and winding direction make no
            // difference. The right bar runs 598 to 1024, also 426 long, leaving a 164 gap.
            await _ctx[45].LineToAsync(1024.0, 20.0);                    // (1024, 20)
            await _ctx[45].LineToAsync(598.0, 20.0);                     // (598, 20)

            // 5. Right bar, bottom edge and right end
            await _ctx[45].LineToAsync(598.0, 28.0);                     // (598, 28)
            await _ctx[45].LineToAsync(1024.0, 28.0);                    // (1024, 28)
            await _ctx[45].LineToAsync(1024.0, 48.0);                    // (1024, 48)
            // The right end plate spans x 1024 to 1032, matching the left one at 0 to 8.
            await _ctx[45].LineToAsync(1032.0, 48.0);                    // (1032, 48)
            await _ctx[45].LineToAsync(1032.0, 28.0);                    // (1032, 28)
            await _ctx[45].LineToAsync(1032.0, 20.0);                    // (1032, 20)
            await _ctx[45].LineToAsync(1032.0, 0.0);                     // (1032, 0)
            await _ctx[45].LineToAsync(1024.0, 0.0);                     // (1024, 0)

            // 6. Close path and fill
            await _ctx[45].FillAsync();
            // FillAsync closes every open subpath by itself, so no ClosePathAsync call is made.
            // EndBatchAsync stays after the fill so the fill is part of the batch it ends.
            await _ctx[45].EndBatchAsync();
        }

        // Bar Small R-Rotated
        private async Task DrawBarSmallRRotated()
        {
            // Two upright stems, 8 wide (x 19.921 to 27.921), each capped by an end plate turned
            // by about 20°. The plate is the 48 × 8 end of the straight bars rotated. Its sides
            // give √(45.105² + 16.417²) = 48 and √(2.736² + 7.518²) = 8, and atan(16.417 / 45.105)
            // ≈ 20°.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarSmallRRotated, WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (47.841 mm, 7.518 mm)
            // Do the top Bar

            // 1. Top end
            await _ctx[46].BeginPathAsync();
            await _ctx[46].MoveToAsync(47.841, 7.518);              // (47.841, 7.518)
            await _ctx[46].LineToAsync(45.105, 0.0);                // (45.105, 0.000)
            await _ctx[46].LineToAsync(0.0, 16.417);                // (0.000, 16.417)
            await _ctx[46].LineToAsync(2.736, 23.935);              // (2.736, 23.935)

            // 2. Notch Vertical Middle -> Top
            await _ctx[46].LineToAsync(19.921, 17.68);              // (19.921, 17.68)
            // The top stem ends at y 335.396 and the bottom one starts at 495.396, a 160 gap.
            await _ctx[46].LineToAsync(19.921, 335.396);            // (19.921, 335.396)

            // 3. Notch Horizontal Top -> Middle
            await _ctx[46].LineToAsync(27.921, 335.396);            // (27.921, 335.396)

            // 4. Notch Vertical Top -> Middle
            await _ctx[46].LineToAsync(27.921, 14.768);             // (27.921, 14.768)

            // 5. Back to the starting point
            await _ctx[46].LineToAsync(47.841, 7.518);              // (47.841, 7.518)

            // Do the bottom Bar

            // 1. Bottom end
            await _ctx[46].MoveToAsync(45.105, 806.858);            // (45.105, 806.858)
            // The bottom plate is the top plate moved down by 806.858. For example, (45.105, 0)
            // becomes (45.105, 806.858) and (2.736, 23.935) becomes (2.736, 830.793). The stem
            // meets its inner edge at 813.113 and 816.025, by the same slope.
            await _ctx[46].LineToAsync(27.921, 813.113);            // (27.921, 813.113)

            // 2. Notch Vertical Middle -> Bottom
            await _ctx[46].LineToAsync(27.921, 495.396);            // (27.921, 495.396)
            await _ctx[46].LineToAsync(19.921, 495.396);            // (19.921, 495.396)

            // 3. Notch Horizontal Bottom -> Middle
            await _ctx[46].LineToAsync(19.921, 816.025);            // (19.921, 816.025)

            // 4. Notch Vertical Bottom -> Middle
            await _ctx[46].LineToAsync(0.0, 823.275);               // (0.000, 823.275)
            await _ctx[46].LineToAsync(2.736, 830.793);             // (2.736, 830.793)

            // 5. Back to the bottom starting point
            await _ctx[46].LineToAsync(47.841, 814.376);            // (47.841, 814.376)
            // Both subpaths return to their own start explicitly, so the implicit close on fill
            // adds nothing.
            await _ctx[46].LineToAsync(45.105, 806.858);            // (45.105, 806.858)

            // 6. Close path and fill
            await _ctx[46].FillAsync();
            await _ctx[46].EndBatchAsync();
        }

        // Bar Small T-Shape Double
        private async Task DrawBarSmallTDouble()
        {
            // This is the DrawBarRegularDouble layout at a smaller size. The 48 × 8 end plates sit
            // at x 0 to 8 and 592 to 600. The bars are 212 long (8 to 220 and 380 to 592), with a
            // 160 gap.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarSmallTDouble, WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (220 mm, 20 mm)

            // 1. Left bar, top edge
            await _ctx[47].BeginPathAsync();
            await _ctx[47].MoveToAsync(220, 20);                // (220, 20)
            await _ctx[47].LineToAsync(8, 20);                  // (8, 20)

            // 2. Left end, upper part
            await _ctx[47].LineToAsync(8, 0);                   // (8, 0)
            await _ctx[47].LineToAsync(0, 0);                   // (0, 0)
            await _ctx[47].LineToAsync(0, 20);                  // (0, 20)

            // 3. Left end, lower part and bottom edge
            await _ctx[47].LineToAsync(0, 20 + 8);              // (0, 28)
            await _ctx[47].LineToAsync(0, 20 + 8 + 20);         // (0, 48)
            await _ctx[47].LineToAsync(8, 20 + 8 + 20);         // (8, 48)
            await _ctx[47].LineToAsync(8, 20 + 8);              // (8, 28)
            await _ctx[47].LineToAsync(220, 20 + 8);            // (220, 28)
            await _ctx[47].LineToAsync(220, 20);                // (220, 20)

            // 4. Right bar, top edge
            await _ctx[47].MoveToAsync(592, 0);                 // (592, 0)
            await _ctx[47].LineToAsync(592, 0 + 20);            // (592, 20)
            await _ctx[47].LineToAsync(380, 0 + 20);            // (380, 20)

            // 5. Right bar, bottom edge and right end
            await _ctx[47].LineToAsync(380, 0 + 20 + 8);        // (380, 28)
            await _ctx[47].LineToAsync(592, 0 + 20 + 8);        // (592, 28)
            await _ctx[47].LineToAsync(592, 0 + 20 + 8 + 20);   // (592, 48)
            await _ctx[47].LineToAsync(600, 0 + 20 + 8 + 20);   // (600, 48)
            await _ctx[47].LineToAsync(600, 0 + 20 + 8);        // (600, 28)
            await _ctx[47].LineToAsync(600, 0 + 20);            // (600, 20)
            await _ctx[47].LineToAsync(600, 0);                 // (600, 0)
            // Returning to (592, 0) closes the right subpath explicitly.
            await _ctx[47].LineToAsync(592, 0);                 // (592, 0)

            // 6. Close path and fill
            await _ctx[47].FillAsync();
            await _ctx[47].EndBatchAsync();
        }

        // Bar Small T-Shape Triple
        private async Task DrawBarSmallTTriple()
        {
            // Total width is 900. The left piece runs 8 to 370 from an end plate at 0 to 8. After
            // a 160 gap, the right piece runs 530 to 892 and ends in a plate at 892 to 900. The
            // extra points on the top and bottom edges lie on the same lines and add no area.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarSmallTTriple, WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (687.3 mm, 20 mm)
            // Do the right part first

            // 1. Top edge towards the middle
            await _ctx[48].BeginPathAsync();
            await _ctx[48].MoveToAsync(687.3, 20);                  // (687.3, 20)
            await _ctx[48].LineToAsync(680, 20);                    // (680, 20)
            await _ctx[48].LineToAsync(530, 20);                    // (530, 20)
            await _ctx[48].LineToAsync(530, 28);                    // (530, 28)

            // 2. Bottom edge towards the right end
            await _ctx[48].LineToAsync(680, 28);                    // (680, 28)
            await _ctx[48].LineToAsync(687.3, 28);                  // (687.3, 28)
            await _ctx[48].LineToAsync(830, 28);                    // (830, 28)
            await _ctx[48].LineToAsync(836.8, 28);                  // (836.8, 28)
            await _ctx[48].LineToAsync(892, 28);                    // (892, 28)

            // 3. Right end
            await _ctx[48].LineToAsync(892, 48);                    // (892, 48)
            await _ctx[48].LineToAsync(900, 48);                    // (900, 48)
            await _ctx[48].LineToAsync(900, 28);                    // (900, 28)
            await _ctx[48].LineToAsync(900, 20);                    // (900, 20)
            await _ctx[48].LineToAsync(900, 0);                     // (900, 0)
            await _ctx[48].LineToAsync(892, 0);                     // (892, 0)
            await _ctx[48].LineToAsync(892, 20);                    // (892, 20)

            // 4. Top edge back
            await _ctx[48].LineToAsync(836.8, 20);                  // (836.8, 20)
            // The path stops at (830, 20), and the fill's implicit close runs along y = 20 back to
            // the start at (687.3, 20). That closing segment is the only top edge between 687.3
            // and 830, so the start and this last point must stay on y = 20.
            await _ctx[48].LineToAsync(830, 20);                    // (830, 20)

            // Do the left part next

            // 1. Top edge towards the left end
            await _ctx[48].MoveToAsync(370, 20);
            await _ctx[48].LineToAsync(220, 20);
            await _ctx[48].LineToAsync(187.6, 20);
            await _ctx[48].LineToAsync(70, 20);
            await _ctx[48].LineToAsync(26.9, 20);
            await _ctx[48].LineToAsync(8, 20);

            // 2. Left end
            await _ctx[48].LineToAsync(8, 0);
            await _ctx[48].LineToAsync(0, 0);
            await _ctx[48].LineToAsync(0, 20);
            await _ctx[48].LineToAsync(0, 20 + 8);
            await _ctx[48].LineToAsync(0, 20 + 8 + 20);
            await _ctx[48].LineToAsync(8, 20 + 8 + 20);
            await _ctx[48].LineToAsync(8, 20 + 8);

            // 3. Bottom edge back
            await _ctx[48].LineToAsync(26.9, 20 + 8);
            await _ctx[48].LineToAsync(70, 20 + 8);
            await _ctx[48].LineToAsync(187.6, 20 + 8);
            await _ctx[48].LineToAsync(220, 20 + 8);
            // The last point sits straight below the start at (370, 20), so the closing segment on
            // fill is this piece's free end at x = 370.
            await _ctx[48].LineToAsync(370, 20 + 8);

            // 4. Close path and fill
            await _ctx[48].FillAsync();
            await _ctx[48].EndBatchAsync();
        }

        // Bar Small T-Shape Quadruple
        private async Task DrawBarSmallTQuadruple()
        {
            // Total width is 1200: a left piece from 0 to 520, a 160 gap, then a right piece from
            // 680 to 1200. Each piece has an 8-wide, 48-high end plate.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarSmallTQuadruple,
                    WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (520 mm, 20 mm)
            // Do the left part first

            // 1. Top edge towards the left end
            await _ctx[49].BeginPathAsync();
            await _ctx[49].MoveToAsync(520, 20);                    // (520, 20)
            await _ctx[49].LineToAsync(370, 20);                    // (370, 20)
            await _ctx[49].LineToAsync(220, 20);                    // (220, 20)
            await _ctx[49].LineToAsync(200.7, 20);                  // (200.7, 20)
            await _ctx[49].LineToAsync(187.6, 20);                  // (187.6, 20)
            await _ctx[49].LineToAsync(70, 20);                     // (70, 20)
            await _ctx[49].LineToAsync(26.9, 20);                   // (26.9, 20)
            await _ctx[49].LineToAsync(8, 20);                      // (8, 20)

            // 2. Left end
            await _ctx[49].LineToAsync(8, 0);                       // (8, 0)
            await _ctx[49].LineToAsync(0, 0);                       // (0, 0)
            await _ctx[49].LineToAsync(0, 20);                      // (0, 20)
            await _ctx[49].LineToAsync(0, 20 + 8);                  // (0, 28)
            await _ctx[49].LineToAsync(0, 20 + 8 + 20);             // (0, 48)
            await _ctx[49].LineToAsync(8, 20 + 8 + 20);             // (8, 48)
            await _ctx[49].LineToAsync(8, 20 + 8);                  // (8, 28)

            // 3. Bottom edge back
            await _ctx[49].LineToAsync(26.9, 20 + 8);               // (26.9, 28)
            await _ctx[49].LineToAsync(70, 20 + 8);                 // (70, 28)
            await _ctx[49].LineToAsync(187.6, 20 + 8);              // (187.6, 28)
            await _ctx[49].LineToAsync(200.7, 20 + 8);              // (200.7, 28)
            await _ctx[49].LineToAsync(220, 20 + 8);                // (220, 28)
            await _ctx[49].LineToAsync(370, 20 + 8);                // (370, 28)
            // This point is straight below the start at (520, 20), so the implicit close forms the
            // free end at x = 520.
            await _ctx[49].LineToAsync(520, 20 + 8);                // (520, 28)

            // Do the right part next

            // 4. Top edge towards the middle
            await _ctx[49].MoveToAsync(1192, 0);                    // (1192, 0)
            // The right subpath starts at the top of the right plate's inner face, (1192, 0).
            await _ctx[49].LineToAsync(1192, 20);                   // (1192, 20)
            await _ctx[49].LineToAsync(1136.8, 20);                 // (1136.8, 20)
            await _ctx[49].LineToAsync(1130, 20);                   // (1130, 20)
            await _ctx[49].LineToAsync(987.3, 20);                  // (987.3, 20)
            await _ctx[49].LineToAsync(984, 20);                    // (984, 20)
            await _ctx[49].LineToAsync(980, 20);                    // (980, 20)
            await _ctx[49].LineToAsync(830, 20);                    // (830, 20)
            await _ctx[49].LineToAsync(680, 20);                    // (680, 20)
            await _ctx[49].LineToAsync(680, 20 + 8);                // (680, 28)

            // 5. Bottom edge towards the right end
            await _ctx[49].LineToAsync(830, 20 + 8);                // (830, 28)
            await _ctx[49].LineToAsync(980, 20 + 8);                // (980, 28)
            await _ctx[49].LineToAsync(984, 20 + 8);                // (984, 28)
            await _ctx[49].LineToAsync(987.3, 20 + 8);              // (987.3, 28)
            await _ctx[49].LineToAsync(1130, 20 + 8);               // (1130, 28)
            await _ctx[49].LineToAsync(1136.8, 20 + 8);             // (1136.8, 28)
            await _ctx[49].LineToAsync(1192, 20 + 8);               // (1192, 28)

            // 6. Right end
            await _ctx[49].LineToAsync(1192, 20 + 8 + 20);          // (1192, 48)
            await _ctx[49].LineToAsync(1200, 20 + 8 + 20);          // (1200, 48)
            await _ctx[49].LineToAsync(1200, 20 + 8);               // (1200, 28)
            await _ctx[49].LineToAsync(1200, 20);                   // (1200, 20)
            // The path stops at (1200, 0), and the implicit close back to (1192, 0) is the right
            // plate's top edge. Both points must stay on y = 0.
            await _ctx[49].LineToAsync(1200, 0);                    // (1200, 0)

            // 7. Close path and fill
            await _ctx[49].FillAsync();
            await _ctx[49].EndBatchAsync();
        }

        // Bar Small L-Rotated Double
        private async Task DrawBarSmallLRotatedDouble()
        {
            // Both bars slope at about 20°. From (372, 152.3) to (592, 232.4) the step is 80.1 /
            // 220 ≈ 0.364 = tan 20°. Measured vertically, the 8-thick bar is 8 / cos 20° ≈ 8.5,
            // which is the step from 152.3 to 160.8 and from 19.9 to 28.4. The end plates stay
            // upright, 8 wide and 48 high.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarSmallLRotatedDouble, WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (372 mm, 152.3 mm)
            await _ctx[50].BeginPathAsync();

            // 1. Right bar, upper sloped edge
            await _ctx[50].MoveToAsync(372, 152.3);                 // (372mm, 152.3mm)
            // A point moved along a sloped edge must keep y = y0 + 0.364 × (x − x0), or the bar's
            // edges stop being parallel. For example, 152.3 + 0.364 × 158 ≈ 209.8.
            await _ctx[50].LineToAsync(530, 209.8);                 // (530mm, 209.8mm)
            await _ctx[50].LineToAsync(530, 209.8);                 // (530mm, 209.8mm)
            await _ctx[50].LineToAsync(592, 232.4);                 // (592mm, 232.4mm)

            // 2. Right end
            await _ctx[50].LineToAsync(592, 212.6);                 // (592mm, 212.6mm)
            await _ctx[50].LineToAsync(600, 212.6);                 // (600mm, 212.6mm)
            await _ctx[50].LineToAsync(600, 260.6);                 // (600mm, 260.6mm)
            await _ctx[50].LineToAsync(592, 260.6);                 // (592mm, 260.6mm)
            await _ctx[50].LineToAsync(592, 240.9);                 // (592mm, 240.9mm)

            // 3. Right bar, lower sloped edge
            await _ctx[50].LineToAsync(561.2, 229.7);               // (561.2mm, 229.7mm)
            await _ctx[50].LineToAsync(561.2, 229.7);               // (561.2mm, 229.7mm)
            // This point is straight below the start at (372, 152.3), so the implicit close on
            // fill is the right bar's free end, 8.5 tall.
            await _ctx[50].LineToAsync(372, 160.8);                 // (372mm, 160.8mm)

            // 4. Left end, upper part
            await _ctx[50].MoveToAsync(8, 0.0);                     // (8mm, 0mm)
            // The second subpath holds the left plate and bar. The left bar ends at x = 212, 160
            // short of the right bar's start at 372.
            await _ctx[50].LineToAsync(8, 19.9);                    // (8mm, 19.9mm)

            // 5. Left bar, upper sloped edge
            await _ctx[50].LineToAsync(18.1, 23.5);                 // (18.1mm, 23.5mm)
            await _ctx[50].LineToAsync(18.1, 23.5);                 // (18.1mm, 23.5mm)
            await _ctx[50].LineToAsync(212, 94.1);                  // (212mm, 94.1mm)
            await _ctx[50].LineToAsync(212, 102.6);                 // (212mm, 102.6mm)

            // 6. Left bar, lower sloped edge
            await _ctx[50].LineToAsync(70, 50.9);                   // (70mm, 50.9mm)
            await _ctx[50].LineToAsync(70, 50.9);                   // (70mm, 50.9mm)
            await _ctx[50].LineToAsync(8, 28.4);                    // (8mm, 28.4mm)

            // 7. Left end, lower part
            await _ctx[50].LineToAsync(8, 48);                      // (8mm, 48mm)
            await _ctx[50].LineToAsync(0.0, 48);                    // (0mm, 48mm)
            // The path ends at (0, 0), and the implicit close back to (8, 0) is the plate's top
            // edge.
            await _ctx[50].LineToAsync(0.0, 0.0);                   // (0mm, 0mm)

            // 8. Close path and fill
            await _ctx[50].FillAsync();
            await _ctx[50].EndBatchAsync();
        }

        // Bar Small R-Rotated Double
        // Mirror image of Bar Small L-Rotated Double
        private async Task DrawBarSmallRRotatedDouble()
        {
            // Every x here is 600 − x of the matching point in DrawBarSmallLRotatedDouble, with y
            // unchanged. For example, 372 becomes 228, 561.2 becomes 38.8 and 18.1 becomes 581.9.
            // A change to one profile has to be carried into the other this way.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarSmallRRotatedDouble, WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (228 mm, 152.3 mm)
            await _ctx[51].BeginPathAsync();

            // 1. Left bar, upper sloped edge
            await _ctx[51].MoveToAsync(228, 152.3);                 // (228mm, 152.3mm)
            await _ctx[51].LineToAsync(70, 209.8);                  // (70mm, 209.8mm)
            await _ctx[51].LineToAsync(70, 209.8);                  // (70mm, 209.8mm)
            await _ctx[51].LineToAsync(8, 232.4);                   // (8mm, 232.4mm)

            // 2. Left end
            await _ctx[51].LineToAsync(8, 212.6);                   // (8mm, 212.6mm)
            await _ctx[51].LineToAsync(0.0, 212.6);                 // (0mm, 212.6mm)
            await _ctx[51].LineToAsync(0.0, 260.6);                 // (0mm, 260.6mm)
            await _ctx[51].LineToAsync(8, 260.6);                   // (8mm, 260.6mm)
            await _ctx[51].LineToAsync(8, 240.9);                   // (8mm, 240.9mm)

            // 3. Left bar, lower sloped edge
            await _ctx[51].LineToAsync(38.8, 229.7);                // (38.8mm, 229.7mm)
            await _ctx[51].LineToAsync(38.8, 229.7);                // (38.8mm, 229.7mm)
            // This point is below the start at (228, 152.3), so the implicit close is the left
            // bar's free end.
            await _ctx[51].LineToAsync(228, 160.8);                 // (228mm, 160.8mm)

            // 4. Right end, upper part
            await _ctx[51].MoveToAsync(592, 0.0);                   // (592mm, 0mm)
            await _ctx[51].LineToAsync(592, 19.9);                  // (592mm, 19.9mm)

            // 5. Right bar, upper sloped edge
            await _ctx[51].LineToAsync(581.9, 23.5);                // (581.9mm, 23.5mm)
            await _ctx[51].LineToAsync(581.9, 23.5);                // (581.9mm, 23.5mm)
            await _ctx[51].LineToAsync(388, 94.1);                  // (388mm, 94.1mm)
            await _ctx[51].LineToAsync(388, 102.6);                 // (388mm, 102.6mm)

            // 6. Right bar, lower sloped edge
            await _ctx[51].LineToAsync(530, 50.9);                  // (530mm, 50.9mm)
            await _ctx[51].LineToAsync(530, 50.9);                  // (530mm, 50.9mm)
            await _ctx[51].LineToAsync(592, 28.4);                  // (592mm, 28.4mm)

            // 7. Right end, lower part
            await _ctx[51].LineToAsync(592, 48);                    // (592mm, 48mm)
            await _ctx[51].LineToAsync(600, 48);                    // (600mm, 48mm)
            // The implicit close from (600, 0) back to (592, 0) is the right plate's top edge.
            await _ctx[51].LineToAsync(600, 0.0);                   // (600mm, 0mm)

            // 8. Close path and fill
            await _ctx[51].FillAsync();
            await _ctx[51].EndBatchAsync();
        }

        // Bar Regular H-Rotated
        private async Task DrawBarRegularHRotated()
        {
            // The double T stands upright here. Each T is a 48 × 8 plate (x 0 to 48) with an
            // 8-wide stem (x 20 to 28) that is 170 long. The upper stem runs y 8 to 178 and the
            // lower one 338 to 508, a 160 gap; overall height is 516.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarRegularHRotated, WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (0 mm, 8 mm)
            await _ctx[52].BeginPathAsync();

            // upper part first

            // 1. Notch horizontal edge at upper half-length
            await _ctx[52].MoveToAsync(0, 8);                       // (0mm, 8mm)
            await _ctx[52].LineToAsync(20, 8);                      // (20mm, 8mm)
            // 8 + 170 is the plate thickness plus the stem length.
            await _ctx[52].LineToAsync(20, 8 + 170);                // (20mm, 178mm)

            // 2. Notch vertical edge at upper half-length
            await _ctx[52].LineToAsync(28, 8 + 170);                // (28mm, 178mm)
            await _ctx[52].LineToAsync(28, 8);                      // (28mm, 8mm)

            // 3. Notch horizontal edge at upper half-length
            await _ctx[52].LineToAsync(48, 8);                      // (48mm, 8mm)
            await _ctx[52].LineToAsync(48, 0);                      // (48mm, 0mm)
            await _ctx[52].LineToAsync(28, 0);                      // (28mm, 0mm)
            await _ctx[52].LineToAsync(20, 0);                      // (20mm, 0mm)

            // 4. Notch horizontal edge at upper half-length, reverse, closed by default
            await _ctx[52].LineToAsync(0, 0);                       // (0mm, 0mm)

            // lower part next

            // 1. Inner edge of lower notch
            await _ctx[52].MoveToAsync(20, 338);                    // (20mm, 338mm)
            // The lower subpath starts at the stem's free end and finishes at (28, 338). The
            // implicit close on fill draws that end along y = 338.
            await _ctx[52].LineToAsync(20, 508);                    // (20mm, 508mm)
            await _ctx[52].LineToAsync(0, 508);                     // (0mm, 508mm)
            await _ctx[52].LineToAsync(0, 516);                     // (0mm, 516mm)
            await _ctx[52].LineToAsync(20, 516);                    // (20mm, 516mm)

            // 2. End of outer edge of lower notch
            await _ctx[52].LineToAsync(28, 516);                    // (28mm, 516mm)
            await _ctx[52].LineToAsync(48, 516);                    // (48mm, 516mm)
            await _ctx[52].LineToAsync(48, 508);                    // (48mm, 508mm)
            await _ctx[52].LineToAsync(28, 508);                    // (28mm, 508mm)

            // 3. Long edge of lower notch
            await _ctx[52].LineToAsync(28, 338);                    // (28mm, 338mm)

            // 4. Close path and fill
            await _ctx[52].FillAsync();
            await _ctx[52].EndBatchAsync();
        }

        // Bar Regular V-Rotated
        private async Task DrawBarRegularVRotated()
        {
            // Bars of 420 (8 to 428 and 588 to 1008) run between 8-wide, 48-high end plates, with
            // a 160 gap; overall width is 1016.
            await SetStyle(WebApp.Support.Enums.CanvasContext.BarRegularVRotated, WebApp.Support.Enums.CanvasStyle.TuftsBlue);

            // DESIGN: STARTING POINT = (0 mm, 20 mm)
            await _ctx[53].BeginPathAsync();

            // Left part first

            // 1. Left end, lower part
            await _ctx[53].MoveToAsync(0 - 0, 20);          // (0 mm, 20 mm)
            await _ctx[53].LineToAsync(0 - 0, 20 + 8);      // (0 mm, 28 mm)
            await _ctx[53].LineToAsync(0 - 0, 20 + 8 + 20); // (0 mm, 48 mm)
            await _ctx[53].LineToAsync(0 + 8, 20 + 8 + 20); // (8 mm, 48 mm)
            await _ctx[53].LineToAsync(0 + 8, 20 + 8);      // (8 mm, 28 mm)

            // 2. Bottom and top edges
            await _ctx[53].LineToAsync(428, 20 + 8);        // (428 mm, 28 mm)
            await _ctx[53].LineToAsync(428, 20);            // (428 mm, 20 mm)
            await _ctx[53].LineToAsync(0 + 8, 20);          // (8 mm, 20 mm)

            // 3. Left end, upper part
            await _ctx[53].LineToAsync(0 + 8, 0);           // (8 mm, 0 mm)
            // The path ends at (0, 0), and the implicit close back to (0, 20) completes the
            // plate's outer face.
            await _ctx[53].LineToAsync(0, 0);               // (0 mm, 0 mm)

            // Right part next

            // 1. Bottom edge
            await _ctx[53].MoveToAsync(588, 20);            // (588 mm, 20 mm)
            // This subpath never draws the right bar's top edge explicitly. It stops at (1008,
            // 20), and the fill's implicit close back to (588, 20) supplies that whole 420-long
            // edge. The start and end must stay on y = 20.
            await _ctx[53].LineToAsync(588, 28);            // (588 mm, 28 mm)
            await _ctx[53].LineToAsync(1008, 28);           // (1008 mm, 28 mm)

            // 2. Right end
            await _ctx[53].LineToAsync(1008, 48);           // (1008 mm, 48 mm)
            await _ctx[53].LineToAsync(1008 + 8, 48);       // (1016 mm, 48 mm)
            await _ctx[53].LineToAsync(1008 + 8, 28);       // (1016 mm, 28 mm)
            await _ctx[53].LineToAsync(1008 + 8, 20);       // (1016 mm, 20 mm)
            await _ctx[53].LineToAsync(1008 + 8, 0);        // (1016 mm, 0 mm)
            await _ctx[53].LineToAsync(1008, 0);            // (1008 mm, 0 mm)
            await _ctx[53].LineToAsync(1008, 20);           // (1008 mm, 20 mm)

            // Fill the path in
            await _ctx[53].FillAsync();
            // FillAsync closes both subpaths without a ClosePathAsync call, and EndBatchAsync
            // stays last.
            await _ctx[53].EndBatchAsync();
        }
    }
}
