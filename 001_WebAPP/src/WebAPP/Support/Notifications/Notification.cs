/*
 * Shows a toast notification whose title and content come from the notification localizer, chosen
 * by notification type and component. Show first looks up the text, then overrides it for
 * delivered notes, and finally sends it to the error, success or warning toast based on the type.
 */
using Blazored.Toast.Configuration;
using Blazored.Toast.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Support.Notifications;

public class Notification : INotification
{
    private readonly IToastService _toastService;
    private readonly ILocalizer _localizer;

    public Notification(IToastService toastService, ILocalizer localizer)
    {
        _toastService = toastService;
        _localizer = localizer;
    }

    /// <summary>
    /// Wraps the content string in a RenderFragment that writes it as one text node at sequence 0,
    /// so the toast service renders it as component content.
    /// </summary>
    private static RenderFragment AddContent(string title, string content)
    {
        // Respect compiler warning CS8974
        // https://learn.microsoft.com/en-us/dotnet/csharp/misc/cs8974
        Action<RenderTreeBuilder> action = (builder) => builder.AddContent(0, content);

        return new RenderFragment(action);
    }

    /// <summary>
    /// Requires a component. The optional localizer only supplies the fitting name in the Measure
    /// branch, while every key is looked up through the injected localizer.
    /// </summary>
    public void Show(NotificationType notificationType, Component component, ILocalizer? localizer = null)
    {
        var title = string.Empty;
        var content = string.Empty;

        // For Measure with a localizer passed, the add-success-note keys are used whatever the
        // notification type, formatted with the GlassFittings name.
        if (component == Component.Measure && localizer != null)
        {
            title = _localizer.Notification["AddSuccessNote_Title", Component.GlassFittings.Name(localizer)];
            content = _localizer.Notification["AddSuccessNote_Content", Component.GlassFittings.Name(localizer)];
        }
        else
        {
            // The keys depend on the type and the component's grammatical gender, and the content
            // is formatted with the component's lower-cased name.
            title = _localizer.Notification[notificationType.Title(component.IsFeminine())];
            content = _localizer.Notification[notificationType.Content(component.IsFeminine()), component.NameToLower(_localizer)];
        }

        // Runs after the lookup above, so these fixed strings replace any localized text for this
        // type.
        if (notificationType == NotificationType.NotaEntregada)
        {
            title = "Exito";
            content = "Nota entregada";
        }

        switch (notificationType)
        {
            case NotificationType.AddError:
            case NotificationType.DeleteError:
            case NotificationType.GetError:
            case NotificationType.SaleError:
            case NotificationType.SignInErrorUsername:
            case NotificationType.SignInErrorPassword:
            case NotificationType.UpdateError:
            case NotificationType.UnknownError:
                _toastService.ShowError(AddContent(title, content));
                break;

            case NotificationType.AddNoteSuccess:
            case NotificationType.AddSuccess:
            case NotificationType.DatabaseChangedSuccess:
            case NotificationType.DeleteSuccess:
            case NotificationType.RestoreSuccess:
            case NotificationType.SaleSuccess:
            case NotificationType.SignInSuccess:
            case NotificationType.UpdateSuccess:
            case NotificationType.NotaEntregada:
                _toastService.ShowSuccess(AddContent(title, content));
                break;

            case NotificationType.PrintWarning:
            case NotificationType.NothingToPrintWarning:
            case NotificationType.UpdateWarning:
                _toastService.ShowWarning(AddContent(title, content));
                break;

            // Any type without a case here throws, so each new NotificationType member needs a
            // case in one of the groups above.
            default:
                throw new ArgumentOutOfRangeException(nameof(notificationType), notificationType, null);
        }
    }
}
