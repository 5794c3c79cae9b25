/*
 * Serves as the shared base for Blazor components that work with a view type and a model type,
 * giving them injected services, the cascaded layout and authentication state, and common state
 * fields. A derived component calls Initialize with the user's role. Initialize builds
 * ComponentSettings from the component's own class name and DisplayMode, may set the layout's page
 * title, and sets up ListService with DataService for that component. ShowProgress and
 * HideProgress drive the shared layout's progress indicator, so both need Layout to be cascaded.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using WebApp.Localization.Di;
using WebApp.Services;
using WebApp.Services.Entities;
using WebApp.Services.Firebase;
using WebApp.Services.Notification;
using WebApp.Services.List;
using WebApp.Services.Zpl;
using WebApp.Services.Utility;
using WebApp.Services.Theme;
using WebApp.Support.Components.Settings;
using WebApp.Services.Price;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Services.Pdf;
using Microsoft.AspNetCore.Components.Authorization;
using WebApp.Shared.DialogTemplates;
using WebApp.Support.Storage;

namespace WebApp.Support.Components.Base;

public abstract class BaseComponent<TView, TModel> : ComponentBase
{
    [CascadingParameter]
    protected MainLayout Layout { get; set; }
    [CascadingParameter]
    protected Task<AuthenticationState> AuthenticationState { get; set; }
    [Inject]
    protected IDataService DataService { get; set; }
    [Inject]
    protected IListService ListService { get; set; }
    [Inject]
    protected IEntityService EntityService { get; set; }
    [Inject]
    protected IPriceService PriceService { get; set; }
    [Inject]
    protected IPdfService PdfService { get; set; }
    [Inject]
    protected ILocalizer Loc { get; set; }
    [Inject]
    protected INotificationService NotificationService { get; set; }
    [Inject]
    protected NavigationManager NavigationManager { get; set; }
    [Inject]
    protected ILocalStorage LocalStorage { get; set; }
    [Inject]
    protected IFirebaseService FirebaseService { get; set; }
    [Inject]
    protected IUtilityService UtilityService { get; set; }
    [Inject]
    protected IZplService ZplService { get; set; }
    [Inject]
    protected IThemeService ThemeService { get; set; }
    [Inject]
    protected ILogger<BaseComponent<TView, TModel>> Logger { get; set; }

    [Parameter]
    public ComponentDisplayMode DisplayMode { get; set; }

    /// <summary>
    /// GetType().Name is the runtime name of the derived class, so each subclass's name must
    /// convert to a Component value. The page title is set only in CreateOrUpdate mode or for
    /// SalesControl, and never for components that are tabs. Call this before reading Settings,
    /// since Settings stays null until then.
    /// </summary>
    protected void Initialize(UserRole userRole)
    {
        Settings = new ComponentSettings(GetType().Name.To<Component>(), DisplayMode, userRole);

        if (Settings.DisplayMode == ComponentDisplayMode.CreateOrUpdate || Settings.Component == Component.SalesControl)
        {
            if (!Settings.Component.IsATab())
            {
                Layout.PageTitle = Settings.Component.PageTitle(Loc);
            }
        }

        ListService.Setup(DataService, Settings.Component);
    }

    /// <summary>
    /// Sets the reason before raising the flag. HideProgress clears the flag and resets the reason
    /// to Unknown, so a later indicator never shows a stale reason.
    /// </summary>
    protected void ShowProgress(ProgressReason progressReason)
    {
        Layout.ProgressReason = progressReason;
        Layout.InProgress = true;
    }
    protected void HideProgress()
    {
        Layout.ProgressReason = ProgressReason.Unknown;
        Layout.InProgress = false;
    }

    protected bool ShouldCall { get; set; } = true;

    protected TView ViewItem;
    protected TModel ModelItem;
    /// <summary>
    /// Each dictionary holds a single id entry with its own value, so up to six forms on one
    /// component can get distinct ids.
    /// </summary>
    protected readonly Dictionary<string, object> EditFormAttributes = new() { { "id", "EnTEtermiKAdINdWInCE" } };
    protected readonly Dictionary<string, object> EditFormAttributes2 = new() { { "id", "YadykUHBvQiKZVxlEEVd" } };
    protected readonly Dictionary<string, object> EditFormAttributes3 = new() { { "id", "OHCLSRqQYZWtQUOQTCPP" } };
    protected readonly Dictionary<string, object> EditFormAttributes4 = new() { { "id", "iLTNsbYtqxBGPduotOfi" } };
    protected readonly Dictionary<string, object> EditFormAttributes5 = new() { { "id", "mDRPHjEhUUcWvozYdSKA" } };
    protected readonly Dictionary<string, object> EditFormAttributes6 = new() { { "id", "QfzjmWiUYswxnKZnJrrr" } };

    protected string ModalCss = string.Empty;
    protected ModalType ModalType;
    /// <summary>
    /// Starts as Unknown until a derived component picks a dialog type.
    /// </summary>
    protected GridDialogType GridDialogType = GridDialogType.Unknown;

    protected GridDialog<TView> GridDialog;
    protected PrintDialog PrintDialog;

    protected ComponentSettings Settings;
}
