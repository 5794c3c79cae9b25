/*
 * Branch offices with Spanish display names and explicit values.
 */
using System.ComponentModel;

namespace WebApp.Support.Enums;

#region BranchOffice

/// <summary>
/// BranchOffice.
/// </summary>
public enum BranchOffice
{
    [Description("Aguascalientes")]
    Aguascalientes = 0,
    /// <summary>
    /// Chihuahua is 4 though it is listed second; Durango through Torreón take 1 to 3.
    /// </summary>
    [Description("Chihuahua")]
    Chihuahua = 4,
    [Description("Durango")]
    Durango = 1,
    [Description("Mazatlán")]
    Mazatlan = 2,
    [Description("Torreón")]
    Torreon = 3,
    [Description("Cancún")]
    Cancun = 5
}
#endregion
