/*
 * A supplier row: name, type as a number, Rfc, email and phone. Unlike CustomerView, it has no
 * separate RFC header member.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class SupplierView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Name { get; set; }
    public int? Type { get; set; }
    public string? Rfc { get; set; }
    public string? Email { get; set; }
    public string? Phone { get; set; }
}
