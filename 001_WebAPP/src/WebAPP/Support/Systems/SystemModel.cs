namespace WebApp.Support.Systems;

/// <summary>
/// Represents an aluminium system with a unique ID/UID, type, subtype, remark, and components.
/// </summary>
public class SystemModel
{
    /// <summary>
    /// System ID.
    /// </summary>
    public int Id { get; init; }

    /// <summary>
    /// System type.
    /// </summary>
    public SystemType Type { get; init; }

    /// <summary>
    /// System subtype.
    /// </summary>
    public SystemSubType SubType { get; init; }

    /// <summary>
    /// System remark.
    /// </summary>
    public SystemRemark Remark { get; init; }

    /// <summary>
    /// System UID.
    /// </summary>
    public int Uid { get; init; }

    /// <summary>
    /// System components.
    /// </summary>
    public List<SystemComponent> Components { get; init; }
}
