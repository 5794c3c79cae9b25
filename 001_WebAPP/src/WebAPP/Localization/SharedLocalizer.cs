/*
 * Empty abstract marker used only as the type argument of Localizer.Shared.
 */
namespace WebApp.Localization;

public abstract class SharedLocalizer
{
}
