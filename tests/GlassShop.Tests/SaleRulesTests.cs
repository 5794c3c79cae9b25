/*
 * Runs the note, cut-to-size and measure validators directly, with no browser. Each test builds a
 * model that passes, changes one field, and compares the property names of the errors raised. All
 * validators share one localizer built the same way the app registers it, so the messages come
 * from the app's own resources.
 */
using Data.Models;
using Microsoft.Extensions.DependencyInjection;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using WebApp.Support.Validation;

namespace GlassShop.Tests;

/// <summary>The sale control's refusals: the note, cut-to-size and measure validators with the app's localizer.</summary>
public class SaleRulesTests
{
    private static readonly ILocalizer Loc = new ServiceCollection().AddLogging()
        .AddLocalization(o => o.ResourcesPath = "Resources").AddScoped<ILocalizer, Localizer>()
        .BuildServiceProvider().GetRequiredService<ILocalizer>();

    private static Note Note(Action<Note> change)
    {
        // The base note is consistent: Total 499 is Subtotal 500 plus Adjustments -1, and Balance
        // 399 is Total less Advance 100.
        var note = new Note { Date = DateTime.Today, PaymentType = 1, BranchOffice = 1, Subtotal = 500, Adjustments = -1, Total = 499,
            Advance = 100, Balance = 399, Status = 1, CustomerId = 1, EmployeeId = 1 };
        change(note);
        return note;
    }

    /// <summary>
    /// Keeps only property names, in the order reported, so the list comparisons also check that
    /// order.
    /// </summary>
    private static IEnumerable<string> Refused(Note note) =>
        new NoteValidator(Loc, NoteValidatorType.All).Validate(note).Errors.Select(e => e.PropertyName);

    [Fact]
    public void Note_needs_customer_seller_and_an_advance_within_the_total()
    {
        Assert.Empty(Refused(Note(_ => { })));
        Assert.Equal([nameof(Data.Models.Note.CustomerId)], Refused(Note(i => i.CustomerId = null)));
        // An Advance of 500 exceeds the Total of 499, and that is the only error.
        Assert.Equal([nameof(Data.Models.Note.Advance)], Refused(Note(i => i.Advance = 500)));
        var message = new NoteValidator(Loc, NoteValidatorType.All).Validate(Note(i => i.EmployeeId = null)).Errors.Single().ErrorMessage;
        Assert.Equal(Loc.Shared["Validation_Required"].Value, message);
    }

    [Fact]
    public void Note_delivery_only_with_fittings_and_priority_needs_payment_date_and_hour()
    {
        Assert.Contains(nameof(Data.Models.Note.DeliveryType), Refused(Note(i => i.HasGlassFittings = true)));
        Assert.Equal(["PriorityPayment", "PriorityDate", "PriorityHour"], Refused(Note(i => i.Priority = 1)));
        // With the other priority fields set, only the hour "24:00" is refused, while "7:05"
        // passes on the next line.
        Assert.Equal(["PriorityHour"], Refused(Note(i => { i.Priority = 1; i.PriorityPayment = 50; i.PriorityDate = DateTime.Today; i.PriorityHour = "24:00"; })));
        Assert.Empty(Refused(Note(i => { i.Priority = 1; i.PriorityPayment = 50; i.PriorityDate = DateTime.Today; i.PriorityHour = "7:05"; })));
    }

    [Fact]
    public void Cut_to_size_needs_measures_and_an_adjustment_no_lower_than_the_subtotal()
    {
        var validator = new CutToSizeValidator(Loc, CutToSizeValidatorType.All);
        OrderCutToSize Make(Action<OrderCutToSize> change)
        {
            var order = new OrderCutToSize { GlassTypeId = 1, GlassSpecsId = 1, Width = 120, Height = 80, Quantity = 1, Subtotal = 100, Adjustments = -100 };
            change(order);
            return order;
        }

        Assert.True(validator.Validate(Make(_ => { })).IsValid);
        Assert.Equal(["Adjustments"], validator.Validate(Make(i => i.Adjustments = -101)).Errors.Select(e => e.PropertyName));
        Assert.Contains("Width", validator.Validate(Make(i => i.Width = 0)).Errors.Select(e => e.PropertyName));
        // Even when restricted to glass type and thickness, a missing GlassSpecsId makes the order
        // invalid.
        Assert.False(new CutToSizeValidator(Loc, CutToSizeValidatorType.GlassTypeThickness).Validate(Make(i => i.GlassSpecsId = null)).IsValid);
    }

    [Fact]
    public void Measure_asks_only_for_the_measures_its_system_needs()
    {
        var validator = new MeasureValidator(Loc, MeasureValidatorType.Measures);
        // With no other measure flagged as needed, the fixed width and height are enough.
        var order = new OrderMeasure { FixedWidth = 100, FixedHeight = 200 };

        Assert.True(validator.Validate(order).IsValid);
        order.DoorWidthNeeded = true;
        Assert.Contains(validator.Validate(order).Errors, e => e.PropertyName == "DoorWidth");
    }
}
