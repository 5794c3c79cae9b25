/*
 * Shows the notification service's current notifications as a stack of Bootstrap toasts in the
 * bottom-right corner. It re-renders whenever the service raises its change or timer-elapsed
 * event. Both handlers are attached in OnInitialized and removed in Dispose. Each toast's close
 * button passes its own notification to the service's Clear.
 */
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Services.Notification;
using WebApp.Support.Notification;

namespace WebApp.Shared.Notifications;

public class Notification : ComponentBase, IDisposable
{
    [Inject]
    public INotificationService NotificationService { get; set; } = null!;

    protected override void OnInitialized()
    {
        NotificationService.NotificationChanged += NotificationChanged;
        NotificationService.NotificationTimerElapsed += NotificationChanged;
    }

    private void ClearNotification(NotificationModel notification) => NotificationService.Clear(notification);

    /// <summary>
    /// The events can fire outside the renderer's synchronization context, for example from a
    /// timer, so StateHasChanged is marshalled through InvokeAsync. The returned task is discarded
    /// so the handler stays synchronous.
    /// </summary>
    private void NotificationChanged(object? sender, EventArgs e) => _ = InvokeAsync(StateHasChanged);

    /// <summary>
    /// If the service lives longer than this component, a handler left attached would keep the
    /// disposed component reachable and keep calling StateHasChanged on it.
    /// </summary>
    public void Dispose()
    {
        NotificationService.NotificationChanged -= NotificationChanged;
        NotificationService.NotificationTimerElapsed -= NotificationChanged;
    }

    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        // With no notifications, nothing is rendered at all, not even the empty toast container.
        if (NotificationService.HasNotifications)
        {
            __builder.OpenElement(0, "div");
            __builder.OpenElement(1, "div");
            __builder.AddAttribute(2, "class", "toast-container position-fixed bottom-0 end-0 p-3");

            foreach (NotificationModel notification in NotificationService.Notifications)
            {
                __builder.OpenElement(3, "div");
                __builder.AddAttribute(4, "class", "toast fade show " + notification.Css);
                __builder.AddAttribute(5, "role", "alert");
                __builder.AddAttribute(6, "aria-live", "assertive");
                __builder.AddAttribute(7, "aria-atomic", "true");
                __builder.OpenElement(8, "div");
                __builder.AddAttribute(9, "class", "toast-body");
                __builder.OpenElement(10, "div");
                __builder.AddAttribute(11, "class", "d-flex justify-content-between gap-2 mb-2");
                __builder.OpenElement(12, "div");
                __builder.AddAttribute(13, "class", "d-flex gap-2");
                __builder.OpenComponent<HxIcon>(14);
                __builder.AddAttribute(15, "Icon", (IconBase)notification.Icon);
                __builder.CloseComponent();

                __builder.AddMarkupContent(16, "\n                                ");

                __builder.OpenElement(17, "strong");
                __builder.AddAttribute(18, "class", "me-auto");
                __builder.AddContent(19, notification.Title);
                __builder.CloseElement();

                __builder.CloseElement();

                __builder.AddMarkupContent(20, "\n                            ");

                __builder.OpenElement(21, "button");
                __builder.AddAttribute(22, "type", "button");
                __builder.AddAttribute(23, "class", "btn-close btn-close-white");
                __builder.AddAttribute(24, "aria-label", "Close");
                // Each foreach iteration gets a fresh notification variable, so every close button
                // clears its own toast. The click on an EventCallback bound to this component also
                // triggers a re-render.
                __builder.AddAttribute(25, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ClearNotification(notification)));
                __builder.CloseElement();
                __builder.CloseElement();

                __builder.AddMarkupContent(26, "\n                        ");
                // Casting to MarkupString inserts Message as raw HTML rather than encoded text, so
                // tags in the message render as markup.
                __builder.AddContent(27, (MarkupString)notification.Message);

                __builder.CloseElement();
                __builder.CloseElement();
            }

            __builder.CloseElement();

            __builder.CloseElement();
        }
    }
}
