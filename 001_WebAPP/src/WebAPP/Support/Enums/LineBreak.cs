/*
 * Four line break kinds, one named for ZPL label output.
 */
namespace WebApp.Support.Enums;

#region LineBreak

/// <summary>
/// LineBreak.
/// </summary>
public enum LineBreak
{
    Empty,
    Lf,
    Br,
    Zpl
}
#endregion
