/*
 * Contract for showing a notification of a given type for a component, optionally localized.
 */
#nullable enable
using WebApp.Localization.Di;
using WebApp.Support.Enums;

namespace WebApp.Support.Notifications;

public interface INotification
{
    void Show(NotificationType notificationType, Component component, ILocalizer? localizer = null);
}
