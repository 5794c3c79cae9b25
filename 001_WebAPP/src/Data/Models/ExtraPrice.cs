/*
 * Extra charges by drilling type and thickness: a drilling price, minimum prices for base, flat
 * edge, seamed edge and tempered work, and a separation value.
 */
using Data.Models.Base;

namespace Data.Models;

public class ExtraPrice : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? DrillingType { get; set; }
    public float? DrillingPrice { get; set; }
    public int? Thickness { get; set; }
    public float? MinimumBasePrice { get; set; }
    public float? MinimumFlatEdgePrice { get; set; }
    public float? MinimumSeamedEdgePrice { get; set; }
    public float? MinimumTemperedPrice { get; set; }
    public int? Separation { get; set; }
}
