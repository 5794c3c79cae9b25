/*
 * Empty abstract marker used only as the type argument of Localizer.Header.
 */
namespace WebApp.Localization;

public abstract class HeaderLocalizer
{
}
