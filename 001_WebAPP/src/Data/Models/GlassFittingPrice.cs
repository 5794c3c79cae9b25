/*
 * The price one supplier charges for one glass fitting; both the fitting and the supplier are
 * linked by id and by an optional nested record.
 */
using Data.Models.Base;

namespace Data.Models;

public class GlassFittingPrice : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? GlassFittingId { get; set; }
    public GlassFitting? GlassFitting { get; set; }
    public int? SupplierId { get; set; }
    public Supplier? Supplier { get; set; }
    public float? Price { get; set; }
}
