/*
 * Holds the shared state, injected services and cascaded layout and authentication values that the
 * grid and dialog components build on, with TItem as the type of the record being shown or edited.
 * Initialize reads Component, so a derived component must set Component before calling it.
 * Initialize then sets the page title where allowed and creates Settings from the component kind,
 * the sales-control flag and the user role.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.Extensions.Logging;
using WebApp.Shared.DialogTemplates;
using WebApp.Support.Extensions;

namespace WebApp.Support.Components.Base;

/// <summary>
/// Base class for components. Cascading parameters and dependency injection
/// parameters are declared here, so these services can be used in derived classes.
/// </summary>
/// <typeparam name="TItem">Any kind of class declared with the specific needed properties.</typeparam>
public abstract class BaseComponent<TItem> : ComponentBase
{
    /// <summary>
    /// Identifies which screen this is; Initialize switches on it and passes it to
    /// ComponentSettings, and derived renders pass it on to child templates.
    /// </summary>
    protected Enums.Component Component;
    protected TItem Item;
    protected Enums.ModalType ModalType;
    protected ModalDialog<TItem> ModalDialog;
    protected DateDialog DateDialog;
    protected Settings.ComponentSettings Settings;   
    protected bool InProgress;
    #region Cascading Parameters

    [CascadingParameter] protected MainLayout Layout { get; set; }
    [CascadingParameter] protected Task<AuthenticationState> AuthenticationState { get; set; }

    #endregion
    [Parameter] public bool IsSalesControl { get; set; }
    #region Inject Dependency

    [Inject] protected Services.IDataService DataService { get; set; }
    [Inject] protected Services.List.IListService ListService { get; set; }
    [Inject] protected Services.Pdf.IPdfService PdfService { get; set; }
    [Inject] protected Localization.Di.ILocalizer Loc { get; set; }
    [Inject] protected Support.Configuration.IConfig Config { get; set; }
    [Inject] protected Support.Notifications.INotification Notification { get; set; }
    [Inject] protected NavigationManager NavigationManager { get; set; }
    [Inject] protected Support.Storage.ILocalStorage LocalStorage { get; set; }
    [Inject] protected Services.Firebase.IFirebaseService FirebaseService { get; set; }
    [Inject] protected ILogger<BaseComponent<TItem>> Logger { get; set; }

    #endregion

    /// <summary>
    /// Leaves the page title alone for sales controls and for the listed kinds; every other kind
    /// writes its localized title to Layout. For example, IncomeStatementDetails keeps the current
    /// title, while IncomeStatementAmounts sets its own. Settings is rebuilt on every call
    /// whichever branch runs, and Layout must be cascaded whenever the default branch runs.
    /// </summary>
    protected void Initialize(Enums.UserRole userRole = Enums.UserRole.Unknown)
    {
        if (!IsSalesControl)
        {
            switch (Component)
            {
                case Enums.Component.GlassFittingBrands:
                case Enums.Component.PayrollDetails:
                case Enums.Component.PayrollPeriods:
                case Enums.Component.Systems:
                case Enums.Component.GlassFittingOrdersAll:
                case Enums.Component.GlassFittingOrdersDetails:
                case Enums.Component.ProcessOrdersDetails:
                case Enums.Component.CutToSize:
                case Enums.Component.IncomeStatementDetails:
                    break;

                default:
                    Layout.PageTitle = Component.PageTitle(Loc);

                    break;
            }
        }

        Settings = new Settings.ComponentSettings(Component, IsSalesControl, userRole);
    }

    /// <summary>
    /// Each dictionary supplies only an id attribute for an edit form, so up to six forms can carry
    /// distinct ids.
    /// </summary>
    protected readonly Dictionary<string, object> EditFormAttributes = new() { { "id", "EnTEtermiKAdINdWInCE" } };
    protected readonly Dictionary<string, object> EditFormAttributes2 = new() { { "id", "YadykUHBvQiKZVxlEEVd" } };
    protected readonly Dictionary<string, object> EditFormAttributes3 = new() { { "id", "OHCLSRqQYZWtQUOQTCPP" } };
    protected readonly Dictionary<string, object> EditFormAttributes4 = new() { { "id", "iLTNsbYtqxBGPduotOfi" } };
    protected readonly Dictionary<string, object> EditFormAttributes5 = new() { { "id", "mDRPHjEhUUcWvozYdSKA" } };
    protected readonly Dictionary<string, object> EditFormAttributes6 = new() { { "id", "QfzjmWiUYswxnKZnJrrr" } };
    protected string ModalCss = string.Empty;
    protected Enums.ModalDialogType ModalDialogType = Enums.ModalDialogType.Unknown;
    /// <summary>
    /// Starts true and is passed to the grid header's ShouldCall parameter.
    /// </summary>
    protected bool ShouldCall = true;
}
