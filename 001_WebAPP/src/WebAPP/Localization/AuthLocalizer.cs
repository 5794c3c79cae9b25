/*
 * Empty abstract marker used only as the type argument of Localizer.Auth.
 */
namespace WebApp.Localization;

public abstract class AuthLocalizer
{
}
