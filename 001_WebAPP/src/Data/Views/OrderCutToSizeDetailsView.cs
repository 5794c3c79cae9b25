/*
 * A cut-to-size order line as the order-process details show it. It holds the note it belongs to,
 * the glass and its size, and the edge, bevel, frost, corner, drilling and perforation choices.
 * Priority and Status are the members IOrderDetailsView asks for.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class OrderCutToSizeDetailsView : IndexedModel, IOrderDetailsView
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? NoteId { get; set; }
    public string? Customer { get; set; }
    public int? Concept { get; set; }
    public string? GlassType { get; set; }
    public string? Specs { get; set; }
    /// <summary>
    /// Thickness is text here, while GlassSheetView keeps it as a float.
    /// </summary>
    public string? Thickness { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public string? Dimensions { get; set; }
    public bool Design { get; set; }
    public bool SeamedEdge { get; set; }
    public bool FlatEdge { get; set; }
    public int? BevelEdgeProcess { get; set; }
    public int? BevelEdgeType { get; set; }
    public int? FrostedGlassType { get; set; }
    public int? FrostedGlassSide { get; set; }
    public int? CornerType { get; set; }
    public int? CornerNumber { get; set; }
    public int? DrillingType { get; set; }
    public int? DrillingNumber { get; set; }
    /// <summary>
    /// PerforationType is text, unlike the numeric corner and drilling types beside it.
    /// </summary>
    public string? PerforationType { get; set; }
    public int? PerforationNumber { get; set; }
    public bool Processed { get; set; }
    public int? Quantity { get; set; }
    public int? Priority { get; set; }
    public DateTime? PriorityDate { get; set; }
    public int? Status { get; set; }
}
