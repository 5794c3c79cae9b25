/*
 * Builds FluentValidation rules for an OrderMeasure, choosing either every rule group or a single
 * group through the MeasureValidatorType given to the constructor. Each private method registers
 * its rules with RuleFor, so the set of checks is fixed once construction ends. Error texts are
 * read from the localizer's Shared resources while the rules are built, so the messages keep the
 * language in effect at that moment. Most field checks end in When with a flag on the model, so a
 * value is checked only when its flag is true.
 */
using System;
using Data.Models;
using FluentValidation;
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Support.Validation
{
    public class MeasureValidator : AbstractValidator<OrderMeasure>
    {
        /// <summary>
        /// The switch picks which rule groups to register; All registers every group, including
        /// DisaggregatedMeasures, which has no case of its own, so MeasureType is only checked
        /// under All. Any enum value not listed reaches default and throws, so adding a new
        /// MeasureValidatorType needs a matching case here.
        /// </summary>
        public MeasureValidator(ILocalizer localizer, MeasureValidatorType validationType)
        {
            switch (validationType) {
                case MeasureValidatorType.All:
                    GlassTypeThickness(localizer);
                    GlassMeasures(localizer);
                    DisaggregatedMeasures(localizer);
                    FrostedGlass(localizer);
                    GlassDesign(localizer);
                    Drilling(localizer);
                    Perforation(localizer);
                    Price(localizer);
                    break;
                case MeasureValidatorType.TypeThickness:
                    GlassTypeThickness(localizer);
                    break;
                case MeasureValidatorType.Measures:
                    GlassMeasures(localizer);
                    break;
                case MeasureValidatorType.FrostedGlass:
                    FrostedGlass(localizer);
                    break;
                case MeasureValidatorType.GlassDesign:
                    GlassDesign(localizer);
                    break;
                case MeasureValidatorType.Drilling:
                    Drilling(localizer);
                    break;
                case MeasureValidatorType.Perforation:
                    Perforation(localizer);
                    break;
                case MeasureValidatorType.Price:
                    Price(localizer);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(validationType), validationType, null);
            }
        }

        private void GlassTypeThickness(ILocalizer localizer)
        {
            // NotEmpty fails on null or on the type's default value, so an id of 0 is reported as
            // required.
            RuleFor(i => i.GlassTypeId).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
            RuleFor(i => i.GlassSpecsId).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
        }

        private void GlassMeasures(ILocalizer localizer)
        {
            // Both checks run on the value: 0 fails NotEmpty and also fails GreaterThan(0), while
            // a negative such as -5 passes NotEmpty and fails only GreaterThan with the Check
            // message.
            RuleFor(i => i.FixedWidth).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
            RuleFor(i => i.FixedHeight).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);

            // A trailing When applies to every validator before it in the chain, so with
            // DoorWidthNeeded false neither the required check nor the positive check runs.
            RuleFor(i => i.DoorWidth).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.DoorWidthNeeded);
            RuleFor(i => i.DoorHeight).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.DoorHeightNeeded);

            RuleFor(i => i.Width).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.WidthNeeded);
            RuleFor(i => i.Height).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.HeightNeeded);
            RuleFor(i => i.ExtraHeight).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.ExtraHeightNeeded);
            RuleFor(i => i.ExtraWidth).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.ExtraWidthNeeded);
        }

        private void DisaggregatedMeasures(ILocalizer localizer)
        {
            // Reached only through the All case, and then only when MeasureTypeNeeded is true.
            RuleFor(i => i.MeasureType).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).When(i => i.MeasureTypeNeeded);
        }

        private void FrostedGlass(ILocalizer localizer)
        {
            // Type and side are both required only for frosted glass; with IsFrostedGlass false,
            // empty values pass.
            RuleFor(i => i.FrostedGlassType).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).When(i => i.IsFrostedGlass);
            RuleFor(i => i.FrostedGlassSide).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).When(i => i.IsFrostedGlass);
        }

        private void GlassDesign(ILocalizer localizer)
        {
            // Both When calls test HasGlassDesign, so without a design the meter price is not
            // checked at all.
            RuleFor(i => i.MeterDesignPrice).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).When(i => i.HasGlassDesign).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.HasGlassDesign);
            RuleFor(i => i.TotalDesignPrice).NotEmpty().WithMessage(localizer.Shared["Validation_Check"]).When(i => i.HasGlassDesign).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.HasGlassDesign);
        }

        private void Drilling(ILocalizer localizer)
        {
            // HasDrilling guards both the count checks and the type check on the next line.
            RuleFor(i => i.DrillingNumber).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.HasDrilling);
            RuleFor(i => i.DrillingType).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).When(i => i.HasDrilling);
            // This condition does not look at HasDrilling: a DrillingType of 2 makes the price
            // required even when HasDrilling is false.
            RuleFor(i => i.DrillingPrice).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.DrillingType == 2);
        }

        private void Perforation(ILocalizer localizer)
        {
            RuleFor(i => i.PerforationNumber).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.HasPerforation);
            RuleFor(i => i.PerforationPrice).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]).When(i => i.HasPerforation);
        }
        
        private void Price(ILocalizer localizer)
        {
            RuleFor(i => i.PriceType).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]);
            // The adjustment may cancel the subtotal but not push it below zero. With Subtotal
            // 100, an Adjustments value of -100 passes and -120 fails. With Subtotal 0, any
            // negative adjustment fails. With no NotEmpty here, an adjustment of 0 is allowed.
            RuleFor(i => i.Adjustments).GreaterThanOrEqualTo(i => -i.Subtotal).WithMessage(localizer.Shared["Validation_Check"]);
            // Quantity has no When, so every measure needs a positive quantity whenever the Price
            // group is registered.
            RuleFor(i => i.Quantity).NotEmpty().WithMessage(localizer.Shared["Validation_Required"]).GreaterThan(0).WithMessage(localizer.Shared["Validation_Check"]);
        }
    }
}
