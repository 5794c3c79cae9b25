/*
 * A statement entry: its date, a concept code, the total and an annotations text.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class StatementView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public DateTime Date { get; set; }
    public int? Concept { get; set; }
    public float? Total { get; set; }
    public string? Annotations { get; set; }
}
