/*
 * Empty abstract marker used only as the type argument of Localizer.Enum.
 */
namespace WebApp.Localization;

public abstract class EnumLocalizer
{
}
