/*
 * One row of the notes list: note number as text, date, customer and business name, process as a
 * number, total and balance.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class NoteView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? NoteNumber { get; set; }
    public DateTime Date { get; set; }
    public string? Customer { get; set; }
    public string? BusinessName { get; set; }
    public int? Process { get; set; }
    public float? Total { get; set; }
    public float? Balance { get; set; }
}
