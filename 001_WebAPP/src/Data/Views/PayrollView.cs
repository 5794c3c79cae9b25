/*
 * A payroll row: employee name, salary and total, with the period both as a Period text and as
 * start and end dates.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class PayrollView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Employee { get; set; }
    public float? Salary { get; set; }
    public float? Total { get; set; }
    public string? Period { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
