/*
 * Payroll line items with Spanish labels: salary, four bonus kinds and paid overtime, adjustments,
 * subtotal, debts, saving and card payment.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region PropertyType

/// <summary>
/// Contains a list of different kind of adjustment types.
/// </summary>
public enum PropertyType
{
    /// <summary>
    /// Every member has the Payroll prefix; values count from 0 in this order.
    /// </summary>
    [Description("Salario")]
    PayrollSalary,
    [Description("Bono de asistencia")]
    PayrollAssistanceBonus,
    [Description("Bono de puntualidad")]
    PayrollPunctualityBonus,
    [Description("Bono de actitud")]
    PayrollAttitudeBonus,
    [Description("Horas extras pagadas")]
    PayrollExtraHoursPayment,
    [Description("Otros bonos")]
    PayrollExtraBonus,
    [Description("Ajustes")]
    PayrollAdjustments,
    [Description("Subtotal")]
    PayrollSubtotal,
    [Description("Adeudos")]
    PayrollDebts,
    [Description("Ahorro")]
    PayrollSaving,
    [Description("Pago con tarjeta")]
    PayrollCardPayment
}
#endregion
