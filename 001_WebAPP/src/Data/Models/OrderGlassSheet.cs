/*
 * A glass-sheet line of a sale note: the sheet by id and as an optional record, its own Specs and
 * Dimensions text, price, quantity and total.
 */
using Data.Models.Base;
using ObjectsComparer;

namespace Data.Models;

public class OrderGlassSheet : IndexedModel, IOrderModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public Guid Guid { get; set; }
    public int ItemStatus { get; set; }
    public int NoteId { get; set; }
    public int NoteStatus { get; set; }
    public int? Status { get; set; }
    public int? GlassSheetId { get; set; }
    public GlassSheet? GlassSheet { get; set; }
    public string? Specs { get; set; }
    public string? Dimensions { get; set; }
    public float? Price { get; set; }
    public int? Quantity { get; set; }
    /// <summary>
    /// Total is float?, so IOrderModel.Total maps straight to it without the null-to-0 step that
    /// the cut-to-size line uses.
    /// </summary>
    public float? Total { get; set; }
    public bool IsEditable { get; set; }
    [System.Text.Json.Serialization.JsonIgnore]
    public (bool IsUpdated, bool IsActive, bool IsNew) Visibility { get; set; } = (false, true, false);
    public string? FullSpecs { get; set; }
    public List<Difference>? Differences { get; set; }
}
