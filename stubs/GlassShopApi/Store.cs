// Stands in for the database behind the glass-shop app's REST API server: one in-memory store per
// branch office (the tenantId header), holding every Data.Models entity set as JSON rows.
using System.Text.Json;
using System.Text.Json.Nodes;
using Data.Models.Base;

namespace GlassShopApi;

public class Store
{
    /// <summary>Every Data.Models class with an int Id, under its lower-cased name (the app's endpoint).</summary>
    public static readonly Dictionary<string, Type> Sets = typeof(IDatabaseModel).Assembly.GetTypes()
        .Where(t => t.IsClass && !t.IsAbstract && !t.IsNested && t.Namespace == "Data.Models" && t.GetProperty("Id")?.PropertyType == typeof(int))
        .ToDictionary(t => t.Name.ToLowerInvariant());

    /// <summary>The order lists of a note and the sets they are kept in.</summary>
    public static readonly (string List, string Set)[] NoteOrders =
    [
        ("CutToSizeOrders", "ordercuttosize"), ("MeasureOrders", "ordermeasure"),
        ("GlassFittingOrders", "orderglassfitting"), ("GlassSheetOrders", "orderglasssheet")
    ];

    private readonly Dictionary<string, List<JsonObject>> _rows = new();

    public Store(JsonObject seed)
    {
        foreach (var (set, rows) in seed)
        foreach (var row in rows!.AsArray())
            Save(set, row!.AsObject());
    }

    public List<JsonObject> Rows(string set) => _rows.TryGetValue(set, out var rows) ? rows : _rows[set] = new();

    public JsonObject? Find(string set, int? id) => id is null ? null : Rows(set).FirstOrDefault(i => (int?)i["Id"] == id);

    /// <summary>Reads a payload through the model type, so a row holds exactly the model's fields.</summary>
    public static JsonObject Normalize(string set, JsonObject body) =>
        Fit(Sets[set], name => body.FirstOrDefault(i => string.Equals(i.Key, name, StringComparison.OrdinalIgnoreCase)).Value);

    private static readonly JsonSerializerOptions Read = new() { PropertyNameCaseInsensitive = true };

    /// <summary>A row of the type's fields, each read as that field's type (text where it was a number; left empty where it does not fit).</summary>
    public static JsonObject Fit(Type type, Func<string, JsonNode?> read)
    {
        var result = new JsonObject();
        foreach (var property in type.GetProperties().Where(i => i.CanWrite && i.GetIndexParameters().Length == 0))
        {
            var node = read(property.Name);
            object? value = null;
            try { value = node?.Deserialize(property.PropertyType, Read); }
            catch (Exception e) when (e is JsonException or InvalidOperationException or FormatException)
            {
                if (property.PropertyType == typeof(string)) value = node!.ToString();
            }
            result[property.Name] = JsonSerializer.SerializeToNode(value ?? (property.PropertyType.IsValueType ? Activator.CreateInstance(property.PropertyType) : null), property.PropertyType);
        }
        return result;
    }

    /// <summary>Inserts a row with Id 0 (or an unknown Id) and replaces an existing one; a note's orders go to their own sets.</summary>
    public JsonObject Save(string set, JsonObject body)
    {
        var row = Normalize(set, body);
        var orders = set == "note" ? NoteOrders.Select(i => (i.Set, Items: row[i.List]?.AsArray().ToList() ?? [])).ToList() : [];
        foreach (var (list, _) in NoteOrders.Where(_ => set == "note")) row[list] = null;

        var id = (int)row["Id"]!;
        var old = Find(set, id);
        if (old is null)
        {
            row["Id"] = Rows(set).Select(i => (int)i["Id"]!).DefaultIfEmpty().Max() + 1;
            Rows(set).Add(row);
        }
        else
        {
            // A user sent without a password keeps the one it has.
            if (set == "user" && string.IsNullOrEmpty((string?)row["Password"])) row["Password"] = old["Password"]?.DeepClone();
            Rows(set)[Rows(set).IndexOf(old)] = row;
        }

        foreach (var (orderSet, items) in orders)
        {
            var saved = items.Select(item => { item!["NoteId"] = (int)row["Id"]!; return Save(orderSet, item.AsObject()); }).ToList();
            // A note keeps the lines it is saved with: a line taken out of it is gone.
            Rows(orderSet).RemoveAll(i => (int?)i["NoteId"] == (int)row["Id"]! && !saved.Contains(i));
        }

        return row;
    }

    /// <summary>Marks a row inactive (the app restores it through IsActive); a note's order lines go for good.</summary>
    public bool Delete(string set, int id)
    {
        var row = Find(set, id);
        if (row is null || typeof(IOrderModel).IsAssignableFrom(Sets[set])) return row is not null && Rows(set).Remove(row);
        row["IsActive"] = false;
        return true;
    }

    /// <summary>
    /// A copy of a row with what its ids point at: XId gets its X row beside it 
    /// a note gets its orders; three levels deep; passwords are never sent.
    /// </summary>
    public JsonObject Expand(string set, JsonObject row, int depth = 0)
    {
        var copy = row.DeepClone().AsObject();
        if (set == "user") copy["Password"] = copy["ConfirmPassword"] = null;
        if (depth > 2) return copy;

        foreach (var (key, value) in row)
        {
            var target = key.EndsWith("Id") && key != "NoteId" ? key[..^2] : null;
            if (target is null || !Sets.ContainsKey(target.ToLowerInvariant()) || value is null) continue;
            var found = Find(target.ToLowerInvariant(), (int?)value);
            if (found is not null) copy[target] = Expand(target.ToLowerInvariant(), found, depth + 1);
        }

        if (set == "note")
            foreach (var (list, orderSet) in NoteOrders)
                copy[list] = new JsonArray(Rows(orderSet).Where(i => (int?)i["NoteId"] == (int)row["Id"]!)
                    .Select(i => (JsonNode)Expand(orderSet, i, depth + 1)).ToArray());

        return copy;
    }
}
