/*
 * One cut-to-size line of a sale note. It holds the glass type and specs and the size, then the
 * edge work (seamed, flat, bevel), frosting and design, rounded corners, drilling, perforation,
 * shape, lamination, gas and separation, then quantities and money. It implements IOrderModel,
 * whose Total is nullable, while the line's own Total is a plain float.
 */
using Data.Models.Base;
using ObjectsComparer;

namespace Data.Models;

public class OrderCutToSize : IndexedModel, IOrderModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public Guid Guid { get; set; }
    public int ItemStatus { get; set; }
    public int NoteId { get; set; }
    public int NoteStatus { get; set; }
    public int? Status { get; set; }
    public int Concept { get; set; }
    public int Initial { get; set; }
    public int? GlassTypeId { get; set; }
    public GlassType? GlassType { get; set; }
    public int? GlassSpecsId { get; set; }
    public GlassSpecs? GlassSpecs { get; set; }
    public int? LinearMeasure { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public bool SeamedEdge { get; set; }
    public bool FlatEdge { get; set; }
    public int? FlatType { get; set; }
    public bool BevelEdge { get; set; }
    public int? BevelEdgeProcess { get; set; }
    public int? BevelEdgeType { get; set; }
    public float? BevelEdgePrice { get; set; }
    public bool FrostedGlass { get; set; }
    public int? FrostedGlassType { get; set; }
    public int? FrostedGlassSide { get; set; }
    public float? FrostedGlassPrice { get; set; }
    public float? MeterDesignPrice { get; set; }
    public float? TotalDesignPrice { get; set; }
    public int? DesignSide { get; set; }
    public int? RoundedCornerType { get; set; }
    public int? RoundedCornerTotal { get; set; }
    public int? DrillingType { get; set; }
    public int? DrillingNumber { get; set; }
    public float? DrillingPrice { get; set; }
    public string? PerforationType { get; set; }
    public int? PerforationNumber { get; set; }
    public float? PerforationPrice { get; set; }
    public int? ShapeType { get; set; }
    public float? ShapePrice { get; set; }
    public bool Processed { get; set; }
    public int? Pieces { get; set; }
    public int? Quantity { get; set; }
    public int? PriceType { get; set; }
    public int? PriceTypeNoProcess { get; set; }
    public bool Laminate { get; set; }
    public float? DuoventPrice { get; set; }
    public bool Gas { get; set; }
    public bool HasSeparation { get; set; }
    public int? Separation { get; set; }
    public float? Price { get; set; }
    public float? Subtotal { get; set; }
    public float? Adjustments { get; set; }
    public float Total { get; set; }
    /// <summary>
    /// Through IOrderModel a null Total is stored as 0, so it reads back as 0 rather than null. For
    /// example, after ((IOrderModel)line).Total = null, line.Total is 0.
    /// </summary>
    float? IOrderModel.Total { get => Total; set => Total = value ?? 0; }
    public bool IsEditable { get; set; }
    /// <summary>
    /// JsonIgnore keeps the grid flags out of System.Text.Json payloads. Every instance, including
    /// one the deserializer creates, starts with the (false, true, false) initializer.
    /// </summary>
    [System.Text.Json.Serialization.JsonIgnore]
    public (bool IsUpdated, bool IsActive, bool IsNew) Visibility { get; set; } = (false, true, false);
    public string? FullSpecs { get; set; }
    /// <summary>
    /// Differences holds ObjectsComparer Difference entries; nothing in this class fills it.
    /// </summary>
    public List<Difference>? Differences { get; set; }
}
