using System.ComponentModel;

namespace WebApp.Support.Enums;

#region PriorityType

/// <summary>
/// Contains a list of the different priority types.
/// </summary>
public enum PriorityType
{
    /// <summary>
    /// Spanish labels; Normal is zero, so it is the default priority.
    /// </summary>
    [Description("Normal")]
    Normal,
    [Description("Alta")]
    High
}
#endregion
