/*
 * Turns enum values and model objects into localized display strings, database names, grid
 * metadata and PDF colors. Enum lists flow from ToStringCollection through GetValues, which
 * filters ProcessOrder, into ToStringKeyValuePair. Grid cells go through Selector: MapProperty
 * renames the property, IsLocalizableForeignKey picks an enum type for it, and then a
 * type-specific format or GetPropertyValue with the model's indexer produces the text. The
 * GridOption helpers pair one localized header with the item's Id as rendered by Selector.
 * SeamedEdge emits an HTML or ZPL fragment and advances a counter on the order it formats.
 */
using System.Collections;
using Data.Models;
using Data.Models.Base;
using Data.Views.Base;
using iText.Kernel.Colors;
using Newtonsoft.Json;
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Support.Extensions;

public static partial class Extensions
{
    /// <summary>
    /// Builds a materialized list with one key/value pair per member that GetValues yields, in the
    /// order Enum.GetValues returns them, each pair produced by ToStringKeyValuePair with the given
    /// localizer; ProcessOrder lists therefore never contain the four members that GetValues
    /// removes.
    /// </summary>
    public static IEnumerable<KeyValuePair<string, string>> ToStringCollection<TEnum>(this ILocalizer localizer)
        where TEnum : Enum => GetValues<TEnum>().Cast<object>().Select(o => ToStringKeyValuePair((TEnum)o, localizer)).ToList();

    /// <summary>
    /// Returns every defined member of TEnum, except that for ProcessOrder the members Laminate,
    /// Duovent, Laser and Paint are dropped.
    /// </summary>
    private static IEnumerable<TEnum> GetValues<TEnum>()
    {
        // Enum.GetValues returns an Array of boxed members, sorted by underlying value.
        var values = Enum.GetValues(typeof(TEnum));

        // Exact type comparison, so only ProcessOrder itself is filtered and every other enum
        // passes through whole.
        if (typeof(TEnum) == typeof(ProcessOrder))
        {
            // ToArray keeps the result assignable to the Array variable, so both branches share
            // the single Cast at the end.
            values = values.Cast<ProcessOrder>().Where(i => i != ProcessOrder.Laminate && i != ProcessOrder.Duovent && i != ProcessOrder.Laser && i != ProcessOrder.Paint).ToArray();
        }

        // The cast succeeds because the elements are boxed TEnum values; in the filtered branch
        // TEnum is ProcessOrder.
        return values.Cast<TEnum>();
    }

    /// <summary>
    /// Sets type to the matching Type when propertyName equals one of these eleven names exactly
    /// (case-sensitive), otherwise to null; a null type makes GetPropertyValue print the raw value
    /// instead of calling EnumToString.
    /// </summary>
    private static void IsLocalizableForeignKey(out Type? type, string propertyName) => type = propertyName switch
    {
        nameof(BranchOffice) => typeof(BranchOffice),
        nameof(DeliveryType) => typeof(DeliveryType),
        nameof(DeliveryStatus) => typeof(DeliveryStatus),
        nameof(GlassFittingPriceType) => typeof(GlassFittingPriceType),
        nameof(PersonType) => typeof(PersonType),
        nameof(PriorityType) => typeof(PriorityType),
        nameof(ProcessOrder) => typeof(ProcessOrder),
        nameof(SaleConcept) => typeof(SaleConcept),
        nameof(StatementConcept) => typeof(StatementConcept),
        nameof(TemperedProcess) => typeof(TemperedProcess),
        nameof(UserRole) => typeof(UserRole),
        _ => null
    };

    /// <summary>
    /// Formats width and height independently through FromValue in the same unit and joins them
    /// with Multiplication; either side may be null and is passed to FromValue as is.
    /// </summary>
    private static string ToDimensions(
        this (float? Width, float? Height) value,
        LinearMeasure linearMeasure,
        ILocalizer localizer)
        => $"{FromValue(linearMeasure, localizer, value.Width)}{Multiplication}{FromValue(linearMeasure, localizer, value.Height)}";

    /// <summary>
    /// Maps each branch to a fixed database name; an undefined value, such as a cast integer,
    /// throws ArgumentOutOfRangeException.
    /// </summary>
    public static string ToDatabase(this BranchOffice value) => value switch
    {
        BranchOffice.Aguascalientes => "tg_aguascalientes",
        BranchOffice.Durango => "tg_durango",
        BranchOffice.Mazatlan => "tg_mazatlan",
        BranchOffice.Torreon => "tg_torreon",
        BranchOffice.Chihuahua => "tg_chihuahua",
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// Dispatches on the runtime interface, with the first matching arm winning, so an object
    /// implementing several interfaces reads IDatabaseModel.Id; null matches no type pattern and
    /// throws.
    /// </summary>
    public static int Id<TItem>(this TItem value) => value switch
    {
        IDatabaseModel databaseModel => databaseModel.Id,
        IOrderModel orderModel => orderModel.Id,
        IViewModel viewModel => viewModel.Id,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// Same dispatch order and null behavior as Id, reading IsActive instead.
    /// </summary>
    public static bool IsActive<TItem>(this TItem value) => value switch
    {
        IDatabaseModel databaseModel => databaseModel.IsActive,
        IOrderModel orderModel => orderModel.IsActive,
        IViewModel viewModel => viewModel.IsActive,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// Deep copy by a Newtonsoft JSON round trip into TItem, so only members the serializer writes
    /// and reads are carried over; a null item serializes to "null", deserializes to null and
    /// throws InvalidOperationException.
    /// </summary>
    public static TItem CloneItem<TItem>(this TItem item)
        => JsonConvert.DeserializeObject<TItem>(JsonConvert.SerializeObject(item)) ?? throw new InvalidOperationException();

    /// <summary>
    /// With wrap false the value is only stringified. With wrap true the index (null becomes 0) is
    /// appended to the opening tag only: value "A", wrapper "b", index 2 gives
    /// "&lt;b2&gt;A&lt;/b&gt;".
    /// </summary>
    private static string WrapIn(this object value, string wrapper, int? index, bool wrap) => !wrap ? $"{value}" : $"<{wrapper}{index.GetValueOrDefault()}>{value}</{wrapper}>";
    /// <summary>
    /// Plain wrapping with matching tags: value "A", wrapper "b" gives "&lt;b&gt;A&lt;/b&gt;".
    /// </summary>
    public static string WrapIn(this object value, string wrapper) => $"<{wrapper}>{value}</{wrapper}>";

    /// <summary>
    /// Maps only Delete, Print, Restore and Unknown; any other dialog type throws.
    /// </summary>
    public static GridOption ToGridOption(this GridDialogType value) => value switch
    {
        GridDialogType.Delete => GridOption.Delete,
        GridDialogType.Print => GridOption.Print,
        GridDialogType.Restore => GridOption.Restore,
        GridDialogType.Unknown => GridOption.Unknown,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// Every accepted combination yields the same localized "Header_Id" header. The inner switches
    /// validate the item instead: SavePrice accepts only IDatabaseModel, the other options accept
    /// all three model interfaces, and Unknown returns empty without checking the item.
    /// </summary>
    public static string PropertyName<TItem>(this GridOption value, TItem item, ILocalizer localizer) => value switch
    {
        GridOption.Delete => item switch
        {
            IDatabaseModel => localizer.Grid["Header_Id"],
            IOrderModel => localizer.Grid["Header_Id"],
            IViewModel => localizer.Grid["Header_Id"],
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.Print => item switch
        {
            IDatabaseModel => localizer.Grid["Header_Id"],
            IOrderModel => localizer.Grid["Header_Id"],
            IViewModel => localizer.Grid["Header_Id"],
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.Restore => item switch
        {
            IDatabaseModel => localizer.Grid["Header_Id"],
            IOrderModel => localizer.Grid["Header_Id"],
            IViewModel => localizer.Grid["Header_Id"],
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.SavePrice => item switch
        {
            IDatabaseModel => localizer.Grid["Header_Id"],
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.Update => item switch
        {
            IDatabaseModel => localizer.Grid["Header_Id"],
            IOrderModel => localizer.Grid["Header_Id"],
            IViewModel => localizer.Grid["Header_Id"],
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.Unknown => string.Empty,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// Mirrors PropertyName and returns the item's Id as formatted by Selector. The SavePrice arm
    /// has no discard case, so a non-IDatabaseModel item raises the language's
    /// SwitchExpressionException rather than ArgumentOutOfRangeException.
    /// </summary>
    public static string PropertyValue<TItem>(this GridOption value, TItem item, ILocalizer localizer) => value switch
    {
        GridOption.Delete => item switch
        {
            IDatabaseModel databaseModel => Selector(databaseModel, nameof(IDatabaseModel.Id), localizer),
            IOrderModel orderModel => Selector(orderModel, nameof(IOrderModel.Id), localizer),
            IViewModel viewModel => Selector(viewModel, nameof(IViewModel.Id), localizer),
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.Print => item switch
        {
            IDatabaseModel databaseModel => Selector(databaseModel, nameof(IDatabaseModel.Id), localizer),
            IOrderModel orderModel => Selector(orderModel, nameof(IOrderModel.Id), localizer),
            IViewModel viewModel => Selector(viewModel, nameof(IViewModel.Id), localizer),
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.Restore => item switch
        {
            IDatabaseModel databaseModel => Selector(databaseModel, nameof(IDatabaseModel.Id), localizer),
            IOrderModel orderModel => Selector(orderModel, nameof(IOrderModel.Id), localizer),
            IViewModel viewModel => Selector(viewModel, nameof(IViewModel.Id), localizer),
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.SavePrice => item switch
        {
            IDatabaseModel databaseModel => Selector(databaseModel, nameof(IDatabaseModel.Id), localizer)
        },
        GridOption.Update => item switch
        {
            IDatabaseModel databaseModel => Selector(databaseModel, nameof(IDatabaseModel.Id), localizer),
            IOrderModel orderModel => Selector(orderModel, nameof(IOrderModel.Id), localizer),
            IViewModel viewModel => Selector(viewModel, nameof(IViewModel.Id), localizer),
            _ => throw new ArgumentOutOfRangeException(nameof(item), item, null)
        },
        GridOption.Unknown => string.Empty,
        _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
    };

    /// <summary>
    /// Converts a highlighter member into an iText DeviceRgb built from 0–255 integer components,
    /// with Base giving white (255, 255, 255); undefined values throw.
    /// </summary>
    public static DeviceRgb Value(this HighlighterColor value)
    {
        var (r, g, b) = value switch
        {
            HighlighterColor.Base => (255, 255, 255),
            HighlighterColor.Blue => (0, 0, 255),
            HighlighterColor.Green => (106, 217, 40),
            HighlighterColor.Orange => (255, 112, 2),
            HighlighterColor.Purple => (163, 48, 134),
            HighlighterColor.Red => (229, 34, 55),
            HighlighterColor.Yellow => (255, 209, 0),
            HighlighterColor.LightBlue => (56, 229, 255),
            HighlighterColor.LightGreen => (197, 251, 114),
            HighlighterColor.LightOrange => (255, 192, 158),
            HighlighterColor.LightPurple => (251, 136, 255),
            HighlighterColor.LightRed => (255, 128, 157),
            HighlighterColor.LightYellow => (252, 244, 133),
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
        // Target-typed new creates the DeviceRgb from the chosen triple.
        return new(r, g, b);
    }

    /// <summary>
    /// Lets a model rename a property before the localizable-key lookup; only Note is affected,
    /// turning "Priority" into "PriorityType" so IsLocalizableForeignKey recognizes it.
    /// </summary>
    private static string MapProperty(this IDatabaseModel model, string propertyName)
    {
        string mappedProperty;

        if (model is Note note)
        {
            switch (propertyName)
            {
                case "Priority":
                    mappedProperty = nameof(PriorityType);
                    break;
                default:
                    mappedProperty = propertyName;
                    break;
            }
        }
        else
        {
            mappedProperty = propertyName;
        }

        return mappedProperty;
    }

    /// <summary>
    /// Reads the raw value through the model's string indexer. With a type, EnumToString converts
    /// it; without one, it is interpolated and null becomes the localized "Not_Applicable" text.
    /// </summary>
    private static string GetPropertyValue(this IDatabaseModel value, string propertyName, ILocalizer localizer, Type? type)
        => type is not null
            ? EnumToString(type, value[propertyName], localizer)
            : $"{value[propertyName] ?? localizer.Shared["Not_Applicable"]}";

    #region Selectors

    /// <summary>
    /// Produces the display text of one property of a database model for grids and reports, using
    /// type-specific formatting where one exists and generic indexer access otherwise.
    /// </summary>
    public static string Selector(this IDatabaseModel value, string propertyName, ILocalizer localizer)
    {
        // The mapped name is used only to find the enum type; the later indexer reads still use
        // the original name, so Note's "Priority" is read as value["Priority"] and converted as
        // PriorityType. The null-conditional lets a null model reach the null arm below.
        IsLocalizableForeignKey(out var type, value?.MapProperty(propertyName) ?? propertyName);

        // Arms are tried in order on the runtime type: currencies go through ToCurrency, dates use
        // the short "d" pattern, specs join the glass type name and the thickness in millimetres
        // with Separator, and "Customer.Name" and "Employee.Name" recurse into the related model.
        // A ProcessError OrderId of null becomes -1 before ToBaseConcept. Integer codes such as
        // Process, MeasureType, HeightType and DrillingType choose between two localized labels,
        // so any value other than the compared one gets the second label. A null model gives
        // "Not_Applicable".
        return value switch
        {
            GlassSpecs glassSpecs => propertyName switch
            {
                nameof(GlassSpecs.Price) => ToCurrency(glassSpecs.Price, localizer),
                nameof(GlassSpecs.Specs) => $"{glassSpecs.GlassType?.Name}{Separator}{FromValue(LinearMeasure.MM, localizer, glassSpecs.Thickness?.Value)}",
                _ => value.GetPropertyValue(propertyName, localizer, type),
            },
            GlassSheet glassSheet => propertyName switch
            {
                nameof(GlassSheet.Specs) => $"{glassSheet.GlassType?.Name}{Separator}{FromValue(LinearMeasure.MM, localizer, glassSheet.Thickness?.Value)}",
                nameof(GlassSheet.Dimensions) => $"{FromValue(LinearMeasure.M, localizer, glassSheet.Width)}{Multiplication}{FromValue(LinearMeasure.M, localizer, glassSheet.Height)}",
                _ => value.GetPropertyValue(propertyName, localizer, type),
            },
            Note note => propertyName switch
            {
                nameof(Note.Date) => $"{note.Date:d}",
                nameof(Note.Freight) => ToCurrency(note.Freight, localizer),
                nameof(Note.PriorityDate) => $"{note.PriorityDate:d}",
                nameof(Note.PriorityPayment) => ToCurrency(note.PriorityPayment, localizer),
                nameof(Note.Advance) => ToCurrency(note.Advance, localizer),
                nameof(Note.Balance) => ToCurrency(note.Balance, localizer),
                nameof(Note.Total) => ToCurrency(note.Total, localizer),
                "Customer.Name" => note.Customer.Selector(nameof(Customer.Name), localizer),
                "Employee.Name" => note.Employee.Selector(nameof(Employee.Name), localizer),
                _ => value.GetPropertyValue(propertyName, localizer, type)
            },
            ProcessError processError => propertyName switch
            {
                nameof(ProcessError.OrderId) => To<SaleConcept>(processError.Concept).ToBaseConcept(processError.OrderId ?? -1),
                _ => value.GetPropertyValue(propertyName, localizer, type)
            },
            MaquilaProcess maquilaProcess => propertyName switch
            {
                nameof(MaquilaProcess.Thickness) => FromValue(LinearMeasure.MM, localizer, maquilaProcess.Thickness) ?? string.Empty,
                nameof(MaquilaProcess.Process) => maquilaProcess.Process == (int)ProcessType.Straigth ? localizer.Shared["Process_Straigth"] : localizer.Shared["Process_Shape"],
                _ => value.GetPropertyValue(propertyName, localizer, type)
            },
            Disaggregated disaggregated => propertyName switch
            {
                nameof(Disaggregated.MeasureType) => disaggregated.MeasureType == (int)FinisherMeasure.Finished ? localizer.Shared["Finished_Measure"] : localizer.Shared["Gap_Measure"],
                nameof(Disaggregated.HeightType) => disaggregated.HeightType == (int)MeasureType.Free ? localizer.Shared["Free_Measure"] : localizer.Shared["Celling_Measure"],
                _ => value.GetPropertyValue(propertyName, localizer, type)
            },
            ExtraPrice prices => propertyName switch
            {
                nameof(ExtraPrice.Thickness) => FromValue(LinearMeasure.MM, localizer, prices.Thickness) ?? string.Empty,
                nameof(ExtraPrice.DrillingType) => prices.DrillingType == (int)DrillingType.Clip ? localizer.Shared["clip"] : localizer.Shared["hinge"],
                _ => value.GetPropertyValue(propertyName, localizer, type)
            },
            null => localizer.Shared["Not_Applicable"],
            _ => value.GetPropertyValue(propertyName, localizer, type)
        };
    }

    #endregion

    /// <summary>
    /// Only OrderCutToSize with SeamedEdge set produces text. Other OrderCutToSize or OrderMeasure
    /// values yield null, which the trailing coalesce turns into an empty string, and any other
    /// type throws.
    /// </summary>
    private static string SeamedEdge(
        this IOrderModel value,
        ILocalizer localizer,
        LineBreak lineBreak = LineBreak.Empty,
        bool onHtml = true)
        => value switch
        {
            OrderCutToSize
            {
                // onHtml wraps the line in a list-group div. ZPL output omits the bold markers and
                // places the text with a ^FO field origin at x 30 and a ^FD/^FS field. The y uses
                // Initial before the post-increment, so Initial 2 gives 2 * RatioY + InitialSpecsY
                // + 40 and leaves Initial at 3; every ZPL call therefore mutates the order and
                // moves the next line down.
                SeamedEdge: true
            } orderSeamedEdge => $"{(onHtml ? "<div class=\"list-group-item\">" : string.Empty)}{(lineBreak == LineBreak.Zpl ? "" : BoldMarkerStart)}{(lineBreak == LineBreak.Zpl ? $"^FO30,{(orderSeamedEdge.Initial++ * RatioY) + InitialSpecsY + 40}^FD" : string.Empty)}{localizer.Grid["Header_SeamedEdge"]}: {(lineBreak == LineBreak.Zpl ? string.Empty : BoldMarkerEnd)}{localizer.Shared["Seamed_Edge"]}{lineBreak.Value()}{(lineBreak == LineBreak.Zpl ? "^FS" : string.Empty)}{(onHtml ? "</div>" : string.Empty)}",
            OrderCutToSize => null,
            OrderMeasure => null,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        } ?? string.Empty;
}
