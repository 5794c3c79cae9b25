/*
 * Validates a DateTimeRange property. Both ends empty passes, only one end set fails, and
 * otherwise the start date must not fall after the end date. Failures are tied to the validated
 * member's name.
 */
using System.ComponentModel.DataAnnotations;
using Havit;

namespace WebApp.Support.Validation.Attributes;

public class DateTimeRangeValidator : ValidationAttribute
{
    protected override ValidationResult IsValid(object value, ValidationContext validationContext)
    {
        var dateTimeRange = (DateTimeRange)(Convert.ChangeType(value, typeof(DateTimeRange)) ?? default(DateTimeRange));

        if (dateTimeRange.StartDate == null && dateTimeRange.EndDate == null)
            return null;

        if (dateTimeRange.StartDate == null || dateTimeRange.EndDate == null)
            return new ValidationResult(ErrorMessage, new[] { validationContext.MemberName });

        // Only calendar dates are compared, so a start later in the day than the end on the same
        // date still passes.
        var stateDateQuery = dateTimeRange.StartDate?.Date;
        var endDateQuery = dateTimeRange.EndDate?.Date;

        if (stateDateQuery > endDateQuery)
            return new ValidationResult(ErrorMessage, new[] { validationContext.MemberName });

        return null;
    }
}
