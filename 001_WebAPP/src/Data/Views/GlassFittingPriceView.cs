/*
 * One glass-fitting price row: key, name, brand and supplier as text, with a nullable price.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class GlassFittingPriceView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Key { get; set; }
    public string? Name { get; set; }
    public string? Brand { get; set; }
    public float? Price { get; set; }
    public string? Supplier { get; set; }
}
