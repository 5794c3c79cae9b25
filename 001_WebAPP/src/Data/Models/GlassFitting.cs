/*
 * A glass fitting with its key, name, brand and colour, minimum and current stock, a picture
 * string, and prices with and without glass. Brand and colour each appear both as an id and as an
 * optional nested record; these are separate auto-properties, so setting one does not change the
 * other.
 */
using Data.Models.Base;

namespace Data.Models;

public class GlassFitting : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Key { get; set; }
    public string? Name { get; set; }
    public int? GlassFittingBrandId { get; set; }
    public GlassFittingBrand? GlassFittingBrand { get; set; }
    public int? GlassFittingColorId { get; set; }
    public GlassFittingColor? GlassFittingColor { get; set; }
    public int? Minimum { get; set; }
    public int? Stock { get; set; }
    public string? Picture { get; set; }
    public float? PriceWithGlass { get; set; }
    public float? PriceWithoutGlass { get; set; }
    public int? FittingTypeId { get; set; }
}
