using Data.Models;
using FluentValidation;

namespace Data.Utilities.Validation;

/// <summary>
/// A payroll period needs both ends of its date range, the end not before the start. The rule sits
/// on the range itself, the field the form's date-range input edits.
/// </summary>
public class PayrollPeriodValidator : AbstractValidator<PayrollPeriod>
{
    public PayrollPeriodValidator()
    {
        RuleFor(i => i.DateTimeRange)
            .Must(range => range.StartDate.HasValue && range.EndDate.HasValue && range.StartDate <= range.EndDate);
    }
}
