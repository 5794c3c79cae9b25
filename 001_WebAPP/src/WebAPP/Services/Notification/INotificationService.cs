using System.Collections.Concurrent;
using WebApp.Support;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Notification;

namespace WebApp.Services.Notification;

#region INotificationService

/// <summary>
/// INotificationService.
/// </summary>
public interface INotificationService : IDisposable
{
    #region Events

    /// <summary>
    /// NotificationChanged.
    /// </summary>
    event EventHandler NotificationChanged;
    /// <summary>
    /// NotificationTimerElapsed.
    /// </summary>
    event EventHandler NotificationTimerElapsed;

    #endregion

    #region Info

    /// <summary>
    /// HasNotifications.
    /// </summary>
    bool HasNotifications { get; }
    /// <summary>
    /// Notifications.
    /// </summary>
    IEnumerable<NotificationModel> Notifications { get; }
    #endregion

    #region Methods

    /// <summary>
    /// Show.
    /// </summary>
    void Show(NotificationMessage message, NotificationType type, object[] titleParameters = null, params object[] contentParameters);
    /// <summary>
    /// Clear.
    /// </summary>
    void Clear(NotificationModel notification);

    #endregion
}
#endregion
