/*
 * Empty abstract marker used only as the type argument of Localizer.System.
 */
namespace WebApp.Localization;

public abstract class SystemLocalizer
{
}
