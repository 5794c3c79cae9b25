/*
 * Four colors a canvas drawing can be styled with.
 */
namespace WebApp.Support.Enums;

#region CanvasStyle

/// <summary>
/// CanvasStyle.
/// </summary>
public enum CanvasStyle
{
    Black,
    DarkGray,
    White,
    TuftsBlue
}
#endregion
