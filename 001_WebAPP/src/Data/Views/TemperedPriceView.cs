/*
 * A tempered-price row: glass specs, thickness, process and type. It then holds two sets of
 * prices, Normal and Template, each with three numbered prices plus public, foreign and factory
 * prices. Process is a number here, while Type is text.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class TemperedPriceView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Specs { get; set; }
    public float? Thickness { get; set; }
    public int? Process { get; set; }
    public string? Type { get; set; }
    public float? NormalPrice1 { get; set; }
    public float? NormalPrice2 { get; set; }
    public float? NormalPrice3 { get; set; }
    public float? TemplatePrice1 { get; set; }
    public float? TemplatePrice2 { get; set; }
    public float? TemplatePrice3 { get; set; }
    public float? NormalPublicPrice { get; set; }
    public float? NormalForeignPrice { get; set; }
    public float? NormalFactoryPrice { get; set; }
    public float? TemplatePublicPrice { get; set; }
    public float? TemplateForeignPrice { get; set; }
    public float? TemplateFactoryPrice { get; set; }
}
