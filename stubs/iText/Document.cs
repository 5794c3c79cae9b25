// Stand-in for iText.Layout.Document: lays the added elements out down the pages of a PdfDocument, within the
// margins, starting a new page when the next element does not fit; tables continue on the next page with their
// header and footer rows repeated. Close writes the PDF.
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Layout.Element;

namespace iText.Layout
{
    public class Document
    {
        private readonly PdfDocument _pdf;
        private float _top = 36, _right = 36, _bottom = 36, _left = 36;
        private PdfCanvas _canvas;
        private float _cursor;

        public Document(PdfDocument pdfDoc)
        {
            _pdf = pdfDoc;
        }

        public PdfDocument GetPdfDocument() => _pdf;

        public void SetMargins(float topMargin, float rightMargin, float bottomMargin, float leftMargin)
        {
            (_top, _right, _bottom, _left) = (topMargin, rightMargin, bottomMargin, leftMargin);
        }

        private float Width => _pdf.GetDefaultPageSize().GetWidth() - _left - _right;

        private float PageTop => _pdf.Pages[^1].Size.GetHeight() - _top;

        private bool AtPageTop => _canvas != null && _cursor >= PageTop;

        private void NewPage()
        {
            var page = _pdf.AddNewPage();
            _canvas = new PdfCanvas(page.Contents[0], page.GetResources(), _pdf);
            _cursor = PageTop;
        }

        public Document Add(AreaBreak areaBreak)
        {
            if (_canvas == null)
            {
                NewPage();
            }

            NewPage();
            return this;
        }

        public Document Add(IBlockElement element)
        {
            if (_canvas == null)
            {
                NewPage();
            }

            if (element is Table table)
            {
                AddTable(table);
                return this;
            }

            var height = element.Measure(TextContext.Default, Width);
            // An element that does not fit goes to a new page and is then drawn whole, running
            // past the bottom margin if it is taller than the page; iText instead splits
            // paragraphs across pages.
            if (_cursor - height < _bottom && !AtPageTop)
            {
                NewPage();
            }

            element.Draw(TextContext.Default, _canvas, _left, _cursor, Width, height);
            _cursor -= height;
            return this;
        }

        private void AddTable(Table table)
        {
            var (header, body, footer) = table.Layout(TextContext.Default, Width);
            var headerHeight = header.Heights.Sum();
            var footerHeight = footer.Heights.Sum();
            var groups = body.Groups();
            var next = 0;
            _cursor -= table.MarginTop;

            while (true)
            {
                // Take the row groups that fit on this page between the repeated header and footer.
                var room = _cursor - _bottom - headerHeight - footerHeight;
                var used = 0f;
                var first = next;
                while (next < groups.Count && used + body.Sum(groups[next].From, groups[next].To) <= room)
                {
                    used += body.Sum(groups[next].From, groups[next].To);
                    next++;
                }

                if (next == first && next < groups.Count)
                {
                    if (!AtPageTop)
                    {
                        NewPage();
                        continue;
                    }

                    // A row group taller than an empty page is drawn whole below the header and
                    // overflows; iText splits rows across pages.
                    used += body.Sum(groups[next].From, groups[next].To);
                    next++;
                }

                var from = first < groups.Count ? groups[first].From : 0;
                var to = next > first ? groups[next - 1].To : from;
                var heights = (float[])body.Heights.Clone();
                var last = next >= groups.Count;
                if (to > from && (last ? table.ExtendBottomRow : table.ExtendBottomRowOnSplit) && room > used)
                {
                    heights[to - 1] += room - used;
                    used = room;
                }

                header.Draw(_canvas, _left, _cursor, 0, header.Heights.Length, header.Heights);
                _cursor -= headerHeight;
                body.Draw(_canvas, _left, _cursor, from, to, heights);
                _cursor -= used;
                footer.Draw(_canvas, _left, _cursor, 0, footer.Heights.Length, footer.Heights);
                _cursor -= footerHeight;

                if (last)
                {
                    return;
                }

                NewPage();
            }
        }

        public void Close() => _pdf.Close();
    }
}
