/*
 * Carries one notification's CSS class, icon, title and message. It is built only through Create
 * and flags itself as expired once five seconds have passed since construction.
 */
using Havit.Blazor.Components.Web.Bootstrap;

namespace WebApp.Support.Notification;

public class NotificationModel
{
    public string Css { get; }
    public BootstrapIcon Icon { get; }
    public string Title { get; }
    public string Message { get; }

    private DateTimeOffset TimeToDestroy { get; }
    
    /// <summary>
    /// Recomputed on every read, so it turns true without any timer.
    /// </summary>
    public bool Destroy => TimeToDestroy < DateTimeOffset.Now;

    private NotificationModel(string css, BootstrapIcon icon, string title, string message)
    {
        Css = css;
        Icon = icon;
        Title = title;
        Message = message;
        TimeToDestroy = DateTimeOffset.Now.AddSeconds(5);
    }

    public static NotificationModel Create(BootstrapIcon icon, string css, string title, string message)
    {
        return new NotificationModel(css, icon, title, message);
    }
}
