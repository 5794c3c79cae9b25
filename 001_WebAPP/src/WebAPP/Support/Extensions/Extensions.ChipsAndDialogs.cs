using Data.Models;
using Data.Support.Enums;
using Havit;
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Support.Extensions;

public static partial class Extensions
{
    /// <summary>
    /// Text of a filter chip: the filter's header, then the chosen values.
    /// </summary>
    public static string ChipSelector(this IEnumerable<KeyValuePair<int, string>> value, ILocalizer localizer, FilterType filterType) =>
        value.ChipSelector(localizer, filterType.GetName());

    public static string ChipSelector(this IEnumerable<KeyValuePair<int, string>> value, ILocalizer localizer, string filter) =>
        $"{localizer.Filter[$"Header_{char.ToUpperInvariant(filter[0])}{filter[1..]}"]}: {string.Join(", ", value?.Select(i => i.Value) ?? [])}";

    public static string ChipSelector(this DateTimeRange value, ILocalizer localizer, string filter) =>
        $"{localizer.Filter["Header_Period"]}: {value.StartDate:d} – {value.EndDate:d}";

    /// <summary>
    /// Dialog resource keys of a dialog type: "Delete_Title", "DeleteSaleNote_Title-Fem"...
    /// </summary>
    public static string Title(ModalDialogType value, bool isFeminine = false) => $"{value.GetName()}_Title{(isFeminine ? "-Fem" : string.Empty)}";

    public static string Content(ModalDialogType value, bool isFeminine = false) => $"{value.GetName()}_Content{(isFeminine ? "-Fem" : string.Empty)}";

    /// <summary>
    /// A measured system needs the frosted-glass list when its order carries frosted glass.
    /// </summary>
    public static bool HasGlassSheet(this SystemType value, OrderMeasure order) => order.FrostedGlassType is not null;
}
