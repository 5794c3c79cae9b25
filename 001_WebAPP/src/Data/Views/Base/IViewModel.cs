namespace Data.Views.Base;

/// <summary>
/// A read-only row of a paged list (the API's &lt;entity&gt;/view endpoints), readable by property name.
/// </summary>
public interface IViewModel
{
    int Id { get; set; }
    bool IsActive { get; set; }
    object? this[string propertyName] { get; set; }
}
