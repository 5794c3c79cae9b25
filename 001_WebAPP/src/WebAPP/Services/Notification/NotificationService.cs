/*
 * Keeps a thread-shared, in-memory list of notifications, each built from a localized title and
 * content chosen by message and type, and raises NotificationChanged when the list changes. A
 * one-second repeating timer purges entries flagged Destroy, then raises NotificationTimerElapsed.
 * Show and Clear change the list under a lock and then purge; the purge raises the change event
 * itself if it removed anything, so each call raises it only once. Dispose detaches and stops the
 * timer.
 */
using System.Timers;
using Timer = System.Timers.Timer;
using WebApp.Support.Notification;
using WebApp.Support.Enums;
using Havit.Blazor.Components.Web.Bootstrap;
using System.Collections.Generic;
using System.Linq;
using System;
using WebApp.Support.Extensions;
using WebApp.Localization.Di;

namespace WebApp.Services.Notification;

public class NotificationService : INotificationService, IDisposable
{
    public event EventHandler NotificationChanged;

    public event EventHandler NotificationTimerElapsed;

    /// <summary>
    /// Reads the count without the lock and without purging, so flagged entries still count until
    /// the next purge.
    /// </summary>
    public bool HasNotifications => _notifications.Count > 0;

    public IEnumerable<NotificationModel> Notifications
    {
        get
        {
            // Purges first so the returned copy leaves out entries already flagged; returning a
            // copy lets callers enumerate while other threads change the list.
            ClearNotifications();

            lock (_lock)
            {
                return _notifications.ToList();
            }
        }
    }

    private readonly List<NotificationModel> _notifications = new();

    private readonly object _lock = new();

    private readonly System.Timers.Timer _timer = new();

    private readonly ILocalizer _localizer;

    public NotificationService(ILocalizer localizer)
    {
        _localizer = localizer;

        _timer.Interval = 1000;
        _timer.AutoReset = true;

        _timer.Elapsed += TimerElapsed;
        _timer.Start();
    }

    private bool ClearNotifications()
    {
        List<NotificationModel> target;

        lock (_lock)
        {
            target = _notifications.Where(i => i.Destroy).ToList();

            target.ForEach(i => _notifications.Remove(i));
        }

        // The event is raised after the lock is released, so handlers do not run while holding it.
        if (target.Count <= 0)
        {
            return false;
        }

        NotificationChanged?.Invoke(this, EventArgs.Empty);

        return true;
    }

    private void TimerElapsed(object sender, ElapsedEventArgs e)
    {
        ClearNotifications();

        NotificationTimerElapsed?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Any other type throws here, before Show adds anything.
    /// </summary>
    private BootstrapIcon Icon(NotificationType type) =>
        type switch
        {
            NotificationType.Danger => BootstrapIcon.XCircleFill,
            NotificationType.Success => BootstrapIcon.CheckCircleFill,
            NotificationType.Warning => BootstrapIcon.ExclamationCircleFill,
            _ => throw new ArgumentOutOfRangeException(nameof(type), type, null)
        };

    public void Show(NotificationMessage message, NotificationType type,
        object[] titleParameters = null,
        params object[] contentParameters)
    {
        // Resource keys join the message name, Title- or Content-, and the type name; null
        // parameter arrays become empty arrays.
        var model = NotificationModel.Create(
            Icon(type), $"text-bg-{type.GetName(false, true)}",
            _localizer.Notification[$"{message.GetName()}Title-{type.GetName()}", titleParameters ?? Array.Empty<object>()],
            _localizer.Notification[$"{message.GetName()}Content-{type.GetName()}", contentParameters ?? Array.Empty<object>()]
       );

        lock (_lock)
        {
            _notifications.Add(model);
        }

        if (!ClearNotifications())
        {
            NotificationChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Clear(NotificationModel notification)
    {
        lock (_lock)
        {
            // A notification not in the list returns without raising any event.
            if (!_notifications.Contains(notification))
            {
                return;
            }

            _notifications.Remove(notification);
        }

        if (!ClearNotifications())
        {
            NotificationChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public void Dispose()
    {
        _timer.Elapsed -= TimerElapsed;
        _timer.Stop();
    }
}
