/*
 * A shortage of one glass fitting: the date, the fitting's id and the quantity.
 */
using Data.Models.Base;

namespace Data.Models;

public class MissingGlassFitting : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime? Date { get; set; }
    public int? GlassFittingId { get; set; }
    public int? Quantity { get; set; }
}
