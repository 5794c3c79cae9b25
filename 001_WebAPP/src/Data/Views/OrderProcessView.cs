/*
 * One row of the process-orders list: the report and note it points to, customer, date, concept,
 * specs, and priority and status codes.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class OrderProcessView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? ReportId { get; set; }
    public int? NoteId { get; set; }
    public string? Customer { get; set; }
    public DateTime Date { get; set; }
    public int? Concept { get; set; }
    public string? Specs { get; set; }
    public int? Priority { get; set; }
    public int? Status { get; set; }
}
