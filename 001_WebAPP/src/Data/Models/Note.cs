/*
 * A sale note. It holds its number, date and branch; the customer and employee, each by id, nested
 * record and a plain name string; status, payment and delivery; priority details; the money
 * amounts; and four lists of order lines. Status, DeliveryStatus and Priority start at 0, and each
 * order list starts empty rather than null, so lines can be added to a new note at once.
 */
using Data.Models.Base;

namespace Data.Models;

public class Note : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? NoteNumber { get; set; }
    public DateTime? Date { get; set; }
    public int? BranchOffice { get; set; }
    public int? CustomerId { get; set; }
    public Customer? Customer { get; set; }
    public string? CustomerName { get; set; }
    public int? EmployeeId { get; set; }
    public Employee? Employee { get; set; }
    public string? EmployeeName { get; set; }
    public int? Status { get; set; } = 0;
    public int? PaymentType { get; set; }
    public int? DeliveryType { get; set; }
    public int? DeliveryStatus { get; set; } = 0;
    public int? Priority { get; set; } = 0;
    public DateTime? PriorityDate { get; set; }
    public string? PriorityHour { get; set; }
    public float? PriorityPayment { get; set; }
    public string? PriorityAnnotations { get; set; }
    public float? Freight { get; set; }
    public float? Advance { get; set; }
    public float? Adjustments { get; set; }
    public float? Subtotal { get; set; }
    public float? Total { get; set; }
    public float? Balance { get; set; }
    /// <summary>
    /// HasGlassFittings is a stored flag of its own; nothing here derives it from
    /// GlassFittingOrders.
    /// </summary>
    public bool HasGlassFittings { get; set; }
    public List<OrderCutToSize>? CutToSizeOrders { get; set; } = new();
    public List<OrderMeasure>? MeasureOrders { get; set; } = new();
    public List<OrderGlassFitting>? GlassFittingOrders { get; set; } = new();
    public List<OrderGlassSheet>? GlassSheetOrders { get; set; } = new();
}
