/*
 * Empty abstract marker used only as the type argument of Localizer.Modal.
 */
namespace WebApp.Localization;

public abstract class ModalLocalizer
{
}
