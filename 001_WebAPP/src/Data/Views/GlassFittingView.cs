/*
 * A glass-fitting catalogue row: key, name, brand and colour, the price with and without glass,
 * stock beside its minimum, and a picture string.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class GlassFittingView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Key { get; set; }
    public string? Name { get; set; }
    public string? Brand { get; set; }
    public string? Color { get; set; }
    public float? PriceWithGlass { get; set; }
    public float? PriceWithoutGlass { get; set; }
    public int? Stock { get; set; }
    public int? Minimum { get; set; }
    public string? Picture { get; set; }
}
