/*
 * A measured line of a sale note. It holds the glass type and specs, a fitting, and fixed, door,
 * main and extra sizes, with flags for which of those sizes are needed. It also holds frosting,
 * design, drilling, perforation and overlap, a chosen system model with its image and
 * disaggregated rows, system glass-type choices and flags, nested sub-lines, and money amounts
 * with text forms of the subtotal and total.
 */
using Data.Models.Base;
using Data.Support.Systems;
using ObjectsComparer;

namespace Data.Models;

public class OrderMeasure : IndexedModel, IOrderModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public Guid Guid { get; set; }
    public int ItemStatus { get; set; }
    public int NoteId { get; set; }
    public int NoteStatus { get; set; }
    public int? Status { get; set; }
    public int Concept { get; set; }
    public int? Index { get; set; }
    public int Initial { get; set; }
    public int? GlassTypeId { get; set; }
    public GlassType? GlassType { get; set; }
    public int? GlassSpecsId { get; set; }
    public GlassSpecs? GlassSpecs { get; set; }
    public GlassFitting? GlassFitting { get; set; }
    public int? LinearMeasure { get; set; }
    public float? FixedWidth { get; set; }
    public float? FixedHeight { get; set; }
    public float? DoorWidth { get; set; }
    public float? DoorHeight { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public float? ExtraWidth { get; set; }
    public float? ExtraHeight { get; set; }
    public int? MeasureType { get; set; }
    /// <summary>
    /// The *Needed flags sit beside the size fields they name, but this class does not tie them
    /// together. A size can hold a value while its flag is false, and the reverse.
    /// </summary>
    public bool DoorWidthNeeded { get; set; }
    public bool DoorHeightNeeded { get; set; }
    public bool WidthNeeded { get; set; }
    public bool HeightNeeded { get; set; }
    public bool ExtraWidthNeeded { get; set; }
    public bool ExtraHeightNeeded { get; set; }
    public bool MeasureTypeNeeded { get; set; }
    public bool IsFrostedGlass { get; set; }
    public int? FrostedGlassType { get; set; }
    public int? FrostedGlassSide { get; set; }
    public bool HasGlassDesign { get; set; }
    public float? MeterDesignPrice { get; set; }
    public float? TotalDesignPrice { get; set; }
    public bool HasDrilling { get; set; }
    public int? DrillingType { get; set; }
    public int? DrillingNumber { get; set; }
    public float? DrillingPrice { get; set; }
    public bool HasPerforation { get; set; }
    public string? PerforationType { get; set; }
    public int? PerforationNumber { get; set; }
    public float? PerforationPrice { get; set; }
    public int? OverlapType { get; set; }
    public float? SpacerThicknessMinimum { get; set; }
    public int? SystemModelId { get; set; }
    public SystemModelC? SystemModel { get; set; }
    public byte[]? SystemModelImage { get; set; }
    /// <summary>
    /// Each entry is a tuple of a count plus an upper and a lower row string. The element names
    /// RowUp and RowDown exist only in C#; at run time the tuple's members are Item1 to Item3.
    /// </summary>
    public List<(int Quantity, string RowUp, string RowDown)>? Disaggregated { get; set; }
    public int? GlassTypeCutToSize { get; set; }
    public int? GlassTypeCutToSizeLaminateArmored { get; set; }
    public int? GlassTypeCutToSizeLaminateNotTempered { get; set; }
    public bool SystemDuoventTempered { get; set; }
    public bool SystemLaminatedArmored { get; set; }
    public bool SystemLaminatedNotTempered { get; set; }
    public bool SystemLaminatedTempered { get; set; }
    public bool SystemProcessTempered { get; set; }
    /// <summary>
    /// A measure line can hold its own cut-to-size, measure and FapOrders sub-lines. MeasureOrders
    /// makes the type nest within itself. Unlike Note's lists, these three start null.
    /// </summary>
    public List<OrderCutToSize>? CutToSizeOrders { get; set; }
    public List<OrderMeasure>? MeasureOrders { get; set; }
    public List<OrderCutToSize>? FapOrders { get; set; }
    public int? Quantity { get; set; }
    public int? PriceType { get; set; }
    public float? Price { get; set; }
    public float? Subtotal { get; set; }
    public string? SubtotalText { get; set; }
    public float? Adjustments { get; set; }
    public float Total { get; set; }
    /// <summary>
    /// Through IOrderModel a null Total is stored as 0. For example, clearing it sets Total to 0,
    /// while TotalText keeps whatever text it had.
    /// </summary>
    float? IOrderModel.Total { get => Total; set => Total = value ?? 0; }
    public string? TotalText { get; set; }
    public bool IsEditable { get; set; }
    [System.Text.Json.Serialization.JsonIgnore]
    public (bool IsUpdated, bool IsActive, bool IsNew) Visibility { get; set; } = (false, true, false);
    public string? FullSpecs { get; set; }
    public List<Difference>? Differences { get; set; }
}
