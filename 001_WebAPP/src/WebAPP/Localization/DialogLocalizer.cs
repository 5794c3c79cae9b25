/*
 * Empty abstract marker used only as the type argument of Localizer.Dialog.
 */
namespace WebApp.Localization;

public abstract class DialogLocalizer
{
}
