/*
 * One disaggregated glass-system entry. It holds the system it belongs to, its measure and height
 * kinds, an overlap, a set of glass-process flags, and the fixed, door, main and extra widths and
 * heights. As with the other models, the grids read and write each field by name through
 * IndexedModel.
 */
using Data.Models.Base;
using Data.Support.Enums;

namespace Data.Models;

public class Disaggregated : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? SystemId { get; set; }
    /// <summary>
    /// SystemType is an enum here. A plain number written through the string indexer is turned into
    /// this enum with Enum.ToObject, so setting 1 stores the member numbered 1.
    /// </summary>
    public SystemType SystemType { get; set; }
    public int? MeasureType { get; set; }
    public int? HeightType { get; set; }
    public int? Overlap { get; set; }
    public bool IsCutToSize { get; set; }
    public bool IsFireResistant { get; set; }
    public bool IsFritted { get; set; }
    public bool IsFroted { get; set; }
    public bool IsInsulating { get; set; }
    public bool IsIsoLamination { get; set; }
    public bool IsLaminated { get; set; }
    public bool IsLowE { get; set; }
    public bool IsMosquitoNet { get; set; }
    public bool IsReflective { get; set; }
    public bool IsTempered { get; set; }
    public bool IsTemperedLaminated { get; set; }
    public bool IsWithPattern { get; set; }
    public float? FixedWidth { get; set; }
    public float? FixedHeight { get; set; }
    public float? DoorWidth { get; set; }
    public float? DoorHeight { get; set; }
    public float? Width { get; set; }
    public float? Height { get; set; }
    public float? ExtraWidth { get; set; }
    public float? ExtraHeight { get; set; }
}
