/*
 * A glass-sheet order line as the order-process details show it. Its fields match the cut-to-size
 * details up to Dimensions, then it adds only Quantity, Priority, PriorityDate and Status.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class OrderGlassSheetDetailsView : IndexedModel, IOrderDetailsView
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? NoteId { get; set; }
    public string? Customer { get; set; }
    public int? Concept { get; set; }
    public string? GlassType { get; set; }
    public string? Specs { get; set; }
    public string? Thickness { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public string? Dimensions { get; set; }
    public int? Quantity { get; set; }
    public int? Priority { get; set; }
    public DateTime? PriorityDate { get; set; }
    public int? Status { get; set; }
}
