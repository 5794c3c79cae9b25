/*
 * A frosted-glass finish with a name, a price and a numeric type.
 */
using Data.Models.Base;

namespace Data.Models;

public class FrostedGlass : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Name { get; set; }
    public float? Price { get; set; }
    public int? Type { get; set; }
}
