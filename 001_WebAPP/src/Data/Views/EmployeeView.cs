/*
 * One employee row of the employee list: name, phone and role as a number.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class EmployeeView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Name { get; set; }
    public string? Phone { get; set; }
    public int? Role { get; set; }
}
