/*
 * A stocked glass sheet of a given type and thickness, with specs, width, height, price and stock
 * count. Dimensions is its own string and is not built from Width and Height here.
 */
using Data.Models.Base;

namespace Data.Models;

public class GlassSheet : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? GlassTypeId { get; set; }
    public GlassType? GlassType { get; set; }
    public int? ThicknessId { get; set; }
    public Thickness? Thickness { get; set; }
    public string? Specs { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public string? Dimensions { get; set; }
    public float? Price { get; set; }
    public int? Stock { get; set; }
}
