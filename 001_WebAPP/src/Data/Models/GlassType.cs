using Data.Models.Base;

namespace Data.Models;

public class GlassType : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Name { get; set; }
    public float? Fosco20 { get; set; }
    public float? Fosco40 { get; set; }
    public float? Fosco60 { get; set; }
    public float? FoscoInRecessed { get; set; }
    public float? FrostedFineGrain { get; set; }
    public float? FrostedSandBlasting { get; set; }
}
