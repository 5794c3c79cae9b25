/*
 * Discount figures for one glass type and thickness: one for cut to size and, for flat edge,
 * process and seamed edge, a figure per customer kind (branch, foreign, public), each with a
 * tempered counterpart, plus a price with kit.
 */
using Data.Models.Base;

namespace Data.Models;

public class Discount : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? GlassTypeId { get; set; }
    public int? ThicknessId { get; set; }
    public float? CutToSize { get; set; }
    public float? FlatEdgeBranch { get; set; }
    public float? FlatEdgeBranchTempered { get; set; }
    public float? FlatEdgeForeign { get; set; }
    public float? FlatEdgeForeignTempered { get; set; }
    public float? FlatEdgePublic { get; set; }
    public float? FlatEdgePublicTempered { get; set; }
    public float? ProcessBranch { get; set; }
    public float? ProcessBranchTempered { get; set; }
    public float? ProcessForeign { get; set; }
    public float? ProcessForeignTempered { get; set; }
    public float? ProcessPublic { get; set; }
    public float? ProcessPublicTempered { get; set; }
    public float? SeamedEdgeBranch { get; set; }
    public float? SeamedEdgeBranchTempered { get; set; }
    public float? SeamedEdgeForeign { get; set; }
    public float? SeamedEdgeForeignTempered { get; set; }
    public float? SeamedEdgePublic { get; set; }
    public float? SeamedEdgePublicTempered { get; set; }
    public float? PriceWithKit { get; set; }
    /// <summary>
    /// These lists of related records travel with the discount. The string indexer can only set one
    /// to a value that already is that list type, because Convert.ChangeType cannot turn any other
    /// value into a list.
    /// </summary>
    public List<PriceWithKit>? PriceWithKits { get; set; }
    public List<GlassFittingColor>? GlassFittingColors { get; set; }
    public List<GlassType>? GlassTypeList { get; set; }
    public List<Thickness>? Thicknesses { get; set; }
}
