/*
 * Builds PDF documents with iText and hands the bytes to the browser as file downloads: plain
 * entity lists, note or quotation printouts of a Note's orders, and order sheets. Each public
 * Print overload writes to an in-memory PdfWriter and picks a type whose name selects the page
 * size, localized title, column set and filename pattern. It then adds a logo-and-title or note
 * header, a separator line and one or more tables, closes the document and sends the stream's
 * bytes. Content cells are built by GetCell, which applies a CellStyle's span and look and turns
 * strings holding bold or glass-spec markup into styled text. Values are read by property name
 * through GetValue, and MapProperty, MapDataProperty and ExcludedProperties decide which
 * properties become list columns.
 */
using System.Collections;
using System.Reflection;
using System.Text.RegularExpressions;
using BlazorDownloadFile;
using Data.Models;
using Data.Models.Base;
using Data.Views;
using Data.Views.Base;
using iText.IO.Font;
using iText.IO.Font.Otf;
using iText.IO.Image;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Canvas.Draw;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using iText.Layout.Renderer;
using iText.Layout.Splitting;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Logging;
using Task = System.Threading.Tasks.Task;
using WebApp.Localization.Di;
using WebApp.Services.List;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Storage;
using HighlighterColor = WebApp.Support.Enums.HighlighterColor;

namespace WebApp.Services.Pdf;

public partial class PdfService : IPdfService
{
    /// <summary>
    /// RGB color used for the document title text and for the rule drawn by GetSeparator.
    /// </summary>
    private static readonly DeviceRgb EmphasisColor = new(25, 41, 91);
    /// <summary>
    /// Font color for high-priority values, through the Red style, and for specification text on
    /// order sheets.
    /// </summary>
    private static readonly DeviceRgb RedColor = new(220, 53, 69);
    /// <summary>
    /// One-point black border shared by table header and content cells, and by the outer sides of
    /// the disaggregated measure cells.
    /// </summary>
    private static readonly SolidBorder SolidBorder = new(ColorConstants.BLACK, 1f);

    /// <summary>
    /// Shared style instances that GetCell merges into a cell through extraStyle, after the
    /// CellStyle look has been set.
    /// </summary>
    private static readonly iText.Layout.Style Bold = new iText.Layout.Style().SetBold();
    private static readonly iText.Layout.Style Red = new iText.Layout.Style().SetFontColor(RedColor);

    /// <summary>
    /// Supplies the logo image for the headers and the local time used in filename stamps.
    /// </summary>
    private readonly IDataService _dataService;

    /// <summary>
    /// Receives the finished PDF bytes together with the localized filename.
    /// </summary>
    private readonly BlazorDownloadFile.IBlazorDownloadFileService _downloader;
    /// <summary>
    /// Supplies titles and filenames (Component), field labels (Form), column headers (Grid) and
    /// shared texts (Shared).
    /// </summary>
    private readonly ILocalizer _localizer;
    /// <summary>
    /// Passed to order models when GetValue asks them to build their specification text.
    /// </summary>
    private readonly IListService _listService;
    private readonly ILogger<PdfService> _logger;

    private static int _highlighterColor;

    public PdfService(
        IDataService dataService,
        BlazorDownloadFile.IBlazorDownloadFileService downloader,
        ILocalizer localizer,
        IListService listService,
        ILogger<PdfService> logger,
        ILocalStorage localStorage)
    {
        _dataService = dataService;
        _downloader = downloader;
        _localizer = localizer;
        _listService = listService;
        _logger = logger;
        _highlighterColor = localStorage.Get("highlighter_color", _highlighterColor);
    }

    #region rework

    /// <summary>
    /// Builds one table cell. The style picks a default span, the second switch sets font,
    /// alignment and borders, and the element decides the content. A list of int/string pairs
    /// becomes highlighted paragraphs and returns at once, so extraStyle, center and noWrap are not
    /// applied to it. A string becomes a paragraph that may carry bold or specs markup, and an
    /// Image is scaled to fit. A null element throws NullReferenceException at GetType, and any
    /// other type, including other lists, throws InvalidOperationException.
    /// </summary>
    private static Cell GetCell(object element, CellStyle style, iText.Layout.Style extraStyle = null, (int, int)? span = null, bool center = false, bool noWrap = false)
    {
        // Default (rows, columns) for each style. iText's Cell constructor takes the row span
        // first, so DocumentFooterSignature's (1, 4) is one row by four columns, and
        // DocumentFooterSmall's (1, 7) fills a whole row of the seven-column footer tables.
        var (colspan, rowspan) = style switch
        {
            CellStyle.LogoImage => (1, 1),
            CellStyle.DocumentTitle => (1, 1),
            CellStyle.DocumentHeader => (1, 1),
            CellStyle.DocumentFooter => (1, 1),
            CellStyle.DocumentFooterAnnotations => (1, 1),
            CellStyle.DocumentFooterSignature => (1, 4),
            CellStyle.DocumentFooterSmall => (1, 7),
            CellStyle.TableHeader => (1, 1),
            CellStyle.TableContent => (1, 1),
            CellStyle.TableDisaggregated => (1, 1),
            CellStyle.TableDisaggregatedStart => (1, 1),
            CellStyle.TableDisaggregatedEnd => (1, 1),
            _ => throw new ArgumentOutOfRangeException(nameof(style), style, null)
        };

        // A caller's span replaces both defaults. For example, (3, 1) in GetOrdersHeader makes the
        // logo three rows tall and one column wide.
        var cell = new Cell(span?.Item1 ?? colspan, span?.Item2 ?? rowspan);

        // Both switches list all twelve CellStyle members, so a new member must be added to each,
        // or it throws ArgumentOutOfRangeException.
        switch (style)
        {
            case CellStyle.LogoImage:
                cell.SetBorder(Border.NO_BORDER);
                break;

            // The title sits at the bottom right of the header's second column, beside the logo,
            // with 15 points of padding on the left and right.
            case CellStyle.DocumentTitle:
                cell.SetFontColor(EmphasisColor)
                    .SetFontSize(18f)
                    .SetBold()
                    .SetTextAlignment(TextAlignment.RIGHT)
                    .SetVerticalAlignment(VerticalAlignment.BOTTOM)
                    .SetPaddings(0, 15f, 0, 15f)
                    .SetBorder(Border.NO_BORDER);
                break;

            case CellStyle.DocumentHeader:
                cell.SetFontSize(10f)
                    .SetBorder(Border.NO_BORDER);
                break;

            case CellStyle.DocumentFooter:
                cell.SetFontSize(10f)
                    .SetBorder(Border.NO_BORDER);
                break;

            case CellStyle.DocumentFooterAnnotations:
                cell.SetFontSize(10f)
                    .SetBorder(Border.NO_BORDER)
                    .SetTextAlignment(TextAlignment.JUSTIFIED);
                break;

            case CellStyle.DocumentFooterSignature:
                cell.SetFontSize(10f)
                    .SetBorder(Border.NO_BORDER);
                break;

            case CellStyle.DocumentFooterSmall:
                cell.SetFontSize(6f)
                    .SetBorder(Border.NO_BORDER);
                break;

            case CellStyle.TableHeader:
                cell.SetBackgroundColor(ColorConstants.LIGHT_GRAY)
                    .SetTextAlignment(TextAlignment.CENTER)
                    .SetBold()
                    .SetBorder(SolidBorder);
                break;

            case CellStyle.TableContent:
                cell.SetBorder(SolidBorder);
                break;

            case CellStyle.TableDisaggregated:
                cell.SetFontSize(9f)
                    .SetBorder(SolidBorder);
                break;

            // Start and End cells are laid side by side in the disaggregated grid. Start has no
            // right border and End has no left border, so each pair reads as one box split in two.
            case CellStyle.TableDisaggregatedStart:
                cell.SetFontSize(9f)
                    .SetBorder(Border.NO_BORDER)
                    .SetBorderTop(SolidBorder)
                    .SetBorderBottom(SolidBorder)
                    .SetBorderLeft(SolidBorder);
                break;

            case CellStyle.TableDisaggregatedEnd:
                cell.SetFontSize(9f)
                    .SetBorder(Border.NO_BORDER)
                    .SetBorderTop(SolidBorder)
                    .SetBorderBottom(SolidBorder)
                    .SetBorderRight(SolidBorder);
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(style), style, null);
        }

        // A MarkupString is reduced to its text so that the string branch parses its bold tags.
        // One with no value becomes an empty string.
        if (element is MarkupString markupString)
        {
            element = markupString.ToString() ?? string.Empty;
        }

        var type = element.GetType();

        // Only a closed List<T> enters here. For List<KeyValuePair<int, string>>, each pair
        // becomes its own paragraph; any other List<T> falls through to the switch below and
        // throws.
        if (type is { IsGenericType: true, IsGenericTypeDefinition: false } && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            type = type.GenericTypeArguments[0];

            if (type == typeof(KeyValuePair<int, string>))
            {
                (element as List<KeyValuePair<int, string>>)?.ForEach(i =>
                {
                    // ApplyBold returns false when the value has no bold tag, and the return only
                    // leaves this lambda. That entry adds nothing: (1, "plain") is dropped, while
                    // (5, "<b>Edge</b> polished") adds a paragraph with "Edge" in bold.
                    if (!ApplyBold(out var p, i.Value))
                    {
                        return;
                    }

                    // The key picks the highlight. Key 5 gives a Green background and key 6 a
                    // LightPurple one, both with black text; any other key gives a Base background
                    // with red text. Each background is drawn at 0.4 opacity with rounded 5-point
                    // corners.
                    p.SetTextAlignment(TextAlignment.JUSTIFIED)
                        .SetFontColor(RedColor)
                        .SetBackgroundColor((i.Key switch {
                            5 => WebApp.Support.Enums.HighlighterColor.Green,
                            6 => WebApp.Support.Enums.HighlighterColor.LightPurple,
                            _ => WebApp.Support.Enums.HighlighterColor.Base,
                        }).Value(),0.4f)
                        .SetFontColor(i.Key switch {
                            5 or 6 => ColorConstants.BLACK,
                            _ => RedColor,
                        })
                        .SetPaddingLeft(2f)
                        .SetPaddingRight(2f)
                        .SetBorderRadius(new BorderRadius(5f));

                    cell.Add(p);
                });

                // Returning here skips the extraStyle merge, so callers' styles do not reach list
                // content.
                return cell;
            }
        }

        switch (element)
        {
            case string text:
            {
                // Signature text is followed by a tab to a stop 230 points in, with a solid-line
                // leader that gives a line to sign on.
                if (style == CellStyle.DocumentFooterSignature)
                {
                    cell.Add(new Paragraph(text).Add(new Tab()).AddTabStops(new TabStop(230, TabAlignment.LEFT, new SolidLine())));
                    break;
                }

                // Small footer text is justified and is not parsed for markup, so any tags in it
                // print as written.
                if (style == CellStyle.DocumentFooterSmall)
                {
                    cell.Add(new Paragraph(text).SetTextAlignment(TextAlignment.JUSTIFIED));
                    break;
                }

                var paragraph = new Paragraph();

                // Bold markup takes precedence: when a text holds both bold and specs tags, only
                // the bold branch runs.
                var boldMatches = BoldRegex().Matches(text);
                var specsMatches = SpecsRegex().Matches(text);

                if (boldMatches.Count != 0)
                {
                    // Regex.Split keeps captured groups in its result, so "Cut <b>6 mm</b> clear"
                    // splits into "Cut ", "6 mm" and " clear". A piece is bolded when it equals
                    // the inner text of some match.
                    var matchedStrings = BoldRegex().Split(text);

                    for (var i = 0; i < matchedStrings.Length; i++)
                    {
                        var str = matchedStrings[i];
                        var t = new Text(str);

                        if (boldMatches.Any(m => m.Groups[1].Value == str))
                        {
                            t.SetBold();
                        }

                        paragraph.Add(t);
                    }
                }
                else if (specsMatches.Count != 0)
                {
                    // With four capture groups, Split returns the text before the first match, the
                    // four groups, and then the rest. For "<GlassType3>Clear</GlassType>
                    // <Thickness6>6 mm</Thickness>", specs[1] to specs[4] are "3", "Clear", "6"
                    // and "6 mm". Text outside the first match is not printed, and a digit run too
                    // long for int makes int.Parse throw OverflowException.
                    var specs = SpecsRegex().Split(text);

                    // Each parsed number is turned into a color by ToColor, with true for the
                    // glass type and false for the thickness.
                    paragraph.Add(new Text(specs[2]).SetFontColor(int.Parse(specs[1]).ToColor(true)));
                    paragraph.Add(" — ");
                    paragraph.Add(new Text(specs[4]).SetFontColor(int.Parse(specs[3]).ToColor(false)));
                }
                else
                {
                    paragraph.Add(text);
                }

                // A cell whose whole text is the em dash placeholder is centered even when center
                // is false.
                if (center || text.Equals(" — ".Trim()))
                {
                    paragraph.SetTextAlignment(TextAlignment.CENTER);
                }

                cell.Add(paragraph);

                // Centered cells are also aligned to the middle vertically, so short values line
                // up with taller neighbors in the row.
                if (center)
                {
                    cell.SetVerticalAlignment(VerticalAlignment.MIDDLE);
                }

                if (noWrap)
                {
                    // The property is set on the cell so that the child paragraph inherits it. No
                    // glyph then counts as a place where the line may break.
                    cell.SetProperty(Property.SPLIT_CHARACTERS, new NoWrapSplitCharacters());
                }

                break;
            }

            case Image image:
                // Auto-scaling fits the image to the cell width while keeping its proportions.
                cell.Add(image.SetAutoScale(true));
                break;

            default:
                throw new InvalidOperationException("Unexpected element.");
        }

        // Callers use extraStyle for bold labels, red priority values, centered measure values and
        // red specifications.
        if (extraStyle != null)
        {
            cell.AddStyle(extraStyle);
        }

        return cell;
    }

    /// <summary>
    /// Uses the same splitting as GetCell's string branch but also reports whether any bold tag was
    /// found. On false, the out paragraph is empty and the caller drops it.
    /// </summary>
    private static bool ApplyBold(out Paragraph paragraph, string text)
    {
        var boldMatches = BoldRegex().Matches(text);

        paragraph = new Paragraph();

        if (boldMatches.Count == 0)
        {
            return false;
        }

        var matchedStrings = BoldRegex().Split(text);

        for (var i = 0; i < matchedStrings.Length; i++)
        {
            var str = matchedStrings[i];
            var t = new Text(str);

            if (boldMatches.Any(m => m.Groups[1].Value == str))
            {
                t.SetBold();
            }

            paragraph.Add(t);
        }

        return true;
    }

    #endregion

    #region helpers

    /// <summary>
    /// The lazy .*? stops at the first closing tag, so "&lt;b&gt;a&lt;/b&gt; and
    /// &lt;b&gt;b&lt;/b&gt;" gives two matches rather than one spanning both. Without the
    /// Singleline option, bold text that crosses a line break does not match.
    /// </summary>
    [GeneratedRegex("<b>(.*?)<\\/b>")]
    private static partial Regex BoldRegex();

    /// <summary>
    /// Groups 1 and 3 are the digits after GlassType and Thickness, and groups 2 and 4 are their
    /// labels. Any text may sit between the closing GlassType tag and the Thickness tag.
    /// </summary>
    [GeneratedRegex("<GlassType([0-9]+)>(.*?)<\\/GlassType>.*?<Thickness([0-9]+)>(.*?)<\\/Thickness>")]
    private static partial Regex SpecsRegex();

    /// <summary>
    /// With the default width of 3, this draws a 3-point rule with 3 points of space above and
    /// below.
    /// </summary>
    private static LineSeparator GetSeparator(float width = 3)
    {
        var separator = new SolidLine(width);
        separator.SetColor(EmphasisColor);

        return new LineSeparator(separator).SetMargins(3, 0, 3, 0);
    }

    /// <summary>
    /// GlassFittingBrandView lists and order sheets print on portrait US Letter, 612 points wide.
    /// Every other type prints on Letter rotated to landscape, 792 points wide. Callers subtract 20
    /// points of side margins, leaving 592 or 772 points.
    /// </summary>
    private static PageSize GetPageSize(MemberInfo type) =>
        type.Name switch
        {
            nameof(GlassFittingBrandView) or nameof(OrderPrinter) => PageSize.LETTER,
            _ => PageSize.LETTER.Rotate()
        };

    /// <summary>
    /// Looks up "&lt;TypeName&gt;_DocumentTitle", for example NotePrinter_DocumentTitle for a note
    /// printout.
    /// </summary>
    private string GetTitle(MemberInfo type) => _localizer.Component[type.Name + "_DocumentTitle"];

    /// <summary>
    /// The localised filename pattern (with its .pdf) receives args positionally, so callers must
    /// pass them in the order the resource expects.
    /// </summary>
    private string GetFilename(MemberInfo type, params object[] args) => _localizer.Component[type.Name + "_DocumentFilename", args];

    /// <summary>
    /// A two-column strip: 150 points for the logo and the rest for the title, which is 772 - 150 =
    /// 622 points on a landscape page.
    /// </summary>
    private async Task<Table> GetHeader(MemberInfo type, float width)
    {
        var table = new Table(UnitValue.CreatePointArray(new float[]
        {
            150,
            width - 150,
        }));

        var logo = await _dataService.GetLogo();

        // A missing logo becomes an empty string, because GetCell throws on a null element.
        table.AddCell(GetCell((object)logo ?? string.Empty, CellStyle.LogoImage));
        table.AddCell(GetCell(GetTitle(type), CellStyle.DocumentTitle));

        return table;
    }

    /// <summary>
    /// A seven-column footer whose fixed columns total 380 points, leaving width - 380 for the
    /// first, or 392 points on a landscape page. A note adds a second row of priority annotations,
    /// two empty cells and a four-column signature cell, which fills 1 + 1 + 1 + 4 = 7 columns.
    /// </summary>
    private Table GetNoteFooter(Note note, PrintOption option, float width)
    {
        var table = new Table(UnitValue.CreatePointArray(new float[]
        {
            width - 380,
            60,
            80,
            40,
            80,
            40,
            80,
        })).SetMarginTop(15);

        // Blank strings keep every position filled, so the total stays in the last two columns for
        // both options. For a quotation, the total is Total minus Adjustments, with nulls counted
        // as 0: Total 1200 and Adjustments 200 print 1000 as currency.
        var footer = new List<(string, iText.Layout.Style)>
        {
            (option == PrintOption.Note ? $"{_localizer.Form["Label_Annotations"]}:" : string.Empty, Bold),
            (option == PrintOption.Note ? $"{_localizer.Form["Label_Advance"]}:" : string.Empty, Bold),
            (option == PrintOption.Note ? $"{GetValue(note, "Advance")}" : string.Empty, null),
            (option == PrintOption.Note ? $"{_localizer.Form["Label_Balance"]}:" : string.Empty, Bold),
            (option == PrintOption.Note ? $"{GetValue(note, "Balance")}" : string.Empty, null),
            ($"{_localizer.Form["Label_Total"]}:", Bold),
            ($"{(option == PrintOption.Quotation ?  ((note.Total ?? 0) - (note.Adjustments ?? 0)).ToCurrency() : GetValue(note, "Total"))}", null),
        };

        footer.ForEach(
            i => table.AddCell(
                GetCell(
                    element: i.Item1,
                    style: CellStyle.DocumentFooter,
                    extraStyle: i.Item2
                )
            )
        );

        // A quotation stops after the totals row, without annotations or signature.
        if (option == PrintOption.Quotation)
        {
            return table;
        }

        // The top padding separates the annotations text from the totals row above it.
        table.AddCell(
            GetCell(
                element: $"{GetValue(note, "PriorityAnnotations")}",
                style: CellStyle.DocumentFooterAnnotations
            ).SetPaddingTop(5)
        );

        table.AddCell(GetCell(string.Empty, CellStyle.DocumentFooterAnnotations));
        table.AddCell(GetCell(string.Empty, CellStyle.DocumentFooterAnnotations));
        // Forty points of top padding leave room to sign above the line drawn by the signature
        // style.
        table.AddCell(GetCell($"{_localizer.Form["Label_Signature"]}:", CellStyle.DocumentFooterSignature, Bold)
            .SetPaddingTop(40)
        );

        return table;
    }

    /// <summary>
    /// A three-row header for order sheets in seven columns. The fixed widths total 500 points,
    /// leaving width - 500 for the last column, or 92 points on a portrait page. The logo fills the
    /// first column of all three rows. Row one holds note, date and priority, row two holds
    /// customer and priority date, and row three holds seller.
    /// </summary>
    private async Task<Table> GetOrdersHeader(Note note, float width)
    {
        var table = new Table(UnitValue.CreatePointArray(new float[]
        {
            140,
            50,
            125,
            35,
            60,
            90,
            width - 500,
        }));

        var logo = await _dataService.GetLogo();

        table.AddCell(GetCell((object)logo ?? string.Empty, CellStyle.LogoImage, null, (3, 1)));

        // Priority decides whether the priority value turns red and whether the priority date
        // label and value appear. For other priorities those cells stay blank so the row keeps its
        // columns.
        var isHigh = note.Priority.To<PriorityType>() == PriorityType.High;

        table.AddCell(GetCell(
            element: $"{_localizer.Form["Label_Note"]}:",
            style: CellStyle.DocumentHeader,
            extraStyle: Bold
        ));
        // Unsaved notes, with Id 0, show the shared not-applicable text. Other notes show the id,
        // followed by an em dash and the note number when one is set.
        table.AddCell(GetCell(
            element: note.Id != 0
                ? $"{GetValue(note, "Id")}{(note.NoteNumber != null ? $"{" — "}{GetValue(note, "NoteNumber")}" : string.Empty)}"
                : $"{_localizer.Shared["Not_Applicable"]}",
            style: CellStyle.DocumentHeader
        ));
        table.AddCell(GetCell(
            element: $"{_localizer.Form["Label_Date"]}:",
            style: CellStyle.DocumentHeader,
            extraStyle: Bold
        ));
        table.AddCell(GetCell(
            element: GetValue(note, "Date"),
            style: CellStyle.DocumentHeader
        ));
        table.AddCell(GetCell(
            element: $"{_localizer.Form["Label_Priority"]}:",
            style: CellStyle.DocumentHeader,
            extraStyle: Bold
        ));
        table.AddCell(GetCell(
            element: GetValue(note, "Priority"),
            style: CellStyle.DocumentHeader,
            extraStyle: isHigh ? Red : null
        ));
        table.AddCell(GetCell(
            element: $"{_localizer.Form["Label_Customer"]}:",
            style: CellStyle.DocumentHeader,
            extraStyle: Bold
        ));
        // The customer name spans three columns, leaving the last two for the priority date pair.
        table.AddCell(GetCell(
            element: GetValue(note, "Customer.Name"),
            style: CellStyle.DocumentHeader,
            span: (1, 3)
        ));
        table.AddCell(GetCell(
            element: !isHigh ? string.Empty : $"{_localizer.Form["Label_PriorityDate"]}:",
            style: CellStyle.DocumentHeader,
            extraStyle: Bold
        ));
        table.AddCell(GetCell(
            element: isHigh ? GetValue(note, "PriorityDate") : string.Empty,
            style: CellStyle.DocumentHeader
        ));
        table.AddCell(GetCell(
            element: $"{_localizer.Form["Label_Seller"]}:",
            style: CellStyle.DocumentHeader,
            extraStyle: Bold
        ));
        table.AddCell(GetCell(
            element: GetValue(note, "Employee.Name"),
            style: CellStyle.DocumentHeader,
            span: (1, 3)
        ));

        return table;
    }

    /// <summary>
    /// Uses the same seven column widths as GetNoteFooter. The title and content cells each span
    /// all seven columns in small justified text. The annotations label, two blanks and a
    /// four-column signature cell then fill the last row.
    /// </summary>
    private Table GetOrdersFooter(float width)
    {
        var table = new Table(UnitValue.CreatePointArray(new float[]
        {
            width - 380,
            60,
            80,
            40,
            80,
            40,
            80,
        }));

        table.AddCell(GetCell(
            element: _localizer.Shared["OrderFooter_Title"].Value,
            style: CellStyle.DocumentFooterSmall,
            extraStyle: Bold
        ));
        table.AddCell(GetCell(
            element: _localizer.Shared["OrderFooter_Content"].Value,
            style: CellStyle.DocumentFooterSmall
        ));
        table.AddCell(GetCell(
            element: $"{_localizer.Form["Label_Annotations"]}:",
            style: CellStyle.DocumentFooterAnnotations,
            extraStyle: Bold
        ));
        table.AddCell(GetCell(string.Empty, CellStyle.DocumentFooterAnnotations));
        table.AddCell(GetCell(string.Empty, CellStyle.DocumentFooterAnnotations));
        table.AddCell(GetCell(
            element: $"{_localizer.Form["Label_Signature"]}:",
            style: CellStyle.DocumentFooterSignature,
            extraStyle: Bold
        ));

        return table;
    }

    /// <summary>
    /// Maps a model property to the name used for its header key and for duplicate removal in
    /// GetProperties. Several properties can share one target: GlassSheetView's Type and Thickness
    /// both become Specs, so one Specs column stands for both. In the SupplierView branch, nameof
    /// yields only member names, so CustomerView's names match SupplierView properties of the same
    /// names.
    /// </summary>
    private static string MapProperty(MemberInfo type, string propertyName) =>
        type.Name switch
        {
            nameof(CustomerView) => propertyName switch
            {
                nameof(CustomerView.Rfc) => nameof(CustomerView.RFC),
                nameof(CustomerView.Type) => nameof(CustomerView.PersonType),
                _ => propertyName
            },

            nameof(GlassSheetView) => propertyName switch
            {
                nameof(GlassSheetView.Type) => nameof(GlassSheetView.Specs),
                nameof(GlassSheetView.Thickness) => nameof(GlassSheetView.Specs),
                nameof(GlassSheetView.Width) => nameof(GlassSheetView.Dimensions),
                nameof(GlassSheetView.Height) => nameof(GlassSheetView.Dimensions),
                _ => propertyName
            },

            nameof(NoteView) => propertyName switch
            {
                nameof(NoteView.Customer) => nameof(NoteView.BusinessName),
                _ => propertyName
            },

            nameof(SupplierView) => propertyName switch
            {
                nameof(CustomerView.Rfc) => nameof(CustomerView.RFC),
                nameof(CustomerView.Type) => nameof(CustomerView.PersonType),
                _ => propertyName
            },

            nameof(Discount) => propertyName switch
            {
                nameof(Discount.GlassTypeId) => nameof(GlassSpecs.GlassType),
                nameof(Discount.ThicknessId) => nameof(GlassSpecs.Thickness),
                _ => propertyName
            },

            nameof(TemperedPriceView) => propertyName switch
            {
                nameof(TemperedPriceView.Type) => nameof(TemperedPriceView.Specs),
                nameof(TemperedPriceView.Thickness) => nameof(TemperedPriceView.Specs),
                nameof(TemperedPriceView.NormalPrice1) => nameof(TemperedPriceView.NormalFactoryPrice),
                nameof(TemperedPriceView.TemplatePrice1) => nameof(TemperedPriceView.TemplateFactoryPrice),
                nameof(TemperedPriceView.NormalPrice2) => nameof(TemperedPriceView.NormalPublicPrice),
                nameof(TemperedPriceView.TemplatePrice2) => nameof(TemperedPriceView.TemplatePublicPrice),
                nameof(TemperedPriceView.NormalPrice3) => nameof(TemperedPriceView.NormalForeignPrice),
                nameof(TemperedPriceView.TemplatePrice3) => nameof(TemperedPriceView.TemplateForeignPrice),
                _ => propertyName
            },

            _ => propertyName
        };

    /// <summary>
    /// Maps a property to the name read for data, which may differ from the header name.
    /// TemperedPriceView's NormalPrice1 is headed as NormalFactoryPrice but still read as
    /// NormalPrice1. CustomerView keeps Rfc here while its header becomes RFC.
    /// </summary>
    private static string MapDataProperty(MemberInfo type, string propertyName) =>
        type.Name switch
        {
            nameof(GlassSheetView) => propertyName switch
            {
                nameof(GlassSheetView.Type) => nameof(GlassSheetView.Specs),
                nameof(GlassSheetView.Thickness) => nameof(GlassSheetView.Specs),
                nameof(GlassSheetView.Width) => nameof(GlassSheetView.Dimensions),
                nameof(GlassSheetView.Height) => nameof(GlassSheetView.Dimensions),
                _ => propertyName
            },

            nameof(TemperedPriceView) => propertyName switch
            {
                nameof(TemperedPriceView.Type) => nameof(TemperedPriceView.Specs),
                nameof(TemperedPriceView.Thickness) => nameof(TemperedPriceView.Specs),
                _ => propertyName
            },

            _ => propertyName
        };

    /// <summary>
    /// Names dropped from automatic columns: IsActive and Item for every type, plus the listed
    /// members of GlassFittingView, Discount and ProcessErrorReportView. Matching is by property
    /// name.
    /// </summary>
    private static IEnumerable<string> ExcludedProperties(MemberInfo type) =>
        new List<string>
        {
            nameof(IDatabaseModel.IsActive),
            nameof(ISelectListModel.Item),
        }.Concat(
            type.Name switch
            {
                nameof(GlassFittingView) => new List<string> { nameof(GlassFittingView.Picture) },
                nameof(Discount) => new List<string> { nameof(Discount.PriceWithKits), nameof(Discount.GlassFittingColors), nameof(Discount.GlassTypeList), nameof(Discount.Thicknesses) },
                nameof(ProcessErrorReportView) => new List<string> { nameof(ProcessErrorReportView.Concept) },
                _ => new List<string>()
            }
        );

    /// <summary>
    /// Distinct removes duplicates created by the mapping, keeping header and data columns in step;
    /// a header's data is read from the first property mapped to it.
    /// </summary>
    private static IEnumerable<string> GetProperties(Type type, bool isHeader) => type.GetProperties()
        .ExceptBy(ExcludedProperties(type), static i => i.Name)
        .DistinctBy(i => MapProperty(type, i.Name))
        .Select(i => isHeader ? MapProperty(type, i.Name) : MapDataProperty(type, i.Name))
        .Distinct();

    /// <summary>
    /// Returns the column count together with the header texts, and the count sizes the iText
    /// Table. Note and quotation printouts use a fixed list of six headers that must match the six
    /// slots per row from the order overload of GetTableData. Other types get one header per
    /// property from GetProperties, localized as "Header_&lt;name&gt;".
    /// </summary>
    private (int, IEnumerable<string>) GetTableHeaders(Type type)
    {
        var list = type.Name switch
        {
            nameof(NotePrinter) or nameof(QuotationPrinter) => new List<string>
            {
                _localizer.Grid["Header_Concept"], _localizer.Grid["Header_Specs"], _localizer.Grid["Header_Dimensions_Zpl"],
                _localizer.Grid["Header_Specifications"], _localizer.Grid["Header_Quantity"], _localizer.Grid["Header_Subtotal"]
            },

            _ => GetProperties(type, true)
                .Select(i => _localizer.Grid[$"Header_{i}"].Value)
                .ToList()
        };

        return (list.Count, list);
    }

    private IEnumerable<Cell> GetTableData(IEnumerable<IOrderModel> list)
    {
        var data = new List<Cell>();

        list.ToList().ForEach(i =>
        {
            // A glass fitting's concept spans four columns in place of concept, specs, dimensions
            // and full specifications, so 4 + 2 still fills six slots. Concepts of other orders
            // are centered. The check compares exact runtime types, so a subclass of
            // OrderGlassFitting takes the six-cell path.
            data.Add(GetCell(GetValue(i, "Concept"), CellStyle.TableContent, null, (1, i.GetType() == typeof(OrderGlassFitting) ? 4 : 1), i.GetType() != typeof(OrderGlassFitting)));

            if (i.GetType() != typeof(OrderGlassFitting))
            {
                // Specs and dimensions are centered and set not to break, keeping each value on
                // one line.
                data.Add(GetCell(GetValue(i, "Specs"), CellStyle.TableContent, center: true, noWrap: true));
                data.Add(GetCell(GetValue(i, "Dimensions"), CellStyle.TableContent, center: true, noWrap: true));
                data.Add(GetCell(GetValue(i, "FullSpecs"), CellStyle.TableContent));
            }

            data.Add(GetCell(GetValue(i, "Quantity"), CellStyle.TableContent, center: true));
            data.Add(GetCell(GetValue(i, "Total"), CellStyle.TableContent, center: true));
        });

        return data;
    }

    private IEnumerable<Cell> GetTableData(IEnumerable<object> list)
    {
        // The element type comes from the collection's runtime type, so the data must be a generic
        // collection such as List<T>. An array has no generic arguments, and indexing them throws
        // IndexOutOfRangeException.
        var type = list.GetType().GetGenericArguments()[0];

        // Cells come out row by row, one per data property, in the order GetProperties gives for
        // the headers, so the table wraps them into rows of itemSize.
        return list.ToList()
            .SelectMany(_ => GetProperties(type, false),
                (i, property) => GetCell(GetValue(i, property), CellStyle.TableContent));
    }

    /// <summary>
    /// Reads a value by property name. The arms are tested in order, so a model implementing
    /// IDatabaseModel is read through that arm first. For orders, FullSpecs comes from
    /// SpecificationsList when asOrders is set and from Specifications otherwise, both with Lf line
    /// breaks; other names go to the model's Selector. An item matching no arm throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private object GetValue<TItem>(TItem item, string propertyName, bool asOrders = false) => item switch
    {
        IDatabaseModel db => db.Selector(propertyName, _localizer),

        IOrderModel order => propertyName switch
        {
            nameof(IOrderModel.FullSpecs) => asOrders
                ? order.SpecificationsList(_localizer, _listService, false, LineBreak.Lf)
                : order.Specifications(_localizer, _listService, false, LineBreak.Lf),

            _ => order.Selector(propertyName, _localizer)
        },

        IViewModel view => view.Selector(propertyName, _localizer),

        _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
    };

    #endregion

    #region printers

    /// <summary>
    /// Renders a note or a quotation on landscape Letter: logo header, a six-column block of note
    /// details, then one table of all active orders with the totals footer. The document must be
    /// closed before stream.ToArray so that the PDF is complete.
    /// </summary>
    private async Task PrintNote(Note note, PrintOption option)
    {
        var stream = new MemoryStream();
        var writer = new PdfWriter(stream);

        // Keeps the MemoryStream open when the writer closes, so it can still be read and is
        // disposed at the end.
        writer.SetCloseStream(false);

        // The printer type is the key for page size, title, column headers and filename.
        var type = option switch
        {
            PrintOption.Quotation => typeof(QuotationPrinter),
            PrintOption.Note => typeof(NotePrinter),
            _ => throw new ArgumentOutOfRangeException(nameof(option), option, null)
        };

        var pdfDocument = new PdfDocument(writer);

        pdfDocument.SetDefaultPageSize(GetPageSize(type));

        var document = new Document(pdfDocument);

        document.SetMargins(10, 10, 10, 10);

        // Margins of 10 on each side leave the page width minus 20, which is 772 points on
        // landscape Letter.
        var width = document.GetPdfDocument().GetDefaultPageSize().GetWidth() - 20;

        document.Add(await GetHeader(type, width));
        document.Add(GetSeparator());

        // head
        var isHigh = note.Priority.To<PriorityType>() == PriorityType.High;
        // Freight counts only when it is set and not zero.
        var hasFreight = note.Freight is not (null or 0);
        // Twelve label/value entries fill two rows of the six-column table below. For high
        // priority the last pair shows the priority date and hour; otherwise it shows freight when
        // present, or blanks.
        var list = new List<(string, iText.Layout.Style)>
        {
            ($"{_localizer.Form["Label_Note"]}:", Bold),
            (note.Id != 0
                ? $"{GetValue(note, "Id")}" +
                  $"{(note.NoteNumber != null
                      ? $"{" — "}{GetValue(note, "NoteNumber")}"
                      : string.Empty)}"
                : $"{_localizer.Shared["Not_Applicable"]}", null),
            ($"{_localizer.Form["Label_Customer"]}:", Bold),
            ($"{GetValue(note, "Customer.Name")}", null),
            ($"{_localizer.Form["Label_Priority"]}:", Bold),
            ($"{GetValue(note, "Priority")}", isHigh ? Red : null),
            ($"{_localizer.Form["Label_Date"]}:", Bold),
            ($"{GetValue(note, "Date")}", null),
            ($"{_localizer.Form["Label_Seller"]}:", Bold),
            ($"{GetValue(note, "Employee.Name")}", null),
            (!isHigh ? (!hasFreight ? string.Empty : $"{_localizer.Form["Label_Freight"]}:") : $"{_localizer.Form["Label_PriorityDate"]}:", Bold),
            (!isHigh ? (!hasFreight ? string.Empty : $"{GetValue(note, "Freight")}") : $"{GetValue(note, "PriorityDate")} | {GetValue(note, "PriorityHour")}", null),
        };

        // The fixed columns total 485 points, so the fourth takes width - 485, which is 287 points
        // on landscape Letter.
        var header = new Table(UnitValue.CreatePointArray(new float[]
        {
            60, 150, 60, width - 485, 105, 110,
        }));

        list.ForEach(i =>
        {
            header.AddCell(GetCell(i.Item1, CellStyle.DocumentHeader, i.Item2));
        });

        // Priority payment
        if (isHigh)
        {
            // High priority adds a third row with the payment in the last two columns; four blank
            // cells keep it aligned.
            List<(string, iText.Layout.Style)> priorityCells = new()
            {
                (string.Empty, null),
                (string.Empty, null),
                (string.Empty, null),
                (string.Empty, null),
                ($"{_localizer.Form["Label_PriorityPayment"]}:", Bold),
                ($"{GetValue(note, "PriorityPayment")}", null),
            };

            priorityCells.ForEach(i =>
            {
                header.AddCell(GetCell(i.Item1, CellStyle.DocumentHeader, i.Item2));
            });
        }

        // Freight row
        if (isHigh && hasFreight)
        {
            // With high priority, freight cannot use the second row, which holds the priority
            // date, so it gets a row of its own.
            List<(string, iText.Layout.Style)> freightCells = new()
            {
                (string.Empty, null),
                (string.Empty, null),
                (string.Empty, null),
                (string.Empty, null),
                (!hasFreight ? string.Empty : $"{_localizer.Form["Label_Freight"]}:", Bold),
                (!hasFreight ? string.Empty : $"{GetValue(note, "Freight")}", null),
            };

            freightCells.ForEach(i =>
            {
                header.AddCell(GetCell(i.Item1, CellStyle.DocumentHeader, i.Item2));
            });
        }

        document.Add(header);

        // itemSize is six for both printer types, so each order must yield exactly six column
        // slots.
        var (itemSize, columns) = GetTableHeaders(type);

        // Header cells repeat on each page the table covers. The extend options stretch the last
        // row down to the page bottom, including before a page split.
        var table = new Table(itemSize)
            .SetMarginTop(10)
            .SetWidth(UnitValue.CreatePercentValue(100))
            .SetExtendBottomRowOnSplit(true)
            .SetExtendBottomRow(true);

        // body

        var tableData = new List<IOrderModel>();

        // Orders appear as cut-to-size, then measure, then glass sheet, then fittings. Inactive
        // orders are removed after the lists are merged.
        tableData.AddRange(note.CutToSizeOrders);
        tableData.AddRange(note.MeasureOrders);
        tableData.AddRange(note.GlassSheetOrders);
        tableData.AddRange(note.GlassFittingOrders);
        tableData.RemoveAll(i => !i.IsActive);

        columns.ToList().ForEach(i =>
        {
            table.AddHeaderCell(GetCell(i, CellStyle.TableHeader));
        });

        GetTableData(tableData).ToList().ForEach(i =>
        {
            table.AddCell(i);
        });

        // footer
        table.AddCell(new Cell(1, itemSize).SetBorder(Border.NO_BORDER));
        // A borderless full-width row follows the data. The note footer sits in one footer cell
        // that spans all columns, so iText places it at the table's bottom on each page the table
        // reaches.
        table.AddFooterCell(new Cell(1, itemSize)
            .SetBorder(Border.NO_BORDER)
            .Add(GetNoteFooter(note, option, width))
        );

        document.Add(table);
        document.Close();

        // Filename arguments differ by option: a note passes its Id and then the time stamp, while
        // a quotation passes only the stamp. Each resource pattern expects its own order.
        var _params = new List<object>();

        if (option == PrintOption.Note)
        {
            _params.Add(GetValue(note, "Id"));
        }

        // Local time formatted as year, month, day, an underscore, hour and minute.
        _params.Add(_dataService.GetLocalDate().ToString("yyyyMMdd_HHmm"));

        await _downloader.DownloadFile(GetFilename(type, _params.ToArray()), stream.ToArray());

        await stream.DisposeAsync();
    }

    /// <summary>
    /// Builds order sheets on portrait Letter. Cut-to-size and glass sheet orders share one
    /// six-column table. Each measure order then gets its own page with the note header, an image,
    /// its details and a grid of disaggregated measures. Fittings are not read here; without active
    /// orders of these kinds, the PDF holds only the header and separator.
    /// </summary>
    private async Task PrintOrders(Note note)
    {
        var stream = new MemoryStream();
        var writer = new PdfWriter(stream);

        writer.SetCloseStream(false);

        var type = typeof(OrderPrinter);
        var pdfDocument = new PdfDocument(writer);

        pdfDocument.SetDefaultPageSize(GetPageSize(type));

        var document = new Document(pdfDocument);

        document.SetMargins(10, 10, 10, 10);

        var width = document.GetPdfDocument().GetDefaultPageSize().GetWidth() - 20;

        document.Add(await GetOrdersHeader(note, width));
        document.Add(GetSeparator());

        var orders = new List<IOrderModel>();

        orders.AddRange(note.CutToSizeOrders);
        orders.AddRange(note.GlassSheetOrders);
        orders.AddRange(note.MeasureOrders);
        orders.RemoveAll(i => !i.IsActive);

        // Exact type matches split the merged list, and cut-to-size orders stay ahead of glass
        // sheet orders, following the AddRange sequence.
        var tableData = orders.Where(i => i.GetType() == typeof(OrderCutToSize)
                                          || i.GetType() == typeof(OrderGlassSheet))
            .ToList();

        var measureData = orders.Where(i => i.GetType() == typeof(OrderMeasure))
            .Cast<OrderMeasure>()
            .ToList();

        if (tableData.Count > 0)
        {
            var table = new Table(6)
                .SetMarginTop(10)
                .SetWidth(UnitValue.CreatePercentValue(100))
                .SetExtendBottomRowOnSplit(true)
                .SetExtendBottomRow(true);

            table.AddHeaderCell(GetCell(_localizer.Grid["Header_Id"].Value, CellStyle.TableHeader));
            table.AddHeaderCell(GetCell(_localizer.Grid["Header_Quantity"].Value, CellStyle.TableHeader));
            // The positional arguments set center to false and noWrap to true, keeping the Specs
            // header on one line.
            table.AddHeaderCell(GetCell(_localizer.Grid["Header_Specs"].Value, CellStyle.TableHeader, null, null, false, true));
            table.AddHeaderCell(GetCell(_localizer.Grid["Header_Dimensions_Zpl"].Value, CellStyle.TableHeader));
            table.AddHeaderCell(GetCell(_localizer.Grid["Header_Concept"].Value, CellStyle.TableHeader));
            table.AddHeaderCell(GetCell(_localizer.Grid["Header_Specifications"].Value, CellStyle.TableHeader));

            tableData.ForEach(i =>
            {
                table.AddCell(GetCell(GetValue(i, "Id"), CellStyle.TableContent, center: true, noWrap: true));
                table.AddCell(GetCell(GetValue(i, "Quantity"), CellStyle.TableContent, center: true));
                table.AddCell(GetCell(GetValue(i, "Specs"), CellStyle.TableContent, center: true, noWrap: true));
                table.AddCell(GetCell(GetValue(i, "DimensionsExtra"), CellStyle.TableContent, center: true, noWrap: true));
                table.AddCell(GetCell(GetValue(i, "Concept"), CellStyle.TableContent, center: true));
                // With asOrders true, specifications are read through SpecificationsList. Red
                // applies only when that returns a string, because a list of highlighted pairs
                // returns from GetCell before extraStyle is used.
                table.AddCell(GetCell(GetValue(i, "FullSpecs", true), CellStyle.TableContent, Red));
            });

            // A second separator is drawn under the first before the order table.
            document.Add(GetSeparator());
            table.AddCell(new Cell(1, 6).SetBorder(Border.NO_BORDER));
            table.AddFooterCell(new Cell(1, 6)
                .SetBorder(Border.NO_BORDER)
                .Add(GetOrdersFooter(width))
            );

            document.Add(table);
        }

        if (measureData.Count > 0)
        {
            // When the order table exists, measure orders start on a new page. Otherwise the first
            // measure order shares the first page and its existing header.
            if (tableData.Any())
            {
                document.Add(new AreaBreak(AreaBreakType.NEXT_PAGE));
            }

            foreach (var (order, index) in measureData.Select((item, index) => (item, index)))
            {
                // The header is added for every measure page except the first page, when that page
                // already carries one.
                if (tableData.Any() || index > 0)
                {
                    document.Add(await GetOrdersHeader(note, width));
                    document.Add(GetSeparator());
                }

                // Two columns at 30 and 70 percent. An empty top-left cell sits beside the image,
                // which spans rows 1 to 11 of the right column. The ten label and value cells that
                // follow stack in the left column through rows 2 to 11, and the disaggregated
                // header and grid make row 12.
                var table = new Table(UnitValue.CreatePercentArray(new float[]
                    {
                        30, 70,
                    }))
                    .SetWidth(UnitValue.CreatePercentValue(100))
                    .SetExtendBottomRowOnSplit(true)
                    .SetExtendBottomRow(true);

                table.AddCell(GetCell(string.Empty, CellStyle.DocumentHeader));

                try
                {
                    // CreatePng throws on bytes it cannot decode as a PNG, and the catch below
                    // handles that.
                    table.AddCell(GetCell(
                        new Image(ImageDataFactory.CreatePng(order.SystemModelImage)),
                        CellStyle.LogoImage,
                        span: (11, 1)
                    ));
                }
                catch (Exception e)
                {
                    // A failed image decode leaves a blank cell instead so the page still prints;
                    // the span matches the image cell.
                    table.AddCell(GetCell(string.Empty, CellStyle.LogoImage, span: (11, 1)));
                    _logger.LogInformation("System image loading exception: {time}, message: {e}", DateTime.Now, e.Message);
                }

                // A centered style for the value cells, since TableContent does not center by
                // itself.
                var style = new iText.Layout.Style().SetTextAlignment(TextAlignment.CENTER);
                table.AddCell(GetCell(_localizer.Grid["Header_Quantity"].Value, CellStyle.TableHeader));
                table.AddCell(GetCell(GetValue(order, "Quantity"), CellStyle.TableContent, style));
                table.AddCell(GetCell(_localizer.Grid["Header_Specs"].Value, CellStyle.TableHeader));
                table.AddCell(GetCell(GetValue(order, "Specs"), CellStyle.TableContent, style));
                table.AddCell(GetCell(_localizer.Grid["Header_MeasureType"].Value, CellStyle.TableHeader));
                table.AddCell(GetCell(GetValue(order, "MeasureType"), CellStyle.TableContent, style));
                table.AddCell(GetCell(_localizer.Grid["Header_Concept"].Value, CellStyle.TableHeader));
                table.AddCell(GetCell(GetValue(order, "Concept"), CellStyle.TableContent, style));
                table.AddCell(GetCell(_localizer.Grid["Header_Specifications"].Value, CellStyle.TableHeader));
                // A minimum height of 200 points reserves space for the specifications beside the
                // image.
                table.AddCell(GetCell(GetValue(order, "FullSpecs", true), CellStyle.TableContent, Red)
                    .SetMinHeight(200)
                );

                // Five columns at 10, 33, 12, 33 and 12 percent: a quantity cell followed by two
                // Start/End pairs.
                var disaggregated = new Table(UnitValue.CreatePercentArray(new float[]
                    {
                        10, 33, 12, 33, 12,
                    }))
                    .SetWidth(UnitValue.CreatePercentValue(100));

                if (order.Disaggregated != null)
                {
                    foreach (var (item, i) in order.Disaggregated.Select((item, index) => (item, index)))
                    {
                        // Each entry gives a quantity and an upper and a lower row text.
                        var (quantity, rowUp, rowDown) = item;

                        // Entries whose lower row is empty or "0" add no cells.
                        if (string.IsNullOrEmpty(rowDown) || rowDown == "0")
                        {
                            continue;
                        }

                        // A quantity cell comes before even-indexed entries only, so entries 0 and
                        // 1 give quantity, up, down, up, down: one full row of five. i is the
                        // position in Disaggregated, counting skipped entries. A quantity of 0 or
                        // less leaves the cell blank.
                        if (i % 2 == 0)
                        {
                            disaggregated.AddCell(GetCell(quantity > 0 ? quantity.ToString() : string.Empty, CellStyle.TableDisaggregated));
                        }

                        disaggregated.AddCell(GetCell(rowUp, CellStyle.TableDisaggregatedStart));
                        disaggregated.AddCell(GetCell(rowDown, CellStyle.TableDisaggregatedEnd));
                    }
                }

                table.AddCell(GetCell(_localizer.Grid["Header_DisaggregatedMeasures"].Value, CellStyle.TableHeader));
                // The nested grid fills the right column of row 12, beside its header.
                table.AddCell(disaggregated);

                table.AddCell(new Cell(1, 2).SetBorder(Border.NO_BORDER));
                // The annotations and signature footer spans both columns and is repeated by iText
                // on each page this table reaches.
                table.AddFooterCell(new Cell(1, 2)
                    .SetBorder(Border.NO_BORDER)
                    .Add(GetOrdersFooter(width))
                );

                document.Add(table);

                // No break follows the last measure order, so the document does not end on a blank
                // page.
                if (index < measureData.Count - 1)
                {
                    document.Add(new AreaBreak(AreaBreakType.NEXT_PAGE));
                }
            }
        }

        document.Close();

        // The order sheet filename receives the note Id and then the local time stamp.
        await _downloader.DownloadFile(GetFilename(type, GetValue(note, "Id"), _dataService.GetLocalDate().ToString("yyyyMMdd_HHmm")), stream.ToArray());

        await stream.DisposeAsync();
    }

    /// <summary>
    /// Prints any list of entities. The runtime element type picks page size, title, columns and
    /// filename, and each item becomes one table row. The collection must be generic, as
    /// GetTableData also requires.
    /// </summary>
    public async Task Print(IEnumerable<object> data, params object[] titleArgs)
    {
        var type = data.GetType().GetGenericArguments()[0];

        var stream = new MemoryStream();
        var writer = new PdfWriter(stream);

        writer.SetCloseStream(false);

        var pdfDocument = new PdfDocument(writer);

        pdfDocument.SetDefaultPageSize(GetPageSize(type));

        var document = new Document(pdfDocument);

        document.SetMargins(10, 10, 10, 10);

        var width = document.GetPdfDocument().GetDefaultPageSize().GetWidth() - 20;

        document.Add(await GetHeader(type, width));

        document.Add(GetSeparator());

        var (itemSize, columns) = GetTableHeaders(type);

        // Unlike the note and order tables, this table does not stretch its last row to the page
        // bottom.
        var table = new Table(itemSize).SetMarginTop(10).SetWidth(UnitValue.CreatePercentValue(100));

        columns.ToList().ForEach(i =>
        {
            table.AddHeaderCell(GetCell(i, CellStyle.TableHeader));
        });

        GetTableData(data).ToList().ForEach(i =>
        {
            table.AddCell(i);
        });

        document.Add(table);
        document.Close();

        // List filenames receive only the time stamp, as the first positional argument.
        await _downloader.DownloadFile(
            GetFilename(type, _dataService.GetLocalDate().ToString("yyyyMMdd_HHmm")),
            stream.ToArray());

        await stream.DisposeAsync();
    }

    /// <summary>
    /// Routes Quotation and Note to PrintNote and Order to PrintOrders. Any other option throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public async Task Print(Note note, PrintOption option)
    {
        switch (option)
        {
            case PrintOption.Quotation or PrintOption.Note:
                await PrintNote(note, option);
                break;

            case PrintOption.Order:
                await PrintOrders(note);
                break;

            default:
                throw new ArgumentOutOfRangeException(nameof(option), option, null);
        }
    }

    #endregion

    #region classes

    /// <summary>
    /// An empty marker type: only its name is used, to pick page size, title, headers and filename.
    /// </summary>
    private class NotePrinter
    {
    }

    private class QuotationPrinter
    {
    }

    private class OrderPrinter
    {
    }

    /// <summary>
    /// Treats no glyph as a place where a line may break; GetCell attaches it to cells printed with
    /// noWrap.
    /// </summary>
    private class NoWrapSplitCharacters : DefaultSplitCharacters
    {
        public override bool IsSplitCharacter(GlyphLine text, int glyphPos)
        {
            return false;
        }
    }

    private class TableBorderRenderer : TableRenderer
    {
        public TableBorderRenderer(Table modelElement, Table.RowRange rowRange) : base(modelElement, rowRange)
        {
        }

        public TableBorderRenderer(Table modelElement) : base(modelElement)
        {
        }

        public override IRenderer GetNextRenderer()
        {
            return new TableBorderRenderer((Table)modelElement);
        }

        protected override void DrawBorders(DrawContext drawContext)
        {
            var rect = GetOccupiedAreaBBox();

            var page = drawContext.GetDocument().GetPage(GetOccupiedArea().GetPageNumber());
            var canvas = new PdfCanvas(page.NewContentStreamAfter(), page.GetResources(), drawContext.GetDocument());

            var width = 0.5f;

            rect.ApplyMargins(width, width, width, width, false);

            canvas.SaveState()
                .SetLineWidth(width)
                .SetStrokeColor(new DeviceRgb(255, 255, 255))
                .Rectangle(rect)
                .Stroke()
                .RestoreState();

            canvas.SaveState()
                .SetLineWidth(width)
                .SetStrokeColor(new DeviceRgb(255, 0, 0))
                .RoundRectangle(rect.GetLeft(), rect.GetBottom(), rect.GetWidth(), rect.GetHeight(), 5)
                .Stroke()
                .RestoreState();

            base.DrawBorders(drawContext);
        }
    }

    /// <summary>
    /// Each member selects a default span and a look in GetCell. The two Disaggregated edge styles
    /// form the split boxes of the measure grid.
    /// </summary>
    private enum CellStyle
    {
        LogoImage,
        DocumentTitle,
        DocumentHeader,
        DocumentFooter,
        DocumentFooterAnnotations,
        DocumentFooterSignature,
        DocumentFooterSmall,
        TableHeader,
        TableContent,
        TableDisaggregated,
        TableDisaggregatedStart,
        TableDisaggregatedEnd,
    }

    #endregion
}
