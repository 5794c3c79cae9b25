using System.Reflection;

namespace Data.Models.Base;

/// <summary>
/// Gives models the by-name property access the app uses (item["Status"] = 1). A set converts the
/// value to the property's type, so a double can be written into a float? property. Names the type
/// does not have read as null and are not written.
/// </summary>
public abstract class IndexedModel
{
    public object? this[string propertyName]
    {
        get => Property(propertyName)?.GetValue(this);
        set
        {
            if (Property(propertyName) is not { } property) return;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(this, value is null || type.IsInstanceOfType(value) ? value
                : type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type));
        }
    }

    private PropertyInfo? Property(string propertyName) =>
        GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
}
