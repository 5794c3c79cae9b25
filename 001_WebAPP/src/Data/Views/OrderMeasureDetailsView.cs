/*
 * A measure order line as the order-process details show it. It holds the note, the glass, the
 * system model it is built on, the fixed and door sizes, the width and height with their extras,
 * and the design, frost, drilling and perforation choices. Priority and Status are the members
 * IOrderDetailsView asks for.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class OrderMeasureDetailsView : IndexedModel, IOrderDetailsView
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? NoteId { get; set; }
    public string? Customer { get; set; }
    public int? Concept { get; set; }
    public string? GlassType { get; set; }
    public string? Specs { get; set; }
    public string? Thickness { get; set; }
    /// <summary>
    /// Only the id of the system model is carried; the model itself is not part of this row.
    /// </summary>
    public int? SystemModelId { get; set; }
    /// <summary>
    /// MeasureType and OverlapType are numeric codes.
    /// </summary>
    public int? MeasureType { get; set; }
    public int? OverlapType { get; set; }
    public float? FixedWidth { get; set; }
    public float? FixedHeight { get; set; }
    public float? DoorWidth { get; set; }
    public float? DoorHeight { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public float? ExtraWidth { get; set; }
    public float? ExtraHeight { get; set; }
    public string? Dimensions { get; set; }
    public bool Design { get; set; }
    public int? FrostedGlassType { get; set; }
    public int? FrostedGlassSide { get; set; }
    public int? DrillingType { get; set; }
    public int? DrillingNumber { get; set; }
    public string? PerforationType { get; set; }
    public int? PerforationNumber { get; set; }
    public int? Quantity { get; set; }
    public int? Priority { get; set; }
    public DateTime? PriorityDate { get; set; }
    public int? Status { get; set; }
}
