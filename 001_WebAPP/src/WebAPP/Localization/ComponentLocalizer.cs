/*
 * Empty abstract marker used only as the type argument of Localizer.Component.
 */
namespace WebApp.Localization;

public abstract class ComponentLocalizer
{
}
