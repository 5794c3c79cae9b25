/*
 * Free or Ceiling; Ceiling's label reads "Cancel", not its member name.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region MeasureType

/// <summary>
/// MeasureType.
/// </summary>
public enum MeasureType
{
    [Description("Libre")]
    Free,
    [Description("Cancel")]
    Ceiling
}
#endregion
