using Data.Models;
using FluentValidation;

namespace Data.Utilities.Validation;

/// <summary>
/// A payroll period needs both ends of its date range, the end not before the start.
/// </summary>
public class PayrollPeriodValidator : AbstractValidator<PayrollPeriod>
{
    public PayrollPeriodValidator()
    {
        RuleFor(i => i.DateTimeRange.StartDate).NotEmpty();
        RuleFor(i => i.DateTimeRange.EndDate).NotEmpty().GreaterThanOrEqualTo(i => i.DateTimeRange.StartDate);
    }
}
