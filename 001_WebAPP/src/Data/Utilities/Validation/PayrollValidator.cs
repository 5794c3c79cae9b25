using Data.Models;
using FluentValidation;

namespace Data.Utilities.Validation;

/// <summary>
/// A payroll needs an employee and a salary; amounts are not negative (adjustments may be), the
/// card pays no more than the total, and debts need their concept.
/// </summary>
public class PayrollValidator : AbstractValidator<Payroll>
{
    public PayrollValidator()
    {
        RuleFor(i => i.EmployeeId).NotEmpty();
        RuleFor(i => i.Salary).NotEmpty().GreaterThan(0);
        RuleFor(i => i.AssistanceBonus).GreaterThanOrEqualTo(0);
        RuleFor(i => i.PunctualityBonus).GreaterThanOrEqualTo(0);
        RuleFor(i => i.AttitudeBonus).GreaterThanOrEqualTo(0);
        RuleFor(i => i.ExtraHours).GreaterThanOrEqualTo(0);
        RuleFor(i => i.ExtraHoursPayment).GreaterThanOrEqualTo(0);
        RuleFor(i => i.ExtraBonus).GreaterThanOrEqualTo(0);
        RuleFor(i => i.Debts).GreaterThanOrEqualTo(0);
        RuleFor(i => i.DebtsConcept).NotEmpty().When(i => i.Debts > 0);
        RuleFor(i => i.Saving).GreaterThanOrEqualTo(0);
        RuleFor(i => i.Total).GreaterThanOrEqualTo(0);
        RuleFor(i => i.CardPayment).GreaterThanOrEqualTo(0).LessThanOrEqualTo(i => i.Total);
    }
}
