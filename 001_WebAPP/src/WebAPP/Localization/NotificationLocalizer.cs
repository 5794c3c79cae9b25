/*
 * Empty abstract marker used only as the type argument of Localizer.Notification.
 */
namespace WebApp.Localization;

public abstract class NotificationLocalizer
{
}
