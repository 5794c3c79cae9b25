/*
 * Tempering prices for one glass spec and process kind: three normal and three template prices.
 * GlassSpecs starts as an empty GlassSpecs and is not filled from GlassSpecsId here.
 */
using Data.Models.Base;

namespace Data.Models;

public class TemperedPrice : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public int? GlassSpecsId { get; set; }
    public GlassSpecs? GlassSpecs { get; set; } = new();
    public int? Type { get; set; }
    public int? Process { get; set; }
    public float? NormalPrice1 { get; set; }
    public float? NormalPrice2 { get; set; }
    public float? NormalPrice3 { get; set; }
    public float? TemplatePrice1 { get; set; }
    public float? TemplatePrice2 { get; set; }
    public float? TemplatePrice3 { get; set; }
}
