/*
 * Holds the selected filter values and turns them into one compact text key with FilterString.
 * FilterString writes a segment only for the filters the given component reports through
 * HasFilter, and only when that filter has a value. Each list filter contributes only its integer
 * keys; the display strings are never used.
 */
using Havit;
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Models;

public class FilterModel
{
    public DateTimeRange Period { get; set; }

    public List<KeyValuePair<int, string>> DeliveryStatus { get; set; } = new();

    public List<KeyValuePair<int, string>> DeliveryType { get; set; } = new();

    public List<KeyValuePair<int, string>> GlassFittingPriceType { get; set; } = new();

    public List<KeyValuePair<int, string>> PriorityType { get; set; } = new();

    public List<KeyValuePair<int, string>> Process { get; set; } = new();

    public List<KeyValuePair<int, string>> SaleConcept { get; set; } = new();

    public List<KeyValuePair<int, string>> Status { get; set; } = new();

    /// <summary>
    /// This order fixes the order of the first segments, and every entry must have an arm in the
    /// switch below or FilterString throws.
    /// </summary>
    readonly List<FilterType> _keyValuePairs = new()
    {
        FilterType.DeliveryStatus,
        FilterType.DeliveryType,
        FilterType.PriorityType,
        FilterType.Process,
        FilterType.SaleConcept
    };

    /// <summary>
    /// Segments come out as list filters first, then Period, price type and Status, joined by ';'.
    /// Example: price keys 2 and Status keys 4 and 7 in Full mode give
    /// "GlassFittingPriceType:2;Status:4_7".
    /// </summary>
    public string FilterString(Component component, ComponentDisplayMode displayMode = ComponentDisplayMode.Full)
    {
        var filterList = new List<string>();

        _keyValuePairs.ForEach(type =>
        {
            if (!component.HasFilter(type)) return;
            var key = string.Join("_", (type switch
            {
                FilterType.DeliveryStatus => DeliveryStatus,
                FilterType.DeliveryType => DeliveryType,
                FilterType.PriorityType => PriorityType,
                FilterType.Process => Process,
                FilterType.SaleConcept => SaleConcept,
                _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
            }).Select(i => i.Key));
            // An empty selection joins to "" and is skipped, so a filter with nothing chosen
            // leaves no segment.
            if (!string.IsNullOrEmpty(key)) filterList.Add($"{type.GetName()}:{key}");
        });

        if (component.HasFilter(FilterType.Period))
        {
            var filterValue = Period.ToShortString();
            if (!string.IsNullOrEmpty(filterValue)) filterList.Add($"Period:{filterValue}");
        }

        // The PriceType filter reads GlassFittingPriceType and is labelled with that longer name.
        if (component.HasFilter(FilterType.PriceType))
        {
            var key = string.Join("_", GlassFittingPriceType.Select(i => i.Key));
            if (!string.IsNullOrEmpty(key)) filterList.Add($"GlassFittingPriceType:{key}");
        }

        // Status is left out in any display mode other than Full.
        if (component.HasFilter(FilterType.Status) && displayMode == ComponentDisplayMode.Full)
        {
            var key = string.Join("_", Status.Select(i => i.Key));
            if (!string.IsNullOrEmpty(key)) filterList.Add($"Status:{key}");
        }


        // Returns an empty string when no segment was added.
        return string.Join(';', filterList);
    }
}
