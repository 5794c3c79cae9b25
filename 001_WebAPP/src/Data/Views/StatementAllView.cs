/*
 * One line of the full statement: date, branch office, concept, customer and specs, and the
 * cut-to-size and measure concepts as text. It also carries item amounts for fittings and sheets,
 * per-service totals for bevel edge, design, drilling, freight, frost, fittings and priority, and
 * the overall Total.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class StatementAllView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime Date { get; set; }
    public int? BranchOffice { get; set; }
    public int? Concept { get; set; }
    public string? Customer { get; set; }
    public string? Specs { get; set; }
    public string? CutToSizeConcepts { get; set; }
    public string? MeasureConcepts { get; set; }
    public float? GlassFittingItems { get; set; }
    public float? GlassSheetItems { get; set; }
    public float? BevelEdgeTotal { get; set; }
    public float? DesignTotal { get; set; }
    public float? DrillingTotal { get; set; }
    public float? FreightTotal { get; set; }
    public float? FrostedGlassTotal { get; set; }
    public float? GlassFittingTotal { get; set; }
    public float? PriorityTotal { get; set; }
    public float? Total { get; set; }
}
