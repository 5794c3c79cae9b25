/*
 * Empty abstract marker used only as the type argument of Localizer.Form.
 */
namespace WebApp.Localization;

public abstract class FormLocalizer
{
}
