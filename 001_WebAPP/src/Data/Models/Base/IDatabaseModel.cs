namespace Data.Models.Base;

/// <summary>
/// An entity the REST API stores under its lower-cased type name; the grids also read and write
/// its properties by name.
/// </summary>
public interface IDatabaseModel
{
    int Id { get; set; }
    bool IsActive { get; set; }
    object? this[string propertyName] { get; set; }
}
