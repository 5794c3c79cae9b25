/*
 * One day of the income statement by date: the amount taken by each payment method, the positive
 * balance and the day's Total. StatementGraph draws one bar per row from Date and Total.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class StatementDateView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime Date { get; set; }
    public float? Cash { get; set; }
    public float? Card { get; set; }
    public float? BankCheck { get; set; }
    public float? WireTransfer { get; set; }
    public float? Oxxo { get; set; }
    public float? Platform { get; set; }
    public float? PositiveBalance { get; set; }
    public float? Total { get; set; }
}
