using Data.Models.Base;
using Data.Support.Enums;
using ObjectsComparer;

namespace Data.Models;

public class GlassFittingBrand : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Name { get; set; }
}
