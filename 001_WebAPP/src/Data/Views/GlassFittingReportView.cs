/*
 * One sale line of the glass-fitting report: date, fitting key and name, brand and customer, with
 * price, quantity and total. PriceType is a numeric code, not text.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class GlassFittingReportView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime Date { get; set; }
    public string? Key { get; set; }
    public string? Name { get; set; }
    public string? Brand { get; set; }
    public string? Customer { get; set; }
    public float? Price { get; set; }
    public int? PriceType { get; set; }
    public int? Quantity { get; set; }
    public float? Total { get; set; }
}
