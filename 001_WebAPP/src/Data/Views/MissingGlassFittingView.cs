/*
 * A missing glass-fitting row: its date, the fitting's key and name, the supplier, and the
 * quantity.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class MissingGlassFittingView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime Date { get; set; }
    public string? Key { get; set; }
    public string? Name { get; set; }
    public string? Supplier { get; set; }
    public int? Quantity { get; set; }
}
