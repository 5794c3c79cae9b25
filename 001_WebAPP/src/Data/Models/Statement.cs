using Data.Models.Base;

namespace Data.Models;

public class Statement : IndexedModel, IDatabaseModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime? Date { get; set; }
    public int? Concept { get; set; }
    public float? Total { get; set; }
    public string? Annotations { get; set; }
}
