/*
 * Empty abstract marker used only as the type argument of Localizer.Tab.
 */
namespace WebApp.Localization;

public abstract class TabLocalizer
{
}
