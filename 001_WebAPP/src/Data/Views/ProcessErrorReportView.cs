/*
 * A process-error report row: date, employee name, the order id, its concept and process codes,
 * and free-text annotations.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class ProcessErrorReportView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime Date { get; set; }
    public string? Employee { get; set; }
    public int? OrderId { get; set; }
    public int? Concept { get; set; }
    public int? Process { get; set; }
    public string? Annotations { get; set; }
}
