/*
 * A glass-fitting brand row of a paged list: id, active flag and name.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class GlassFittingBrandView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Name { get; set; }
}
