// Stand-in for iText 7's kernel (iText.Kernel.*): colours, page geometry, the PDF document with its pages and
// content streams, and the drawing canvas. PdfDocument writes a real PDF file on Close.
using System.Globalization;
using System.IO.Compression;
using System.Text;
using iText.IO.Font;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;

namespace iText.Kernel.Colors
{
    public class Color
    {
        internal Color(float r, float g, float b)
        {
            R = r;
            G = g;
            B = b;
        }

        internal float R { get; }
        internal float G { get; }
        internal float B { get; }

        /// <summary>The colour as seen over a white page at the given opacity.</summary>
        internal Color OverWhite(float opacity) =>
            new(1 - (1 - R) * opacity, 1 - (1 - G) * opacity, 1 - (1 - B) * opacity);
    }

    public class DeviceRgb : Color
    {
        public DeviceRgb(int r, int g, int b) : base(r / 255f, g / 255f, b / 255f)
        {
        }

        public DeviceRgb(System.Drawing.Color color) : this(color.R, color.G, color.B)
        {
        }
    }

    public static class ColorConstants
    {
        public static readonly Color BLACK = new DeviceRgb(0, 0, 0);
        public static readonly Color LIGHT_GRAY = new DeviceRgb(192, 192, 192);
    }
}

namespace iText.Kernel.Geom
{
    public class Rectangle
    {
        public Rectangle(float x, float y, float width, float height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        protected float X, Y, Width, Height;

        public float GetLeft() => X;
        public float GetBottom() => Y;
        public float GetWidth() => Width;
        public float GetHeight() => Height;

        /// <summary>Shrinks the rectangle by the margins (or grows it when reverse is true).</summary>
        public Rectangle ApplyMargins(float top, float right, float bottom, float left, bool reverse)
        {
            var s = reverse ? -1 : 1;
            X += left * s;
            Y += bottom * s;
            Width -= (left + right) * s;
            Height -= (top + bottom) * s;
            return this;
        }
    }

    public class PageSize : Rectangle
    {
        public static readonly PageSize LETTER = new(612, 792);

        public PageSize(float width, float height) : base(0, 0, width, height)
        {
        }

        public PageSize Rotate() => new(Height, Width);
    }
}

namespace iText.Kernel.Pdf
{
    public class PdfWriter
    {
        public PdfWriter(Stream stream)
        {
            Stream = stream;
        }

        internal Stream Stream { get; }
        internal bool CloseStream { get; private set; } = true;

        public void SetCloseStream(bool closeStream) => CloseStream = closeStream;
    }

    /// <summary>One content stream of a page: PDF operators as bytes.</summary>
    public class PdfStream
    {
        internal MemoryStream Bytes { get; } = new();

        internal void Write(string operators)
        {
            foreach (var c in operators)
            {
                Bytes.WriteByte(c < 128 ? (byte)c : FontMetrics.Encode(c));
            }
        }
    }

    /// <summary>The resources of a page: the document's fonts and the images drawn on it.</summary>
    public class PdfResources
    {
        internal PdfResources(PdfDocument document)
        {
            Document = document;
        }

        internal PdfDocument Document { get; }

        internal string AddImage(ImageData image)
        {
            var index = Document.Images.IndexOf(image);
            if (index < 0)
            {
                Document.Images.Add(image);
                index = Document.Images.Count - 1;
            }

            return "Im" + (index + 1);
        }
    }

    public class PdfPage
    {
        internal PdfPage(PdfDocument document, PageSize size)
        {
            Size = size;
            Resources = new PdfResources(document);
            Contents.Add(new PdfStream());
        }

        internal PageSize Size { get; }
        internal List<PdfStream> Contents { get; } = new();
        internal PdfResources Resources { get; }

        public PdfStream NewContentStreamAfter()
        {
            var stream = new PdfStream();
            Contents.Add(stream);
            return stream;
        }

        public PdfResources GetResources() => Resources;
    }

    public class PdfDocument
    {
        private readonly PdfWriter _writer;
        private PageSize _defaultPageSize = PageSize.LETTER;

        public PdfDocument(PdfWriter writer)
        {
            _writer = writer;
        }

        internal List<PdfPage> Pages { get; } = new();
        internal List<ImageData> Images { get; } = new();
        internal bool IsClosed { get; private set; }

        public void SetDefaultPageSize(PageSize pageSize) => _defaultPageSize = pageSize;

        public PageSize GetDefaultPageSize() => _defaultPageSize;

        /// <summary>Page numbers start at 1.</summary>
        public PdfPage GetPage(int pageNumber) => Pages[pageNumber - 1];

        internal PdfPage AddNewPage()
        {
            var page = new PdfPage(this, _defaultPageSize);
            Pages.Add(page);
            return page;
        }

        /// <summary>
        /// Closing a document that has no pages adds one blank page of the default size and writes
        /// it in this stub, whereas iText throws an exception saying the document has no pages.
        /// </summary>
        internal void Close()
        {
            if (IsClosed)
            {
                return;
            }

            IsClosed = true;
            if (Pages.Count == 0)
            {
                AddNewPage();
            }

            Write(_writer.Stream);
            if (_writer.CloseStream)
            {
                _writer.Stream.Dispose();
            }
        }

        private void Write(Stream output)
        {
            var body = new MemoryStream();
            var offsets = new List<long>();

            void Ascii(string s)
            {
                var b = Encoding.ASCII.GetBytes(s);
                body.Write(b, 0, b.Length);
            }

            void Obj(string dictionary, byte[] stream = null)
            {
                offsets.Add(body.Position);
                Ascii($"{offsets.Count} 0 obj\n{dictionary}");
                if (stream != null)
                {
                    Ascii("\nstream\n");
                    body.Write(stream, 0, stream.Length);
                    Ascii("\nendstream");
                }

                Ascii("\nendobj\n");
            }

            // The file is always headed as PDF 1.4 here, while iText writes PDF 1.7 unless a
            // writer property asks for another version.
            Ascii("%PDF-1.4\n");

            // Objects: 1 catalog, 2 page tree, 3-4 fonts, 5 resources, then images, then pages with their contents.
            var imageStart = 6;
            var imageObjects = new List<int>();
            var next = imageStart;
            foreach (var image in Images)
            {
                imageObjects.Add(next);
                next += image.Alpha != null ? 2 : 1;
            }

            var pageObjects = new List<int>();
            foreach (var page in Pages)
            {
                pageObjects.Add(next);
                next += 1 + page.Contents.Count;
            }

            Obj("<< /Type /Catalog /Pages 2 0 R >>");
            Obj($"<< /Type /Pages /Kids [{string.Join(" ", pageObjects.Select(i => $"{i} 0 R"))}] /Count {Pages.Count} >>");
            // Only the two standard Type1 fonts are written, as F1 and F2 with WinAnsi encoding
            // and no embedding; iText writes whichever fonts the content actually used.
            Obj($"<< /Type /Font /Subtype /Type1 /BaseFont /{StandardFontNames.Regular} /Encoding /WinAnsiEncoding >>");
            Obj($"<< /Type /Font /Subtype /Type1 /BaseFont /{StandardFontNames.Bold} /Encoding /WinAnsiEncoding >>");
            var xObjects = string.Concat(imageObjects.Select((o, i) => $" /Im{i + 1} {o} 0 R"));
            // Every page points at this one resource dictionary, which holds both fonts and every
            // image in the document, unlike iText, where each page gets its own resources.
            Obj($"<< /Font << /F1 3 0 R /F2 4 0 R >> /XObject <<{xObjects} >> >>");

            for (var i = 0; i < Images.Count; i++)
            {
                var image = Images[i];
                var mask = image.Alpha != null ? $" /SMask {imageObjects[i] + 1} 0 R" : string.Empty;
                Obj($"<< /Type /XObject /Subtype /Image /Width {image.Width} /Height {image.Height} /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /FlateDecode{mask} /Length {image.Rgb.Length} >>", image.Rgb);
                if (image.Alpha != null)
                {
                    Obj($"<< /Type /XObject /Subtype /Image /Width {image.Width} /Height {image.Height} /ColorSpace /DeviceGray /BitsPerComponent 8 /Filter /FlateDecode /Length {image.Alpha.Length} >>", image.Alpha);
                }
            }

            for (var p = 0; p < Pages.Count; p++)
            {
                var page = Pages[p];
                var contents = Enumerable.Range(pageObjects[p] + 1, page.Contents.Count).Select(i => $"{i} 0 R");
                Obj($"<< /Type /Page /Parent 2 0 R /MediaBox [0 0 {Num(page.Size.GetWidth())} {Num(page.Size.GetHeight())}] /Resources 5 0 R /Contents [{string.Join(" ", contents)}] >>");
                foreach (var content in page.Contents)
                {
                    var data = Deflate(content.Bytes.ToArray());
                    Obj($"<< /Filter /FlateDecode /Length {data.Length} >>", data);
                }
            }

            var xref = body.Position;
            Ascii($"xref\n0 {offsets.Count + 1}\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                Ascii($"{offset:D10} 00000 n \n");
            }

            Ascii($"trailer\n<< /Size {offsets.Count + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
            body.Position = 0;
            body.CopyTo(output);
            output.Flush();
        }

        internal static byte[] Deflate(byte[] data)
        {
            var output = new MemoryStream();
            using (var z = new ZLibStream(output, CompressionLevel.Optimal, true))
            {
                z.Write(data, 0, data.Length);
            }

            return output.ToArray();
        }

        internal static string Num(float value) => Math.Round(value, 3).ToString("0.###", CultureInfo.InvariantCulture);
    }
}

namespace iText.Kernel.Pdf.Canvas
{
    /// <summary>Writes drawing operators into a page content stream.</summary>
    public class PdfCanvas
    {
        private readonly PdfStream _stream;
        private readonly PdfResources _resources;

        /// <summary>
        /// The document argument is ignored by this stub, which keeps only the stream and
        /// resources; iText's canvas uses the document it is given.
        /// </summary>
        public PdfCanvas(PdfStream contentStream, PdfResources resources, PdfDocument document)
        {
            _stream = contentStream;
            _resources = resources;
        }

        private PdfCanvas Op(string text)
        {
            _stream.Write(text + "\n");
            return this;
        }

        private static string N(float value) => PdfDocument.Num(value);

        private static string Rgb(Color c) => $"{N(c.R)} {N(c.G)} {N(c.B)}";

        public PdfCanvas SaveState() => Op("q");
        public PdfCanvas RestoreState() => Op("Q");
        public PdfCanvas SetLineWidth(float width) => Op($"{N(width)} w");
        public PdfCanvas SetStrokeColor(Color color) => Op($"{Rgb(color)} RG");
        public PdfCanvas Rectangle(Rectangle rect) => Rectangle(rect.GetLeft(), rect.GetBottom(), rect.GetWidth(), rect.GetHeight());
        public PdfCanvas Stroke() => Op("S");

        /// <summary>A rectangle with corners rounded by radius, drawn with Bézier quarter circles.</summary>
        public PdfCanvas RoundRectangle(double x, double y, double width, double height, double radius)
        {
            float X(double v) => (float)v;
            var r = (float)Math.Min(radius, Math.Min(width, height) / 2);
            var k = r * 0.4477f; // distance of the control points from the corner
            float l = X(x), b = X(y), rt = X(x + width), t = X(y + height);
            return Op($"{N(l + r)} {N(b)} m {N(rt - r)} {N(b)} l {N(rt - k)} {N(b)} {N(rt)} {N(b + k)} {N(rt)} {N(b + r)} c " +
                      $"{N(rt)} {N(t - r)} l {N(rt)} {N(t - k)} {N(rt - k)} {N(t)} {N(rt - r)} {N(t)} c " +
                      $"{N(l + r)} {N(t)} l {N(l + k)} {N(t)} {N(l)} {N(t - k)} {N(l)} {N(t - r)} c " +
                      $"{N(l)} {N(b + r)} l {N(l)} {N(b + k)} {N(l + k)} {N(b)} {N(l + r)} {N(b)} c h");
        }

        internal PdfCanvas Rectangle(float x, float y, float width, float height) => Op($"{N(x)} {N(y)} {N(width)} {N(height)} re");
        internal PdfCanvas SetFillColor(Color color) => Op($"{Rgb(color)} rg");
        internal PdfCanvas Fill() => Op("f");
        internal PdfCanvas MoveTo(float x, float y) => Op($"{N(x)} {N(y)} m");
        internal PdfCanvas LineTo(float x, float y) => Op($"{N(x)} {N(y)} l");

        internal PdfCanvas ShowText(string text, float x, float y, bool bold, float size, Color color)
        {
            var escaped = text.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            return Op($"BT /{(bold ? "F2" : "F1")} {N(size)} Tf {Rgb(color)} rg {N(x)} {N(y)} Td ({escaped}) Tj ET");
        }

        internal PdfCanvas AddImage(ImageData image, float x, float y, float width, float height) =>
            Op($"q {N(width)} 0 0 {N(height)} {N(x)} {N(y)} cm /{_resources.AddImage(image)} Do Q");
    }
}

namespace iText.Kernel.Pdf.Canvas.Draw
{
    /// <summary>Draws a line across a box, used by line separators and tab leaders.</summary>
    public interface ILineDrawer
    {
        internal void Draw(iText.Kernel.Pdf.Canvas.PdfCanvas canvas, float x, float y, float length);
        internal float Width { get; }
    }

    public class SolidLine : ILineDrawer
    {
        private readonly float _width;
        private Color _color = ColorConstants.BLACK;

        public SolidLine() : this(1)
        {
        }

        public SolidLine(float lineWidth)
        {
            _width = lineWidth;
        }

        public void SetColor(Color color) => _color = color;

        float ILineDrawer.Width => _width;

        void ILineDrawer.Draw(iText.Kernel.Pdf.Canvas.PdfCanvas canvas, float x, float y, float length) =>
            canvas.SaveState().SetLineWidth(_width).SetStrokeColor(_color).MoveTo(x, y).LineTo(x + length, y).Stroke().RestoreState();
    }
}

namespace iText.IO.Image
{
    /// <summary>A decoded picture ready for the PDF: compressed RGB samples and, when it has transparency, its alpha mask.</summary>
    public class ImageData
    {
        internal int Width { get; init; }
        internal int Height { get; init; }
        internal byte[] Rgb { get; init; }
        internal byte[] Alpha { get; init; }
    }

    public static class ImageDataFactory
    {
        /// <summary>Decodes a PNG (any colour type, bit depth up to 16, not interlaced).</summary>
        public static ImageData CreatePng(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 8 || bytes[1] != 'P' || bytes[2] != 'N' || bytes[3] != 'G')
            {
                throw new ArgumentException("Not a PNG image.");
            }

            int width = 0, height = 0, depth = 0, type = 0;
            byte[] palette = null, trns = null;
            var idat = new MemoryStream();

            for (var pos = 8; pos + 8 <= bytes.Length;)
            {
                var length = (bytes[pos] << 24) | (bytes[pos + 1] << 16) | (bytes[pos + 2] << 8) | bytes[pos + 3];
                var name = Encoding.ASCII.GetString(bytes, pos + 4, 4);
                var data = pos + 8;
                switch (name)
                {
                    case "IHDR":
                        width = Int(bytes, data);
                        height = Int(bytes, data + 4);
                        depth = bytes[data + 8];
                        type = bytes[data + 9];
                        if (bytes[data + 12] != 0)
                        {
                            // This stub rejects interlaced images, while iText's PNG reader
                            // decodes them.
                            throw new NotSupportedException("Interlaced PNG images are not supported.");
                        }

                        break;
                    case "PLTE":
                        palette = bytes[data..(data + length)];
                        break;
                    case "tRNS":
                        trns = bytes[data..(data + length)];
                        break;
                    case "IDAT":
                        idat.Write(bytes, data, length);
                        break;
                }

                pos = data + length + 4;
            }

            var channels = type switch { 0 => 1, 2 => 3, 3 => 1, 4 => 2, 6 => 4, _ => throw new NotSupportedException("PNG colour type " + type) };
            var bitsPerPixel = channels * depth;
            var stride = (width * bitsPerPixel + 7) / 8;
            var bpp = Math.Max(1, bitsPerPixel / 8);

            idat.Position = 0;
            var raw = new MemoryStream();
            using (var z = new ZLibStream(idat, CompressionMode.Decompress))
            {
                z.CopyTo(raw);
            }

            var pixels = Unfilter(raw.ToArray(), stride, height, bpp);
            var rgb = new byte[width * height * 3];
            var alpha = new byte[width * height];
            var translucent = false;

            for (var y = 0; y < height; y++)
            {
                for (var x = 0; x < width; x++)
                {
                    int Sample(int channel)
                    {
                        var row = y * stride;
                        if (depth == 16)
                        {
                            return pixels[row + (x * channels + channel) * 2];
                        }

                        if (depth == 8)
                        {
                            return pixels[row + x * channels + channel];
                        }

                        var bit = (x * channels + channel) * depth;
                        return (pixels[row + bit / 8] >> (8 - depth - bit % 8)) & ((1 << depth) - 1);
                    }

                    int r, g, b, a = 255;
                    if (type == 3)
                    {
                        var index = Sample(0);
                        r = palette[index * 3];
                        g = palette[index * 3 + 1];
                        b = palette[index * 3 + 2];
                        // A tRNS chunk takes effect here only for palette images; for greyscale
                        // and RGB images it is read but ignored, whereas iText turns it into a
                        // transparent colour key.
                        if (trns != null && index < trns.Length)
                        {
                            a = trns[index];
                        }
                    }
                    else
                    {
                        var scale = depth < 8 ? 255 / ((1 << depth) - 1) : 1;
                        r = Sample(0) * scale;
                        g = channels >= 3 ? Sample(1) : r;
                        b = channels >= 3 ? Sample(2) : r;
                        if (channels is 2 or 4)
                        {
                            a = Sample(channels - 1);
                        }
                    }

                    var i = y * width + x;
                    rgb[i * 3] = (byte)r;
                    rgb[i * 3 + 1] = (byte)g;
                    rgb[i * 3 + 2] = (byte)b;
                    alpha[i] = (byte)a;
                    translucent |= a != 255;
                }
            }

            return new ImageData
            {
                Width = width,
                Height = height,
                Rgb = PdfDocument.Deflate(rgb),
                Alpha = translucent ? PdfDocument.Deflate(alpha) : null
            };
        }

        private static int Int(byte[] b, int i) => (b[i] << 24) | (b[i + 1] << 16) | (b[i + 2] << 8) | b[i + 3];

        private static byte[] Unfilter(byte[] data, int stride, int height, int bpp)
        {
            var output = new byte[stride * height];
            for (var y = 0; y < height; y++)
            {
                var filter = data[y * (stride + 1)];
                var src = y * (stride + 1) + 1;
                var row = y * stride;
                for (var x = 0; x < stride; x++)
                {
                    int left = x >= bpp ? output[row + x - bpp] : 0;
                    int up = y > 0 ? output[row - stride + x] : 0;
                    int upLeft = x >= bpp && y > 0 ? output[row - stride + x - bpp] : 0;
                    var predictor = filter switch
                    {
                        1 => left,
                        2 => up,
                        3 => (left + up) / 2,
                        4 => Paeth(left, up, upLeft),
                        _ => 0
                    };
                    output[row + x] = (byte)(data[src + x] + predictor);
                }
            }

            return output;
        }

        private static int Paeth(int a, int b, int c)
        {
            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
            return pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
        }
    }
}
