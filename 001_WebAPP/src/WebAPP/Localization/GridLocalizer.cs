/*
 * Empty abstract marker used only as the type argument of Localizer.Grid.
 */
namespace WebApp.Localization;

public abstract class GridLocalizer
{
}
