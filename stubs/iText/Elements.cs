// Stand-in for iText 7's layout elements (iText.Layout.Element): paragraphs of styled text with tabs, tables with
// spanning cells, images, line separators and page breaks. Each element measures itself for a width and draws
// itself on a page canvas; Document flows them down the pages.
using iText.IO.Font;
using iText.IO.Font.Otf;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Layout.Borders;
using iText.Layout.Properties;

namespace iText.Layout.Element
{
    public interface IElement
    {
    }

    public interface ILeafElement : IElement
    {
    }

    public interface IBlockElement : IElement
    {
        internal float Measure(TextContext ctx, float width);
        internal void Draw(TextContext ctx, PdfCanvas canvas, float x, float top, float width, float height);
    }

    internal static class Box
    {
        public static float Pad<T>(ElementPropertyContainer<T> e, int key, float fallback = 0) where T : ElementPropertyContainer<T> =>
            e.Get(key, fallback);

        public static void Fill(PdfCanvas canvas, Color color, float x, float top, float width, float height, float radius = 0)
        {
            canvas.SaveState().SetFillColor(color);
            if (radius > 0)
            {
                canvas.RoundRectangle(x, top - height, width, height, radius);
            }
            else
            {
                canvas.Rectangle(x, top - height, width, height);
            }

            canvas.Fill().RestoreState();
        }

        public static void Line(PdfCanvas canvas, Border border, float x1, float y1, float x2, float y2)
        {
            if (border != null)
            {
                canvas.SaveState().SetLineWidth(border.Width).SetStrokeColor(border.Color).MoveTo(x1, y1).LineTo(x2, y2).Stroke().RestoreState();
            }
        }
    }

    public class Text : ElementPropertyContainer<Text>, ILeafElement
    {
        public Text(string text)
        {
            // Null text becomes an empty string in this stub, unlike iText, whose Text constructor
            // throws on null.
            Content = text ?? string.Empty;
        }

        internal string Content { get; }
    }

    public class Tab : ILeafElement
    {
    }

    public class TabStop
    {
        /// <summary>
        /// The tab alignment argument is ignored, so every stop acts as a left-aligned stop; iText
        /// also honours right, center and anchor alignment.
        /// </summary>
        public TabStop(float tabPosition, TabAlignment tabAlignment, ILineDrawer tabLeader)
        {
            Position = tabPosition;
            Leader = tabLeader;
        }

        internal float Position { get; }
        internal ILineDrawer Leader { get; }
    }

    public class AreaBreak : IElement
    {
        /// <summary>
        /// The break type is ignored and Document always starts a new page, whereas iText keeps the
        /// type and handles next-area and last-page breaks.
        /// </summary>
        public AreaBreak(AreaBreakType areaBreakType)
        {
        }
    }

    public class Paragraph : ElementPropertyContainer<Paragraph>, IBlockElement
    {
        private const float DefaultTabInterval = 50;
        private readonly List<ILeafElement> _children = new();
        private readonly List<TabStop> _tabStops = new();

        public Paragraph()
        {
        }

        public Paragraph(string text)
        {
            Add(text);
        }

        public Paragraph(Text text)
        {
            Add(text);
        }

        public Paragraph Add(string text) => Add(new Text(text));

        public Paragraph Add(ILeafElement element)
        {
            _children.Add(element);
            return this;
        }

        public Paragraph AddTabStops(params TabStop[] tabStops)
        {
            _tabStops.AddRange(tabStops);
            return this;
        }

        private sealed record Piece(string Text, TextContext Style, float Width);

        /// <summary>An unbreakable run of text (it ends after a split character), a tab or a forced line break.</summary>
        private sealed class Segment
        {
            public List<Piece> Pieces { get; } = new();
            public bool IsTab, IsBreak;
            public float Width => Pieces.Sum(p => p.Width);

            public float TrailingSpace
            {
                get
                {
                    var last = Pieces.LastOrDefault();
                    if (last == null)
                    {
                        return 0;
                    }

                    var spaces = last.Text.Length - last.Text.TrimEnd(' ').Length;
                    return FontMetrics.Width(new string(' ', spaces), last.Style.Bold, last.Style.Size);
                }
            }
        }

        private sealed class Line
        {
            public List<(Piece Piece, float X)> Pieces { get; } = new();
            public List<(float From, float To, ILineDrawer Leader)> Leaders { get; } = new();
            public List<int> Gaps { get; } = new(); // index of the first piece of each segment after the first one
            public float Width, Size;
            public bool Last;
        }

        private List<Segment> Segments(TextContext ctx)
        {
            var all = string.Concat(_children.Select(c => c is Text t ? t.Content : "\t"));
            var glyphs = new GlyphLine(all);
            var segments = new List<Segment>();
            var current = new Segment();
            var index = 0;

            void Close()
            {
                if (current.Pieces.Count > 0)
                {
                    segments.Add(current);
                }

                current = new Segment();
            }

            foreach (var child in _children)
            {
                // Any child that is not Text, an Image included, is laid out here as a tab; iText
                // places an inline image within the line.
                if (child is not Text text)
                {
                    Close();
                    segments.Add(new Segment { IsTab = true });
                    index++;
                    continue;
                }

                var style = ctx.With(text.Props);
                var run = new System.Text.StringBuilder();

                void Flush()
                {
                    if (run.Length > 0)
                    {
                        var s = run.ToString();
                        current.Pieces.Add(new Piece(s, style, FontMetrics.Width(s, style.Bold, style.Size)));
                        run.Clear();
                    }
                }

                foreach (var c in text.Content)
                {
                    if (c == '\n')
                    {
                        Flush();
                        Close();
                        segments.Add(new Segment { IsBreak = true });
                    }
                    else if (c != '\r')
                    {
                        run.Append(c);
                        if (ctx.Split.IsSplitCharacter(glyphs, index))
                        {
                            Flush();
                            Close();
                        }
                    }

                    index++;
                }

                Flush();
            }

            Close();
            return segments;
        }

        /// <summary>Breaks the text into lines no wider than width (a run without split points may overflow).</summary>
        private List<Line> Lines(TextContext ctx, float width)
        {
            var lines = new List<Line>();
            var line = new Line { Size = ctx.Size };
            var x = 0f;
            var forceSplit = ctx.Split.GetType() == typeof(iText.Layout.Splitting.DefaultSplitCharacters);

            void NewLine()
            {
                lines.Add(line);
                line = new Line { Size = ctx.Size };
                x = 0;
            }

            void Place(Segment segment)
            {
                if (line.Pieces.Count > 0)
                {
                    line.Gaps.Add(line.Pieces.Count);
                }

                foreach (var piece in segment.Pieces)
                {
                    line.Pieces.Add((piece, x));
                    line.Size = Math.Max(line.Size, piece.Style.Size);
                    x += piece.Width;
                }

                line.Width = x - segment.TrailingSpace;
            }

            foreach (var segment in Segments(ctx))
            {
                if (segment.IsBreak)
                {
                    NewLine();
                    continue;
                }

                if (segment.IsTab)
                {
                    var stop = _tabStops.FirstOrDefault(s => s.Position > x);
                    var to = stop?.Position ?? (MathF.Floor(x / DefaultTabInterval) + 1) * DefaultTabInterval;
                    if (stop?.Leader != null)
                    {
                        line.Leaders.Add((x, to, stop.Leader));
                    }

                    x = to;
                    line.Width = x;
                    continue;
                }

                if (x > 0 && x + segment.Width - segment.TrailingSpace > width)
                {
                    NewLine();
                }

                if (forceSplit && x == 0 && segment.Width - segment.TrailingSpace > width)
                {
                    foreach (var part in SplitToFit(segment, width))
                    {
                        if (x > 0)
                        {
                            NewLine();
                        }

                        Place(part);
                    }

                    continue;
                }

                Place(segment);
            }

            line.Last = true;
            lines.Add(line);
            return lines.Count == 1 && line.Pieces.Count == 0 && line.Leaders.Count == 0 ? new List<Line>() : lines;
        }

        /// <summary>Cuts a run wider than the line into pieces that fit, character by character.</summary>
        private static IEnumerable<Segment> SplitToFit(Segment segment, float width)
        {
            var part = new Segment();
            var used = 0f;
            foreach (var piece in segment.Pieces)
            {
                var start = 0;
                for (var i = 0; i < piece.Text.Length; i++)
                {
                    var w = FontMetrics.Width(piece.Text[i].ToString(), piece.Style.Bold, piece.Style.Size);
                    if (used + w > width && (used > 0 || i > start))
                    {
                        var s = piece.Text[start..i];
                        if (s.Length > 0)
                        {
                            part.Pieces.Add(piece with { Text = s, Width = FontMetrics.Width(s, piece.Style.Bold, piece.Style.Size) });
                        }

                        yield return part;
                        part = new Segment();
                        used = 0;
                        start = i;
                    }

                    used += w;
                }

                var rest = piece.Text[start..];
                if (rest.Length > 0)
                {
                    part.Pieces.Add(piece with { Text = rest, Width = FontMetrics.Width(rest, piece.Style.Bold, piece.Style.Size) });
                }
            }

            yield return part;
        }

        /// <summary>
        /// Lines are 1.2 times their largest font size, and Measure adds no margins; iText's
        /// Paragraph defaults to a multiplied leading of 1.35 and to 4-point top and bottom
        /// margins.
        /// </summary>
        private static float LineHeight(Line line) => line.Size * 1.2f;

        float IBlockElement.Measure(TextContext ctx, float width)
        {
            ctx = ctx.With(Props);
            var inner = width - Box.Pad(this, Keys.PaddingLeft) - Box.Pad(this, Keys.PaddingRight);
            var lines = Lines(ctx, inner);
            return lines.Count == 0 ? 0 : lines.Sum(LineHeight) + Box.Pad(this, Keys.PaddingTop) + Box.Pad(this, Keys.PaddingBottom);
        }

        void IBlockElement.Draw(TextContext ctx, PdfCanvas canvas, float x, float top, float width, float height)
        {
            ctx = ctx.With(Props);
            var left = Box.Pad(this, Keys.PaddingLeft);
            var inner = width - left - Box.Pad(this, Keys.PaddingRight);
            var lines = Lines(ctx, inner);
            if (lines.Count == 0)
            {
                return;
            }

            if (Props.TryGetValue(Keys.Background, out var background))
            {
                Box.Fill(canvas, (Color)background, x, top, width, height, Get<BorderRadius>(Keys.Radius)?.Radius ?? 0);
            }

            var y = top - Box.Pad(this, Keys.PaddingTop);
            foreach (var line in lines)
            {
                var lineHeight = LineHeight(line);
                var baseline = y - lineHeight + line.Size * 0.3f;
                var free = Math.Max(0, inner - line.Width);
                var offset = ctx.Align switch
                {
                    TextAlignment.CENTER => free / 2,
                    TextAlignment.RIGHT => free,
                    _ => 0
                };

                // Justified lines (all but the last of the paragraph and those ended by a line break) share the free space between their runs.
                var gap = ctx.Align == TextAlignment.JUSTIFIED && !line.Last && line.Gaps.Count > 0 ? free / line.Gaps.Count : 0;
                var shift = 0f;
                for (var i = 0; i < line.Pieces.Count; i++)
                {
                    if (line.Gaps.Contains(i))
                    {
                        shift += gap;
                    }

                    var (piece, px) = line.Pieces[i];
                    if (!string.IsNullOrWhiteSpace(piece.Text))
                    {
                        canvas.ShowText(piece.Text, x + left + offset + px + shift, baseline, piece.Style.Bold, piece.Style.Size, piece.Style.Color);
                    }
                }

                foreach (var (from, to, leader) in line.Leaders)
                {
                    leader.Draw(canvas, x + left + offset + from, baseline, to - from);
                }

                y -= lineHeight;
            }
        }
    }

    public class Image : ElementPropertyContainer<Image>, ILeafElement, IBlockElement
    {
        private readonly ImageData _data;
        private bool _autoScale;

        public Image(ImageData imageData)
        {
            _data = imageData;
        }

        /// <summary>Scales the image to the width it is given, keeping its proportions.</summary>
        public Image SetAutoScale(bool autoScale)
        {
            _autoScale = autoScale;
            return this;
        }

        /// <summary>
        /// Auto-scaling here follows the available width only, so a tall image may run past the
        /// page; iText's autoscale fits the image within both the available width and height.
        /// </summary>
        private float Width(float available) => _autoScale ? available : _data.Width;

        float IBlockElement.Measure(TextContext ctx, float width) => Width(width) * _data.Height / _data.Width;

        void IBlockElement.Draw(TextContext ctx, PdfCanvas canvas, float x, float top, float width, float height)
        {
            var w = Width(width);
            var h = w * _data.Height / _data.Width;
            canvas.AddImage(_data, x, top - h, w, h);
        }
    }

    public class LineSeparator : ElementPropertyContainer<LineSeparator>, IBlockElement
    {
        private readonly ILineDrawer _line;

        public LineSeparator(ILineDrawer lineDrawer)
        {
            _line = lineDrawer;
        }

        float IBlockElement.Measure(TextContext ctx, float width) => Get(Keys.MarginTop, 0f) + _line.Width + Get(Keys.MarginBottom, 0f);

        void IBlockElement.Draw(TextContext ctx, PdfCanvas canvas, float x, float top, float width, float height)
        {
            var left = Get(Keys.MarginLeft, 0f);
            _line.Draw(canvas, x + left, top - Get(Keys.MarginTop, 0f) - _line.Width / 2, width - left - Get(Keys.MarginRight, 0f));
        }
    }

    public class Cell : ElementPropertyContainer<Cell>, IElement
    {
        private static readonly Border DefaultBorder = new SolidBorder(ColorConstants.BLACK, 0.5f);
        private const float DefaultPadding = 2;
        private readonly List<IBlockElement> _children = new();

        public Cell() : this(1, 1)
        {
        }

        public Cell(int rowspan, int colspan)
        {
            Rowspan = Math.Max(1, rowspan);
            Colspan = Math.Max(1, colspan);
        }

        internal int Rowspan { get; }
        internal int Colspan { get; }

        public Cell Add(IBlockElement element)
        {
            _children.Add(element);
            return this;
        }

        public Cell Add(Image image) => Add((IBlockElement)image);

        /// <summary>The style's properties apply where the cell has not set its own.</summary>
        public Cell AddStyle(Style style)
        {
            foreach (var (key, value) in style.Props)
            {
                Props.TryAdd(key, value);
            }

            return this;
        }

        private float Pad(int key) => Get(key, DefaultPadding);

        private Border Side(int key) => Props.TryGetValue(key, out var b) ? (Border)b : DefaultBorder;

        internal float Measure(TextContext ctx, float width)
        {
            ctx = ctx.With(Props);
            var inner = width - Pad(Keys.PaddingLeft) - Pad(Keys.PaddingRight);
            var content = _children.Sum(c => c.Measure(ctx, inner));
            return Math.Max(content + Pad(Keys.PaddingTop) + Pad(Keys.PaddingBottom), Get(Keys.MinHeight, 0f));
        }

        /// <summary>Pass 0 draws the background and the content, pass 1 the borders (over the neighbours' backgrounds).</summary>
        internal void Draw(TextContext ctx, PdfCanvas canvas, float x, float top, float width, float height, int pass)
        {
            if (pass == 1)
            {
                Box.Line(canvas, Side(Keys.BorderTop), x, top, x + width, top);
                Box.Line(canvas, Side(Keys.BorderBottom), x, top - height, x + width, top - height);
                Box.Line(canvas, Side(Keys.BorderLeft), x, top, x, top - height);
                Box.Line(canvas, Side(Keys.BorderRight), x + width, top, x + width, top - height);
                return;
            }

            if (Props.TryGetValue(Keys.Background, out var background))
            {
                Box.Fill(canvas, (Color)background, x, top, width, height);
            }

            ctx = ctx.With(Props);
            var left = x + Pad(Keys.PaddingLeft);
            var inner = width - Pad(Keys.PaddingLeft) - Pad(Keys.PaddingRight);
            var heights = _children.Select(c => c.Measure(ctx, inner)).ToList();
            var free = height - Pad(Keys.PaddingTop) - Pad(Keys.PaddingBottom) - heights.Sum();
            var y = top - Pad(Keys.PaddingTop) - Get(Keys.VerticalAlign, VerticalAlignment.TOP) switch
            {
                VerticalAlignment.MIDDLE => free / 2,
                VerticalAlignment.BOTTOM => free,
                _ => 0
            };

            for (var i = 0; i < _children.Count; i++)
            {
                _children[i].Draw(ctx, canvas, left, y, inner, heights[i]);
                y -= heights[i];
            }
        }
    }

    public class Table : ElementPropertyContainer<Table>, IBlockElement
    {
        private readonly int _columns;
        private readonly UnitValue[] _widths;
        private readonly List<Cell> _header = new(), _body = new(), _footer = new();

        public Table(int numColumns)
        {
            _columns = numColumns;
        }

        public Table(UnitValue[] columnWidths)
        {
            _widths = columnWidths;
            _columns = columnWidths.Length;
        }

        internal bool ExtendBottomRow { get; private set; }
        internal bool ExtendBottomRowOnSplit { get; private set; }

        public class RowRange
        {
            /// <summary>
            /// The row numbers are dropped in this stub; iText's RowRange keeps them and returns
            /// them from its start and finish row getters.
            /// </summary>
            public RowRange(int startRow, int finishRow)
            {
            }
        }

        public Table AddCell(Cell cell)
        {
            _body.Add(cell);
            return this;
        }

        public Table AddCell(IBlockElement element) => AddCell(new Cell().Add(element));

        /// <summary>Header cells repeat at the top of the table on every page.</summary>
        public Table AddHeaderCell(Cell cell)
        {
            _header.Add(cell);
            return this;
        }

        /// <summary>Footer cells repeat at the bottom of the table on every page.</summary>
        public Table AddFooterCell(Cell cell)
        {
            _footer.Add(cell);
            return this;
        }

        /// <summary>The last row grows so the table reaches the bottom of the page.</summary>
        public Table SetExtendBottomRow(bool extend)
        {
            ExtendBottomRow = extend;
            return this;
        }

        /// <summary>The last row on a page the table continues from grows to the bottom of that page.</summary>
        public Table SetExtendBottomRowOnSplit(bool extend)
        {
            ExtendBottomRowOnSplit = extend;
            return this;
        }

        internal float MarginTop => Get(Keys.MarginTop, 0f);

        internal float[] ColumnWidths(float available)
        {
            var width = Get<UnitValue>(Keys.Width)?.Resolve(available);
            if (_widths == null)
            {
                // Without column widths the table fills the available width in equal columns;
                // iText's Table(int) leaves the widths undefined and sizes the columns from their
                // content during layout.
                return Enumerable.Repeat((width ?? available) / _columns, _columns).ToArray();
            }

            var values = _widths.Select(w => w.Value).ToArray();
            var total = values.Sum();
            var target = _widths[0].IsPercent ? width ?? available : width ?? Math.Min(total, available);
            return values.Select(v => total > 0 ? v * target / total : 0).ToArray();
        }

        internal sealed record Placed(Cell Cell, int Row, int Column, int Rowspan, int Colspan);

        /// <summary>Cells placed row by row on a grid of the table's columns; each row's height fits its tallest cell.</summary>
        internal sealed class Grid
        {
            public List<Placed> Cells { get; } = new();
            public float[] Heights { get; set; } = Array.Empty<float>();
            public float[] Columns { get; init; }
            public TextContext Context { get; init; }

            public float Width(Placed p) => Columns.Skip(p.Column).Take(p.Colspan).Sum();

            public float Sum(int from, int to) => Heights.Skip(from).Take(to - from).Sum();

            /// <summary>Draws rows [from, to) with their top at top, the heights given.</summary>
            public void Draw(PdfCanvas canvas, float x, float top, int from, int to, float[] heights)
            {
                for (var pass = 0; pass < 2; pass++)
                {
                    foreach (var p in Cells.Where(c => c.Row >= from && c.Row < to))
                    {
                        var y = top - heights.Skip(from).Take(p.Row - from).Sum();
                        var h = heights.Skip(p.Row).Take(Math.Min(p.Rowspan, to - p.Row)).Sum();
                        p.Cell.Draw(Context, canvas, x + Columns.Take(p.Column).Sum(), y, Width(p), h, pass);
                    }
                }
            }

            /// <summary>Row ranges that must stay on one page because cells span them.</summary>
            public List<(int From, int To)> Groups()
            {
                var groups = new List<(int, int)>();
                for (var row = 0; row < Heights.Length;)
                {
                    var end = row + 1;
                    for (var r = row; r < end; r++)
                    {
                        foreach (var p in Cells.Where(c => c.Row == r))
                        {
                            end = Math.Max(end, Math.Min(Heights.Length, p.Row + p.Rowspan));
                        }
                    }

                    groups.Add((row, end));
                    row = end;
                }

                return groups;
            }
        }

        internal (Grid Header, Grid Body, Grid Footer) Layout(TextContext ctx, float available)
        {
            var columns = ColumnWidths(available);
            ctx = ctx.With(Props);
            return (Place(_header, columns, ctx), Place(_body, columns, ctx), Place(_footer, columns, ctx));
        }

        private Grid Place(List<Cell> cells, float[] columns, TextContext ctx)
        {
            var grid = new Grid { Columns = columns, Context = ctx };
            var taken = new List<bool[]>();
            int row = 0, column = 0;

            bool Free(int r, int c, int span)
            {
                while (taken.Count <= r)
                {
                    taken.Add(new bool[_columns]);
                }

                return Enumerable.Range(c, span).All(i => !taken[r][i]);
            }

            foreach (var cell in cells)
            {
                var colspan = Math.Min(cell.Colspan, _columns);
                while (true)
                {
                    if (column + colspan > _columns)
                    {
                        row++;
                        column = 0;
                    }
                    else if (Free(row, column, colspan))
                    {
                        break;
                    }
                    else
                    {
                        column++;
                    }
                }

                for (var r = row; r < row + cell.Rowspan; r++)
                {
                    Free(r, column, colspan);
                    for (var c = column; c < column + colspan; c++)
                    {
                        taken[r][c] = true;
                    }
                }

                grid.Cells.Add(new Placed(cell, row, column, cell.Rowspan, colspan));
                column += colspan;
            }

            // Single-row cells set their row's height first; a spanning cell that needs more grows its last row.
            var heights = new float[taken.Count];
            foreach (var p in grid.Cells.OrderBy(p => p.Rowspan))
            {
                var need = p.Cell.Measure(ctx, grid.Width(p));
                var have = heights.Skip(p.Row).Take(p.Rowspan).Sum();
                if (need > have)
                {
                    heights[p.Row + p.Rowspan - 1] += need - have;
                }
            }

            grid.Heights = heights;
            return grid;
        }

        float IBlockElement.Measure(TextContext ctx, float width)
        {
            var (header, body, footer) = Layout(ctx, width);
            return MarginTop + header.Heights.Sum() + body.Heights.Sum() + footer.Heights.Sum();
        }

        void IBlockElement.Draw(TextContext ctx, PdfCanvas canvas, float x, float top, float width, float height)
        {
            var y = top - MarginTop;
            foreach (var grid in new[] { Layout(ctx, width) }.SelectMany(l => new[] { l.Header, l.Body, l.Footer }))
            {
                grid.Draw(canvas, x, y, 0, grid.Heights.Length, grid.Heights);
                y -= grid.Heights.Sum();
            }
        }
    }
}
