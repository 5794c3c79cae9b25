namespace Data.Views.Base;

public interface IViewModel
{
    int Id { get; set; }
    bool IsActive { get; set; }
    object? this[string propertyName] { get; set; }
}
