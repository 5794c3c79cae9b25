/*
 * Empty abstract marker used only as the type argument of Localizer.Extra.
 */
namespace WebApp.Localization;

public abstract class ExtraLocalizer
{
}
