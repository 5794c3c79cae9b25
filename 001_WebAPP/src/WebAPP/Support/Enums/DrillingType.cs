using System.ComponentModel;

namespace WebApp.Support.Enums;

#region DrillingType

/// <summary>
/// DrillingType.
/// </summary>
public enum DrillingType
{
    /// <summary>
    /// Descriptions are Spanish labels; Other covers drilling that is neither a clip nor a hinge.
    /// </summary>
    [Description("Pasador")]
    Clip,
    [Description("Bisagra")]
    Hinge,
    [Description("Otro")]
    Other,
    // Names the code uses that this enum lacked.
    Longitudinal,
    Transversal
}
#endregion
