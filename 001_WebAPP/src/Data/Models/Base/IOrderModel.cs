using ObjectsComparer;

namespace Data.Models.Base;

/// <summary>
/// A line of a sale note (cut to size, measure, glass fitting, glass sheet). ItemStatus holds the app's
/// ItemStatus number; Visibility holds the line's (updated, active, new) flags for the grid.
/// Visibility is the grid's own state (not sent or read): a line read from the server starts unchanged and active.
/// </summary>
public interface IOrderModel
{
    object? this[string propertyName] { get; set; }
    int Id { get; set; }
    bool IsActive { get; set; }
    Guid Guid { get; set; }
    int ItemStatus { get; set; }
    int NoteId { get; set; }
    int NoteStatus { get; set; }
    float? Price { get; set; }
    int? Quantity { get; set; }
    float? Total { get; set; }
    bool IsEditable { get; set; }
    (bool IsUpdated, bool IsActive, bool IsNew) Visibility { get; set; }
    string? FullSpecs { get; set; }
    List<Difference>? Differences { get; set; }
}
