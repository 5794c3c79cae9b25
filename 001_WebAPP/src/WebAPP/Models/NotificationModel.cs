/*
 * Holds a ready-to-show notification whose Destroy flag turns true five seconds after it is
 * created, so callers can check it to drop expired entries.
 */
using Havit.Blazor.Components.Web.Bootstrap;

namespace WebApp.Models
{
    public class NotificationModel
    {
        public string Css { get; }
        public BootstrapIcon Icon { get; }
        public string Title { get; }
        public string Message { get; }

        private DateTimeOffset TimeToDestroy { get; }
        public bool Destroy => TimeToDestroy < DateTimeOffset.Now;

        private NotificationModel(string css, BootstrapIcon icon, string title, string message)
        {
            Css = css;
            Icon = icon;
            Title = title;
            Message = message;
            // The deadline is fixed here once, but Destroy reads the clock each time; created at
            // 10:00:00, it reports expired from just after 10:00:05.
            TimeToDestroy = DateTimeOffset.Now.AddSeconds(5);
        }

        /// <summary>
        /// The arguments come in a different order from the private constructor (icon before css)
        /// and are reordered here.
        /// </summary>
        public static NotificationModel Create(BootstrapIcon icon, string css, string title, string message) => new(css, icon, title, message);
    }
}
