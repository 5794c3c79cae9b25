// Stand-in for iText 7's layout properties, borders, style container, split characters and renderer hooks
// (iText.Layout, iText.Layout.Properties, iText.Layout.Borders, iText.Layout.Splitting, iText.Layout.Renderer, iText.IO.Font.Otf).
using iText.IO.Font.Otf;
using iText.Kernel.Colors;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Layout;
using iText.Layout.Properties;
using iText.Layout.Splitting;

namespace iText.Layout.Properties
{
    public enum TextAlignment { LEFT, CENTER, RIGHT, JUSTIFIED }

    public enum VerticalAlignment { TOP, MIDDLE, BOTTOM }

    public enum AreaBreakType { NEXT_PAGE }

    public enum TabAlignment { LEFT }

    public static class Property
    {
        public const int SPLIT_CHARACTERS = 62;
    }

    public class UnitValue
    {
        private UnitValue(bool percent, float value)
        {
            IsPercent = percent;
            Value = value;
        }

        internal bool IsPercent { get; }
        internal float Value { get; }

        public static UnitValue CreatePercentValue(float value) => new(true, value);

        /// <summary>
        /// Each value is kept as given, so {1, 3} gives 1% and 3%; iText's CreatePercentArray
        /// scales the values to sum to 100, giving 25% and 75%.
        /// </summary>
        public static UnitValue[] CreatePercentArray(float[] values) => values.Select(v => new UnitValue(true, v)).ToArray();

        public static UnitValue[] CreatePointArray(float[] values) => values.Select(v => new UnitValue(false, v)).ToArray();

        internal float Resolve(float basis) => IsPercent ? basis * Value / 100f : Value;
    }

    public class BorderRadius
    {
        public BorderRadius(float radius)
        {
            Radius = radius;
        }

        internal float Radius { get; }
    }
}

namespace iText.Layout.Borders
{
    public abstract class Border
    {
        /// <summary>No border: the side is not drawn.</summary>
        public static readonly Border NO_BORDER = null;

        protected Border(Color color, float width)
        {
            Color = color;
            Width = width;
        }

        internal Color Color { get; }
        internal float Width { get; }
    }

    public class SolidBorder : Border
    {
        public SolidBorder(Color color, float width) : base(color, width)
        {
        }
    }
}

namespace iText.IO.Font.Otf
{
    /// <summary>The text of a paragraph as seen by the split-character test.</summary>
    public class GlyphLine
    {
        internal GlyphLine(string text)
        {
            Text = text;
        }

        internal string Text { get; }
    }
}

namespace iText.Layout.Splitting
{
    /// <summary>Decides where a line may break: after a space or a hyphen.</summary>
    public class DefaultSplitCharacters
    {
        /// <summary>
        /// Only a space or a hyphen counts here; iText's DefaultSplitCharacters also allows breaks
        /// after other characters, such as tabs and other dash characters.
        /// </summary>
        public virtual bool IsSplitCharacter(GlyphLine text, int glyphPos) => text.Text[glyphPos] is ' ' or '-';
    }
}

namespace iText.Layout.Layout
{
    public class LayoutArea
    {
        internal LayoutArea(int pageNumber, Rectangle bBox)
        {
            PageNumber = pageNumber;
            BBox = bBox;
        }

        internal int PageNumber { get; }
        internal Rectangle BBox { get; }

        public int GetPageNumber() => PageNumber;
    }
}

namespace iText.Layout.Renderer
{
    public interface IRenderer
    {
    }

    public class DrawContext
    {
        private readonly PdfDocument _document;

        internal DrawContext(PdfDocument document)
        {
            _document = document;
        }

        public PdfDocument GetDocument() => _document;
    }

    /// <summary>
    /// Renderer of a table, for subclasses that draw extra borders. Tables here are laid out by Document;
    /// the app derives from this class but never attaches a renderer to a table.
    /// </summary>
    public class TableRenderer : IRenderer
    {
        protected object modelElement;
        /// <summary>
        /// The occupied area is fixed at page 1 with a zero-size box and never updated, unlike
        /// iText, where layout sets it to the space the table actually took.
        /// </summary>
        private LayoutArea _occupiedArea = new(1, new Rectangle(0, 0, 0, 0));

        public TableRenderer(Table modelElement)
        {
            this.modelElement = modelElement;
        }

        /// <summary>
        /// The row range is ignored, so this renderer stands for the whole table; in iText the
        /// range limits the renderer to those rows.
        /// </summary>
        public TableRenderer(Table modelElement, Table.RowRange rowRange) : this(modelElement)
        {
        }

        public virtual IRenderer GetNextRenderer() => new TableRenderer((Table)modelElement);

        /// <summary>
        /// Empty here, whereas iText's TableRenderer draws the table's borders in this method.
        /// </summary>
        protected virtual void DrawBorders(DrawContext drawContext)
        {
        }

        public LayoutArea GetOccupiedArea() => _occupiedArea;

        public Rectangle GetOccupiedAreaBBox()
        {
            var b = _occupiedArea.BBox;
            return new Rectangle(b.GetLeft(), b.GetBottom(), b.GetWidth(), b.GetHeight());
        }
    }
}

namespace iText.Layout
{
    internal static class Keys
    {
        public const int FontColor = 1, FontSize = 2, Bold = 3, TextAlign = 4, VerticalAlign = 5, Background = 6,
            BorderTop = 7, BorderRight = 8, BorderBottom = 9, BorderLeft = 10,
            PaddingTop = 11, PaddingRight = 12, PaddingBottom = 13, PaddingLeft = 14,
            MarginTop = 15, MarginRight = 16, MarginBottom = 17, MarginLeft = 18,
            MinHeight = 19, Width = 20, Radius = 21;
    }

    /// <summary>Holds the properties set on an element or style; setters return the element for chaining.</summary>
    public abstract class ElementPropertyContainer<T> where T : ElementPropertyContainer<T>
    {
        internal Dictionary<int, object> Props { get; } = new();

        internal TValue Get<TValue>(int key, TValue fallback = default) => Props.TryGetValue(key, out var v) ? (TValue)v : fallback;

        public T SetProperty(int property, object value)
        {
            Props[property] = value;
            return (T)this;
        }

        public T SetBold() => SetProperty(Keys.Bold, true);
        public T SetFontColor(Color color) => SetProperty(Keys.FontColor, color);
        public T SetFontSize(float size) => SetProperty(Keys.FontSize, size);
        public T SetTextAlignment(TextAlignment alignment) => SetProperty(Keys.TextAlign, alignment);
        public T SetVerticalAlignment(VerticalAlignment alignment) => SetProperty(Keys.VerticalAlign, alignment);
        public T SetBackgroundColor(Color color) => SetProperty(Keys.Background, color);

        /// <summary>The printout is on white paper, so the colour is blended with white by the opacity.</summary>
        public T SetBackgroundColor(Color color, float opacity) => SetProperty(Keys.Background, color.OverWhite(opacity));

        public T SetBorder(Border border) => SetBorderTop(border).SetBorderRight(border).SetBorderBottom(border).SetBorderLeft(border);
        public T SetBorderTop(Border border) => SetProperty(Keys.BorderTop, border);
        public T SetBorderRight(Border border) => SetProperty(Keys.BorderRight, border);
        public T SetBorderBottom(Border border) => SetProperty(Keys.BorderBottom, border);
        public T SetBorderLeft(Border border) => SetProperty(Keys.BorderLeft, border);
        public T SetBorderRadius(BorderRadius radius) => SetProperty(Keys.Radius, radius);

        public T SetPaddings(float top, float right, float bottom, float left) =>
            SetPaddingTop(top).SetPaddingRight(right).SetProperty(Keys.PaddingBottom, bottom).SetPaddingLeft(left);

        public T SetPaddingTop(float value) => SetProperty(Keys.PaddingTop, value);
        public T SetPaddingRight(float value) => SetProperty(Keys.PaddingRight, value);
        public T SetPaddingLeft(float value) => SetProperty(Keys.PaddingLeft, value);

        public T SetMargins(float top, float right, float bottom, float left) =>
            SetMarginTop(top).SetProperty(Keys.MarginRight, right).SetProperty(Keys.MarginBottom, bottom).SetProperty(Keys.MarginLeft, left);

        public T SetMarginTop(float value) => SetProperty(Keys.MarginTop, value);
        public T SetMinHeight(float value) => SetProperty(Keys.MinHeight, value);
        public T SetWidth(UnitValue width) => SetProperty(Keys.Width, width);
    }

    public class Style : ElementPropertyContainer<Style>
    {
    }

    /// <summary>The text properties an element passes down to its content: font size, weight, colour, alignment and line breaking.</summary>
    internal sealed class TextContext
    {
        public static readonly TextContext Default = new();

        public float Size { get; private init; } = 12;
        public bool Bold { get; private init; }
        public Color Color { get; private init; } = ColorConstants.BLACK;
        public TextAlignment Align { get; private init; } = TextAlignment.LEFT;
        public DefaultSplitCharacters Split { get; private init; } = new();

        public TextContext With(Dictionary<int, object> props) => new()
        {
            Size = props.TryGetValue(Keys.FontSize, out var s) ? (float)s : Size,
            Bold = props.ContainsKey(Keys.Bold) || Bold,
            Color = props.TryGetValue(Keys.FontColor, out var c) ? (Color)c : Color,
            Align = props.TryGetValue(Keys.TextAlign, out var a) ? (TextAlignment)a : Align,
            Split = props.TryGetValue(Property.SPLIT_CHARACTERS, out var p) ? (DefaultSplitCharacters)p : Split
        };
    }
}
