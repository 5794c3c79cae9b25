/*
 * A glass sheet row: type and specs as text, then thickness, width, height, a Dimensions text,
 * price and stock. The size is kept both as numbers and as text.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class GlassSheetView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Type { get; set; }
    public string? Specs { get; set; }
    public float? Thickness { get; set; }
    public string? Dimensions { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public float? Price { get; set; }
    public int? Stock { get; set; }
}
