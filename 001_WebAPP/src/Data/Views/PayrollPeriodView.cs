/*
 * A payroll period row: its start and end dates, neither of them nullable here.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class PayrollPeriodView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
