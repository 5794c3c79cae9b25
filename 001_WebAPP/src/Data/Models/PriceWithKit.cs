/*
 * A kit price row: Width1/Width2, Height1/Height2 and two glass prices. SystemType and TorinoType
 * are plain int? here, not enums, so the indexer stores the numbers as given.
 */
using Data.Models.Base;
using Data.Support.Enums;

namespace Data.Models;

public class PriceWithKit : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? SystemType { get; set; }
    public int? TorinoType { get; set; }
    public int? Width1 { get; set; }
    public int? Width2 { get; set; }
    public int? Height1 { get; set; }
    public int? Height2 { get; set; }
    public float? Glass1 { get; set; }
    public float? Glass2 { get; set; }
}
