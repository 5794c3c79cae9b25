namespace Data.Models;

public partial class Payroll
{
    /// <summary>
    /// Recomputes the read-only amounts of the payroll form: the subtotal adds salary, bonuses,
    /// extra-hours payment and adjustments; the total takes off debts and saving; whatever the card
    /// does not pay is paid in cash.
    /// </summary>
    public void Calculate()
    {
        Subtotal = (Salary ?? 0) + (AssistanceBonus ?? 0) + (PunctualityBonus ?? 0) + (AttitudeBonus ?? 0)
                   + (ExtraHoursPayment ?? 0) + (ExtraBonus ?? 0) + (Adjustments ?? 0);
        Total = Subtotal - (Debts ?? 0) - (Saving ?? 0);
        CashPayment = Total - (CardPayment ?? 0);
    }
}
