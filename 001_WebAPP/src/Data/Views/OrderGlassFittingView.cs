/*
 * A glass-fitting order row: note number, date, customer, and delivery type and status as numbers.
 * It is a plain IViewModel, not an IOrderDetailsView.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class OrderGlassFittingView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? NoteNumber { get; set; }
    public DateTime Date { get; set; }
    public string? Customer { get; set; }
    public int? DeliveryType { get; set; }
    public int? DeliveryStatus { get; set; }
}
