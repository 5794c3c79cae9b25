using Data.Models.Base;
using Havit;

namespace Data.Models;

public class PayrollPeriod : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime? StartDate { get; set; }
    public DateTime? EndDate { get; set; }

    /// <summary>
    /// The form's date range; it reads and writes StartDate and EndDate.
    /// </summary>
    public DateTimeRange DateTimeRange
    {
        get => new() { StartDate = StartDate, EndDate = EndDate };
        set => (StartDate, EndDate) = (value.StartDate, value.EndDate);
    }
}
