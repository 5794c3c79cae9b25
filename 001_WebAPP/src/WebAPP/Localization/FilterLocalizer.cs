/*
 * Empty abstract marker used only as the type argument of Localizer.Filter.
 */
namespace WebApp.Localization;

public abstract class FilterLocalizer
{
}
