/*
 * Builds FluentValidation rules for an OrderCutToSize order line, and the CutToSizeValidatorType
 * passed to the constructor decides which rule groups are registered. The All value registers
 * every group, while each other value registers exactly one, so a single section of the order can
 * be validated by itself. Every message comes from the localizer's shared resources under the keys
 * Validation_Required or Validation_Check. Rules are set up once in the constructor, and
 * FluentValidation applies them on each validation call.
 */
using Data.Models;
using FluentValidation;
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Support.Validation;

public class CutToSizeValidator : AbstractValidator<OrderCutToSize>
{
    /// <summary>
    /// Message text is read from the localizer while the rules are built, so each instance keeps
    /// the text it resolved at construction.
    /// </summary>
    public CutToSizeValidator(ILocalizer localizer, CutToSizeValidatorType validatorType)
    {
        // An enum value not listed here throws at construction instead of producing a validator
        // that registers no rules.
        switch (validatorType)
        {
            case CutToSizeValidatorType.All:
                GlassTypeThickness(localizer);
                GlassMeasures(localizer);
                Quantity(localizer);
                Adjustments(localizer);
                BevelEdge(localizer);
                FrostedGlass(localizer);
                Extras(localizer);
                break;
            case CutToSizeValidatorType.GlassTypeThickness:
                GlassTypeThickness(localizer);
                break;
            case CutToSizeValidatorType.GlassMeasures:
                GlassMeasures(localizer);
                break;
            case CutToSizeValidatorType.Quantity:
                Quantity(localizer);
                break;
            case CutToSizeValidatorType.Adjustments:
                Adjustments(localizer);
                break;
            case CutToSizeValidatorType.BevelEdge:
                BevelEdge(localizer);
                break;
            case CutToSizeValidatorType.FrostedGlass:
                FrostedGlass(localizer);
                break;
            case CutToSizeValidatorType.Extras:
                Extras(localizer);
                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(validatorType), validatorType, null);
        }
    }
        
    private void GlassTypeThickness(ILocalizer localizer)
    {
        // NotEmpty rejects null and the default value of the property's type, so an unset id fails
        // with the Required message.
        RuleFor(i => i.GlassTypeId).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        RuleFor(i => i.GlassSpecsId).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
    }

    private void GlassMeasures(ILocalizer localizer)
    {
        // NotEmpty alone would let negatives through, so GreaterThan(0) adds the Check message;
        // for example, a Width of -5 passes NotEmpty and fails only GreaterThan.
        RuleFor(i => i.Width).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
        RuleFor(i => i.Height).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
    }

    private void Quantity(ILocalizer localizer)
    {
        RuleFor(i => i.Quantity).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
    }
        
    private void Adjustments(ILocalizer localizer)
    {
        // The lower bound follows the order's own Subtotal, so Subtotal plus Adjustments never
        // drops below zero; with a Subtotal of 100, an Adjustments of -100 passes and -120 fails.
        RuleFor(i => i.Adjustments).GreaterThanOrEqualTo(i => -i.Subtotal).WithMessage(localizer.Shared["Validation_Check"]);
    }

    private void BevelEdge(ILocalizer localizer)
    {
        // These options are optional nullable values, checked only once set, and then NotEmpty
        // rejects a value equal to the type's default.
        When(i => i.BevelEdgeType.HasValue,(() =>
        {
            RuleFor(i => i.BevelEdgeType).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        }));
        When(i => i.BevelEdgeProcess.HasValue,(() =>
        {
            RuleFor(i => i.BevelEdgeProcess).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        }));
    }

    private void FrostedGlass(ILocalizer localizer)
    {
        When(i => i.FrostedGlassType.HasValue,(() =>
        {
            RuleFor(i => i.FrostedGlassType).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        }));
        When(i => i.FrostedGlassSide.HasValue,(() =>
        {
            RuleFor(i => i.FrostedGlassSide).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        }));
    }
        
    private void Extras(ILocalizer localizer)
    {
        RuleFor(i => i.MeterDesignPrice).Empty().WithMessage(localizer.Shared["Validation_Required"]).When(i => i.TotalDesignPrice.HasValue)
            .GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.MeterDesignPrice.HasValue);
        RuleFor(i => i.TotalDesignPrice).Empty().WithMessage(localizer.Shared["Validation_Check"]).When(i => i.MeterDesignPrice.HasValue)
            .GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.TotalDesignPrice.HasValue);
        When(i => i.RoundedCornerType.HasValue, (() =>
        {
            RuleFor(i => i.RoundedCornerType).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        }));
        When(i => i.RoundedCornerTotal.HasValue, (() =>
        {
            RuleFor(i => i.RoundedCornerTotal).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        }));
        // Choosing a DrillingType makes drilling type, count and price all required, with the
        // count and price above zero; a set type with DrillingNumber 0 fails.
        When(i => i.DrillingType.HasValue, (() =>
        {
            RuleFor(i => i.DrillingType).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        }));
        When(i => i.DrillingType.HasValue, (() =>
        {
            RuleFor(i => i.DrillingNumber).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
        }));
        When(i => i.DrillingType.HasValue, (() =>
        {
            RuleFor(i => i.DrillingPrice).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
        }));
        // PerforationType is a string, so null and "" both count as no perforation, and the count
        // and price are checked only for a non-empty type.
        When(i => !string.IsNullOrEmpty(i.PerforationType), (() =>
        {
            RuleFor(i => i.PerforationNumber).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
        }));
        When(i => !string.IsNullOrEmpty(i.PerforationType), (() =>
        {
            RuleFor(i => i.PerforationPrice).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
        }));
        // ShapePrice has no NotEmpty rule, so with a ShapeType set, a price of 0 or below yields
        // only the Check message.
        When(i => i.ShapeType.HasValue, (() =>
        {
            RuleFor(i => i.ShapePrice).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
        }));
    }
}
