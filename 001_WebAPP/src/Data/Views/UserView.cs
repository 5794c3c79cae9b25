/*
 * A user row: the username and the role, the role held as text here.
 */
using Data.Models.Base;
using Data.Views.Base;

namespace Data.Views;

public class UserView : IndexedModel, IViewModel
{
    public int Id { get; set; }
    public bool IsActive { get; set; }
    public string? Username { get; set; }
    public string? Role { get; set; }
}
