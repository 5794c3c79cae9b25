namespace WebApp.Support.Enums;

/// <summary>
/// Display text of an enum member.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class StringValueAttribute(string value) : Attribute
{
    public string Value { get; } = value;
}

/// <summary>
/// Status text of an enum member.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ValueAttribute(string value) : Attribute
{
    public string Value { get; } = value;
}
