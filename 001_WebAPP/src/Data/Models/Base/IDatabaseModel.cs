namespace Data.Models.Base;

public interface IDatabaseModel
{
    int Id { get; set; }
    bool IsActive { get; set; }
    object? this[string propertyName] { get; set; }
}
