// Stands in for the glass-shop REST API server's views: the paged grids (<entity>/view, reports,
// statements) and the order process views, built from the store's rows into the Data.Views types.
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;
using Data.Utilities;
using Data.Views.Base;

namespace GlassShopApi;

public static class Views
{
    /// <summary>Every Data.Views type by its endpoint name (CustomerView → customer).</summary>
    public static readonly Dictionary<string, Type> Types = typeof(IViewModel).Assembly.GetTypes()
        .Where(t => !t.IsNested && t.Namespace == "Data.Views" && t.Name.EndsWith("View"))
        .ToDictionary(t => t.Name[..^4].ToLowerInvariant());

    /// <summary>Fields the grids' filter names stand for where a row has no field of that name.</summary>
    private static readonly Dictionary<string, string> FilterFields = new()
    {
        ["SaleConcept"] = "Concept", ["PriorityType"] = "Priority", ["GlassFittingPriceType"] = "PriceType", ["Period"] = "Date", ["Process"] = "Status"
    };

    /// <summary>The barcode letter of each order set (A cut to size, B glass sheet, C measure).</summary>
    public static readonly Dictionary<string, int> OrderLetters = new() { ["ordercuttosize"] = 'A', ["orderglasssheet"] = 'B', ["ordermeasure"] = 'C' };

    public static string OrderSet(int? concept) => concept switch { 11 => "orderglasssheet", 12 or 13 => "ordermeasure", _ => "ordercuttosize" };

    /// <summary>A value the row holds under this name, or the label of what it points at (GlassFittingBrand → Brand).</summary>
    public static JsonNode? Lookup(JsonObject row, string name, int depth = 0)
    {
        if (row[name] is JsonValue value) return value;
        if (row[name] is JsonObject self) return Label(self);
        foreach (var (key, node) in row)
            if (key.EndsWith(name) && node is JsonObject nav) return Label(nav);
        if (depth < 2)
            foreach (var (_, node) in row)
                if (node is JsonObject nav && Lookup(nav, name, depth + 1) is { } found) return found;
        return null;
    }

    private static JsonNode? Label(JsonObject row) => row["Name"] ?? row["Value"] ?? row["Specs"];

    /// <summary>The row cut to the view type's fields.</summary>
    public static JsonObject Project(JsonObject row, Type view) => Store.Fit(view, name => Lookup(row, name));

    /// <summary>The source rows of a view, before filtering (full rows with what they point at).</summary>
    public static IEnumerable<JsonObject> Source(Store store, string name) => name switch
    {
        "orderglassfitting" => Notes(store).Where(i => i["GlassFittingOrders"]!.AsArray().Count > 0),
        "orderprocess" => ProcessOrders(store),
        "customer" => All(store, name).Select(i => { i["PersonType"] = i["Type"]?.DeepClone(); i["RFC"] = i["Rfc"]?.DeepClone(); return i; }),
        "payroll" => All(store, name).Select(i => { i["Period"] = $"{(DateTime?)Lookup(i, "StartDate"):yyyy-MM-dd} - {(DateTime?)Lookup(i, "EndDate"):yyyy-MM-dd}"; return i; }),
        // The app keeps the user "administrator" out of its users grid.
        "user" => All(store, name).Where(i => (string?)i["Username"] != "administrator"),
        // The view's Process is the price's tempered type (seamed edge, flat edge, process), its Type the glass type.
        "temperedprice" => All(store, name).Select(i => { i["Process"] = i["Type"]?.DeepClone(); i["Type"] = (string?)i["GlassSpecs"]?["GlassType"]?["Name"]; return i; }),
        "note" => All(store, name).Select(i => { i["Customer"] = (string?)i["CustomerName"] ?? (string?)Lookup(i, "Customer"); i["Process"] = i["Status"]?.DeepClone(); return i; }),
        _ => All(store, name)
    };

    private static IEnumerable<JsonObject> All(Store store, string set) => store.Rows(set).Select(i => store.Expand(set, i)).ToList();

    private static IEnumerable<JsonObject> Notes(Store store) => All(store, "note").Where(i => (bool)i["IsActive"]!);

    /// <summary>The active notes as the sales grid shows them.</summary>
    private static IEnumerable<JsonObject> Sales(Store store) => Source(store, "note").Where(i => (bool)i["IsActive"]!);

    /// <summary>Every active order of the active notes, as the process grid shows it.</summary>
    private static IEnumerable<JsonObject> ProcessOrders(Store store) =>
        Notes(store).SelectMany(note => OrderLetters.SelectMany(set => store.Rows(set.Key)
            .Where(i => (int?)i["NoteId"] == (int)note["Id"]! && (bool)i["IsActive"]!)
            .Select(order =>
            {
                var row = store.Expand(set.Key, order);
                row["Concept"] = (int?)order["Concept"] ?? 11;
                row["OrderConcept"] = set.Value;
                row["Date"] = note["Date"]!.DeepClone();
                row["Priority"] = note["Priority"]?.DeepClone();
                row["Customer"] = (string?)note["CustomerName"] ?? (string?)Lookup(note, "Customer");
                row["Specs"] = (string?)order["FullSpecs"] ?? (string?)Lookup(row, "Specs");
                row["ReportId"] = store.Rows("processerror")
                    .FirstOrDefault(i => (int?)i["OrderId"] == (int)order["Id"]! && OrderSet((int?)i["Concept"]) == set.Key)?["Id"]?.DeepClone();
                return row;
            })));

    /// <summary>The details of one order for a process stage (-1: any stage), or null when the order has passed that stage.</summary>
    public static JsonObject? Details(Store store, string set, int id, int process)
    {
        var order = store.Find(set, id);
        if (order is null || (process != -1 && ((int?)order["Status"] ?? 0) > process)) return null;

        var row = store.Expand(set, order);
        var note = store.Find("note", (int?)order["NoteId"]);
        row["Concept"] ??= 11;
        row["Priority"] = note?["Priority"]?.DeepClone();
        row["PriorityDate"] = note?["PriorityDate"]?.DeepClone();
        row["Customer"] = (string?)note?["CustomerName"] ?? (string?)store.Find("customer", (int?)note?["CustomerId"])?["Name"];
        row["Dimensions"] ??= $"{order["Width"]} x {order["Height"]}";
        row["CornerType"] = order["RoundedCornerType"]?.DeepClone();
        row["CornerNumber"] = order["RoundedCornerTotal"]?.DeepClone();
        // The details show the glass type and thickness from "text;id" (the app splits them).
        foreach (var name in new[] { "GlassType", "Thickness" })
            row[name] = $"{Lookup(row, name)};{Lookup(row, name + "Id")}";
        return Project(row, Types[set + "details"]);
    }

    /// <summary>Rows per customer of the filtered notes, the glass fittings sold, the process errors.</summary>
    public static IEnumerable<JsonObject> Report(Store store, string name, Func<IEnumerable<JsonObject>, IEnumerable<JsonObject>> filter) => name switch
    {
        "customer" => filter(Sales(store)).GroupBy(i => (int?)i["CustomerId"] ?? 0).Select(g => new JsonObject
        {
            ["Id"] = g.Key, ["IsActive"] = true, ["Name"] = (string?)g.First()["Customer"], ["Total"] = g.Sum(i => (double?)i["Total"] ?? 0)
        }),
        "glass-fitting" => filter(Sales(store).SelectMany(note => note["GlassFittingOrders"]!.AsArray().Select(i =>
        {
            var row = i!.AsObject().DeepClone().AsObject();
            row["Date"] = note["Date"]!.DeepClone();
            row["Customer"] = note["Customer"]?.DeepClone();
            return row;
        }))),
        "process-error" => filter(All(store, "processerror")),
        _ => throw new KeyNotFoundException(name)
    };

    /// <summary>The income statement rows (one per note) and the takings per day by payment type.</summary>
    public static IEnumerable<JsonObject> Statement(Store store, string name, Func<IEnumerable<JsonObject>, IEnumerable<JsonObject>> filter)
    {
        var notes = filter(Sales(store)).ToList();
        if (name == "all")
            return notes.Select(note =>
            {
                var row = note.DeepClone().AsObject();
                row["FreightTotal"] = note["Freight"]?.DeepClone();
                row["PriorityTotal"] = note["PriorityPayment"]?.DeepClone();
                row["GlassFittingTotal"] = note["GlassFittingOrders"]!.AsArray().Sum(i => (double?)i!["Total"] ?? 0);
                return row;
            });

        string[] payments = ["Card", "Platform", "Cash", "WireTransfer", "BankCheck", "Oxxo", "PositiveBalance"];
        return notes.GroupBy(i => ((DateTime)i["Date"]!).Date).Select((day, index) =>
        {
            var row = new JsonObject { ["Id"] = index + 1, ["IsActive"] = true, ["Date"] = day.Key, ["Total"] = day.Sum(i => (double?)i["Advance"] ?? 0) };
            for (var i = 0; i < payments.Length; i++)
                row[payments[i]] = day.Where(n => (int?)n["PaymentType"] == i).Sum(n => (double?)n["Advance"] ?? 0);
            return row;
        });
    }

    /// <summary>filterBy "Field:v1_v2;Period:start_end": keeps rows whose field is one of the values or has none (dates in the request's culture).</summary>
    public static IEnumerable<JsonObject> Filter(IEnumerable<JsonObject> rows, string? filterBy, string? culture)
    {
        foreach (var part in (filterBy ?? string.Empty).Split(';', StringSplitOptions.RemoveEmptyEntries))
        {
            var pair = part.Split(':', 2);
            if (pair.Length < 2) continue;
            var name = pair[0];
            var alias = FilterFields.GetValueOrDefault(name, name);
            var values = pair[1].Split('_');
            if (pair[0] == "Period")
            {
                var format = CultureInfo.GetCultureInfo(string.IsNullOrEmpty(culture) ? "en-US" : culture);
                if (!DateTime.TryParse(values[0], format, out var start) || !DateTime.TryParse(values[^1], format, out var end)) continue;
                rows = rows.Where(i => Lookup(i, alias) is not { } date || ((DateTime)date >= start && (DateTime)date < end.AddDays(1)));
            }
            else
                rows = rows.Where(i => (Lookup(i, name) ?? Lookup(i, alias)) is not { } value || values.Contains(value.ToString()));
        }
        return rows;
    }

    /// <summary>The rows as the view's fields, searched (any field containing the text), sorted by "Field;ASC|DESC" and paged from 1.</summary>
    public static PagedResult<JsonObject> Page(IEnumerable<JsonObject> rows, Type view, int page, int pageSize, string? orderBy, string? search)
    {
        var items = rows.Select(i => Project(i, view))
            .Where(i => string.IsNullOrEmpty(search) || i.Any(p => p.Value is JsonValue v && v.ToString().Contains(search, StringComparison.OrdinalIgnoreCase)))
            .ToList();

        var sort = (orderBy ?? string.Empty).Split(';');
        if (!string.IsNullOrEmpty(sort[0]) && view.GetProperty(sort[0]) is { } field)
        {
            Comparison<JsonObject> compare = (a, b) => Compare(a[field.Name], b[field.Name]);
            items.Sort(sort.ElementAtOrDefault(1)?.ToUpperInvariant() == "DESC" ? (a, b) => compare(b, a) : compare);
        }

        pageSize = Math.Max(1, pageSize);
        return new PagedResult<JsonObject>
        {
            Items = items.Skip((Math.Max(1, page) - 1) * pageSize).Take(pageSize).ToList(),
            Page = page,
            TotalItems = items.Count,
            TotalPages = (items.Count + pageSize - 1) / pageSize
        };
    }

    private static int Compare(JsonNode? a, JsonNode? b)
    {
        if (a is null || b is null) return (a is null ? 0 : 1) - (b is null ? 0 : 1);
        if (a.GetValueKind() == JsonValueKind.Number && b.GetValueKind() == JsonValueKind.Number) return ((double)a).CompareTo((double)b);
        return string.Compare(a.ToString(), b.ToString(), StringComparison.OrdinalIgnoreCase);
    }
}
