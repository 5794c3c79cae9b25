/*
 * Empty abstract marker used only as the type argument of Localizer.Sidebar.
 */
namespace WebApp.Localization;

public abstract class SidebarLocalizer
{
}
