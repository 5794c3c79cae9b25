/*
 * An employee's pay for one payroll period: salary, bonuses, extra hours and their payment,
 * adjustments, debts with a concept, saving, and card and cash payments. Subtotal, Total and
 * CashPayment are stored like the rest, but Calculate overwrites them each time it runs.
 * ExtraHours itself never enters that sum; only ExtraHoursPayment does.
 */
using Data.Models.Base;

namespace Data.Models;

public partial class Payroll : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? EmployeeId { get; set; }
    public Employee? Employee { get; set; }
    public int? PayrollPeriodId { get; set; }
    public PayrollPeriod? PayrollPeriod { get; set; }
    public float? Salary { get; set; }
    public float? AssistanceBonus { get; set; }
    public float? PunctualityBonus { get; set; }
    public float? AttitudeBonus { get; set; }
    public int? ExtraHours { get; set; }
    public float? ExtraHoursPayment { get; set; }
    public float? ExtraBonus { get; set; }
    public float? Adjustments { get; set; }
    public float? Subtotal { get; set; }
    public float? Debts { get; set; }
    public string? DebtsConcept { get; set; }
    public float? Saving { get; set; }
    public float? Total { get; set; }
    public float? CardPayment { get; set; }
    public float? CashPayment { get; set; }
    public string? Annotations { get; set; }
}
