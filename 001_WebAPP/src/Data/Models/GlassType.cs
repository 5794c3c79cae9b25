using Data.Models.Base;

namespace Data.Models;

/// <summary>
/// A glass type; the constants are the ids of the frosted kinds, which need the frosted-glass list.
/// </summary>
public class GlassType : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Name { get; set; }
    public const int FrostedFineGrain = 5;
    public const int FrostedSandBlasting = 6;
    public const int Fosco20 = 7;
    public const int Fosco40 = 8;
    public const int Fosco60 = 9;
    public const int FoscoInRecessed = 10;
}
