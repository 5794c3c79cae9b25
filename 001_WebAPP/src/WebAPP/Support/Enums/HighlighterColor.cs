/*
 * A base entry, six colors, then a light variant of each color.
 */
namespace WebApp.Support.Enums;

#region HighlighterColor

/// <summary>
/// HighlighterColor.
/// </summary>
public enum HighlighterColor
{
    Base, Blue, Green, Orange, Purple, Red, Yellow, LightBlue, LightGreen, LightOrange, LightPurple, LightRed, LightYellow
}
#endregion
