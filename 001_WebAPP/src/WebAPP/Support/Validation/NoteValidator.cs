/*
 * Builds FluentValidation rules for a Note and picks the rule set in the constructor. All adds the
 * form rules and then the priority rules, Priority adds only the priority rules, and any other
 * value throws. Every message is a shared localized string, looked up while the constructor runs
 * rather than at validation time.
 */
using Data.Models;
using FluentValidation;
using FluentValidation.Results;
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Support.Validation;

public class NoteValidator : AbstractValidator<Note>
{
    public NoteValidator(ILocalizer localizer, NoteValidatorType validatorType)
    {
        switch (validatorType)
        {
            case NoteValidatorType.All:
                FormValidator(localizer);
                PriorityValidator(localizer);
                break;
            case NoteValidatorType.Priority:
                PriorityValidator(localizer);
                break;
            default:
                // Rejects unknown enum values at once, so a validator is never built with an empty
                // rule set.
                throw new ArgumentOutOfRangeException(nameof(validatorType), validatorType, null);
        }
    }

    private void FormValidator(ILocalizer localizer)
    {
        RuleFor(i => i.Date)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"]);

        RuleFor(i => i.PaymentType)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"]);

        // Delivery type and status are required only for notes with glass fittings.
        RuleFor(i => i.DeliveryType)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .When(i => i.HasGlassFittings);

        RuleFor(i => i.DeliveryStatus)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .When(i => i.HasGlassFittings);

        RuleFor(i => i.BranchOffice)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"]);

        // A negative amount passes NotEmpty and is caught by GreaterThan, which reports the check
        // message instead of the required one.
        RuleFor(i => i.Subtotal)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .GreaterThan(0)
            .WithMessage(localizer.Shared["Validation_Check"]);

        RuleFor(i => i.Adjustments)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"]);

        RuleFor(i => i.Total)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .GreaterThan(0)
            .WithMessage(localizer.Shared["Validation_Check"]);

        // Advance may not exceed the same note's Total; for example, Total 500 with Advance 600
        // fails with the check message.
        RuleFor(i => i.Advance)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .GreaterThanOrEqualTo(0)
            .WithMessage(localizer.Shared["Validation_Check"])
            .LessThanOrEqualTo(i => i.Total)
            .WithMessage(localizer.Shared["Validation_Check"]);

        RuleFor(i => i.Balance)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .GreaterThanOrEqualTo(0)
            .WithMessage(localizer.Shared["Validation_Check"]);

        RuleFor(i => i.Status)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"]);

        // Both ids must be non-default, so an unset id fails as required.
        RuleFor(i => i.CustomerId)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"]);

        RuleFor(i => i.EmployeeId)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"]);
    }

    private void PriorityValidator(ILocalizer localizer)
    {
        // These rules apply only when Priority equals 1, and each When covers every earlier
        // validator in its chain, not just the last one.
        RuleFor(i => i.PriorityPayment)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .GreaterThan(0)
            .WithMessage(localizer.Shared["Validation_Check"])
            .When(i => i.Priority == 1);

        RuleFor(i => i.PriorityDate)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .When(i => i.Priority == 1);

        // The pattern accepts 24-hour H:mm or HH:mm times, so 9:05 and 23:59 pass while 24:00 and
        // 9:5 fail. A mismatch reports the required message, not the check one.
        RuleFor(i => i.PriorityHour)
            .NotEmpty()
            .WithMessage(localizer.Shared["Validation_Required"])
            .Matches("^([01]?[0-9]|2[0-3]):[0-5][0-9]$")
            .WithMessage(localizer.Shared["Validation_Required"])
            .When(i => i.Priority == 1);

        // Annotations and freight are checked whatever the Priority; a null annotation passes
        // MaximumLength.
        RuleFor(i => i.PriorityAnnotations)
            .MaximumLength(320)
            .WithMessage(localizer.Shared["Validation_Check"]);

        RuleFor(i => i.Freight)
            .GreaterThanOrEqualTo(0)
            .WithMessage(localizer.Shared["Validation_Check"]);
    }
}
