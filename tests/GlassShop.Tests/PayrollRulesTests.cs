/*
 * Unit tests of the payroll rules, run without a browser. The validators are called directly on
 * Payroll and PayrollPeriod objects. After every change the test calls Calculate, so the derived
 * amounts are current before they are checked or validated.
 */
using Data.Models;
using Data.Utilities.Validation;
using Havit;

namespace GlassShop.Tests;

/// <summary>
/// The payroll forms' rules (the validators Program.cs registers) and the amounts the payroll form
/// recomputes as the user types.
/// </summary>
public class PayrollRulesTests
{
    [Fact]
    public void Payroll_period_needs_both_dates_in_order()
    {
        var validator = new PayrollPeriodValidator();
        var today = DateTime.Today;

        // A fourteen-day range passes; a missing end date fails, and so does an end date before
        // the start.
        Assert.True(validator.Validate(new PayrollPeriod { DateTimeRange = new DateTimeRange { StartDate = today, EndDate = today.AddDays(14) } }).IsValid);
        Assert.False(validator.Validate(new PayrollPeriod { DateTimeRange = new DateTimeRange { StartDate = today } }).IsValid);
        Assert.False(validator.Validate(new PayrollPeriod { DateTimeRange = new DateTimeRange { StartDate = today, EndDate = today.AddDays(-1) } }).IsValid);
    }

    [Fact]
    public void Payroll_needs_employee_salary_and_consistent_payments()
    {
        var validator = new PayrollValidator();
        // Builds a valid payroll, applies one change, then recalculates, so each failure points to
        // that change alone.
        Payroll Make(Action<Payroll> change)
        {
            var payroll = new Payroll { EmployeeId = 1, Salary = 1000, Debts = 100, DebtsConcept = "Loan", CardPayment = 500 };
            change(payroll);
            payroll.Calculate();
            return payroll;
        }

        Assert.True(validator.Validate(Make(_ => { })).IsValid);
        Assert.Contains(validator.Validate(Make(i => i.EmployeeId = null)).Errors, e => e.PropertyName == nameof(Payroll.EmployeeId));
        Assert.Contains(validator.Validate(Make(i => i.DebtsConcept = null)).Errors, e => e.PropertyName == nameof(Payroll.DebtsConcept));
        // A card payment of 2000 is more than this payroll's total.
        Assert.Contains(validator.Validate(Make(i => i.CardPayment = 2000)).Errors, e => e.PropertyName == nameof(Payroll.CardPayment));
    }

    [Fact]
    public void Payroll_form_recomputes_subtotal_total_and_cash()
    {
        // The form writes each amount by name (the PropertyType name without "Payroll") and then
        // recalculates; a cleared field arrives as 0d.
        var payroll = new Payroll();
        // Saving comes in as a double (0d) where the others are floats.
        foreach (var (name, value) in new (string, object)[] { ("Salary", 1000f), ("AssistanceBonus", 100f), ("ExtraHoursPayment", 50f), ("Adjustments", -20f), ("Debts", 30f), ("Saving", 0d), ("CardPayment", 600f) })
        {
            payroll[name] = value;
            payroll.Calculate();
        }

        // Subtotal 1000 + 100 + 50 - 20 = 1130; total 1130 - 30 debts - 0 saving = 1100; cash 1100
        // - 600 card = 500.
        Assert.Equal(1130f, payroll.Subtotal);
        Assert.Equal(1100f, payroll.Total);
        Assert.Equal(500f, payroll.CashPayment);
    }
}
