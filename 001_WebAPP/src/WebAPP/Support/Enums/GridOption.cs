/*
 * Actions a grid row offers, plus an Unknown member.
 */
namespace WebApp.Support.Enums;

#region GridOption

/// <summary>
/// GridOption.
/// </summary>
public enum GridOption
{
    Clone,
    Delete,
    Print,
    Restore,
    Update,
    Unknown,
    SavePrice
}
#endregion
