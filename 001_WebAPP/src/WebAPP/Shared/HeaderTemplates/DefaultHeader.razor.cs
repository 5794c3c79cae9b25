/*
 * Renders a page header with a sidebar toggle, the page title, a sign-out button and a settings
 * gear that opens a modal. On init it loads the supported cultures, the current culture, the
 * branch-office database, the process order, the highlighter color and the theme. It also points
 * the data service at the selected database. The modal's selects write into private fields only,
 * and SaveSettings runs when the modal closes. SaveSettings compares those fields with stored
 * values, writes what changed, and reloads the page when the database, language or highlighter
 * color changed. Sign-out asks for confirmation through a GridDialog, clears the branch's token
 * and forces a fresh load of the sign-in page.
 */
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using System.Globalization;
using System.Linq.Expressions;
using System.Security.Claims;
using WebApp.Shared.Controls;
using WebApp.Shared.DialogTemplates;
using WebApp.Support;
using WebApp.Support.Components.Base;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Shared.HeaderTemplates
{
    /// <summary>
    /// The tree is built by hand in C#, so sequence numbers are hand-picked. Within one builder
    /// they must stay constant and increase for Blazor's diffing to match nodes between renders.
    /// </summary>
    public class DefaultHeader : BaseComponent<int, int>
    {
        private readonly List<CultureInfo> _supportedCultures = new();
        /// <summary>
        /// Its initial value is passed as the second argument to LocalStorage.Get during init.
        /// </summary>
        private int _processOrder = ProcessOrder.NotApplicable.ToInt();
        private int _highlighterColor = HighlighterColor.LightRed.ToInt();
        /// <summary>
        /// Set by the reference capture in BuildRenderTree, so it is null until the first render.
        /// The gear and accept lambdas only run after that.
        /// </summary>
        private HxModal _modalSettings;
        /// <summary>
        /// Int form of BranchOffice, because the database select binds to int keys. SaveSettings
        /// compares it against the stored "tenant_id".
        /// </summary>
        private int _databaseId;
        /// <summary>
        /// Compared with CultureInfo.CurrentCulture in SaveSettings, not with storage, so only
        /// picking a different culture counts as a change.
        /// </summary>
        private CultureInfo _culture;
        private ColorMode _theme;
        [Parameter] public string PageTitle { get; set; } = string.Empty;

        protected override async Task OnInitializedAsync()
        {
            foreach (var culture in Constants.SupportedCultures)
            {
                // Each entry becomes a CultureInfo instance that feeds the language select.
                _supportedCultures.Add(new(culture));
            }
            _culture = CultureInfo.CurrentCulture;
            // The branch office is turned into an int for the select, then back into BranchOffice
            // and its database for DataService.
            _databaseId = UtilityService.GetBranchOffice(true).ToInt();
            DataService.SetDatabase(_databaseId.To<BranchOffice>().ToDatabase());
            _processOrder = LocalStorage.Get("process", _processOrder);
            _highlighterColor = LocalStorage.Get("highlighter_color", _highlighterColor);
            _theme = ThemeService.CurrentTheme();
            // Applies the stored or current theme as soon as the header initializes.
            await ThemeService.ApplyTheme(_theme);
        }

        private async Task SignOut()
        {
            // Set before ShowAsync so the dialog, whose Type attribute reads this property,
            // renders as a sign-out prompt. It is reset to Unknown afterwards whether or not the
            // user confirmed.
            GridDialogType = GridDialogType.SignOut;
            var dialog = await GridDialog.ShowAsync();
            if (dialog.Successful)
            {
                // The token key is per branch office; for example, a branch whose int value is 3
                // gives "jwt_3". Only that branch's entry is emptied.
                string key = $"jwt_{UtilityService.GetBranchOffice(true).ToInt()}";
                LocalStorage.Set<string>(key, string.Empty);
                // forceLoad true makes the browser reload the app, so in-memory authentication
                // state is rebuilt. replace true swaps the history entry so Back does not return
                // to the signed-in page.
                NavigationManager.NavigateTo(NavigationPath.AuthSignIn.ToUrl(), true, true);
            }
            GridDialogType = GridDialogType.Unknown;
        }

        /// <summary>
        /// Wired to the modal's OnClosed, so it runs on every close, including after the accept
        /// button hides the modal.
        /// </summary>
        private async Task SaveSettings()
        {
            bool reload = false;
            // A database change needs a reload so the app starts again against the new tenant.
            if (_databaseId != LocalStorage.Get("tenant_id", _databaseId))
            {
                LocalStorage.Set("tenant_id", _databaseId);
                reload = true;
            }
            if (!_culture.Equals(CultureInfo.CurrentCulture))
            {
                // Stored by culture name, for example "en-US"; the reload below applies it.
                LocalStorage.Set("language", _culture.Name);
                reload = true;
            }
            // A theme change is applied in place through ThemeService, with no reload and no write
            // here.
            if (_theme != LocalStorage.Get("theme", _theme))
            {
                await ThemeService.ApplyTheme(_theme);
            }
            // The process order is stored without forcing a reload.
            if (_processOrder != LocalStorage.Get("process", _processOrder))
            {
                LocalStorage.Set("process", _processOrder);
            }
            if (_highlighterColor != LocalStorage.Get("highlighter_color", _highlighterColor))
            {
                LocalStorage.Set("highlighter_color", _highlighterColor);
                reload = true;
            }
            if (reload)
            {
                // forceLoad true reloads the current URI fully, so changed culture, tenant or
                // highlighter settings take effect from startup.
                NavigationManager.NavigateTo(NavigationManager.Uri, true);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "d-flex justify-content-end py-4 px-2 px-md-5 mx-0 mx-md-2 gap-2");
            builder.OpenComponent<AuthorizeView>(2);
            // The session buttons and title render only for authenticated users. The gear button
            // after it renders for everyone.
            builder.AddAttribute(3, "Authorized", (RenderFragment<AuthenticationState>)(context => sessionBuilder => BuildSessionButtons(sessionBuilder, context)));
            builder.CloseComponent();
            builder.OpenComponent<HxButton>(27);
            builder.AddAttribute(28, "Icon", (IconBase)BootstrapIcon.Gear);
            builder.AddAttribute(29, "Tooltip", (string)Loc.Header["ButtonSettings_Tooltip"]);
            // Reads _modalSettings at click time, when the capture at sequence 105 has already set
            // it.
            builder.AddAttribute(30, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _modalSettings.ShowAsync()));
            builder.CloseComponent();
            builder.CloseElement();

            builder.OpenComponent<HxModal>(32);
            builder.AddAttribute(33, "Title", (string)Loc.Modal["Settings_Title"]);
            builder.AddAttribute(34, "ShowCloseButton", (bool?)false);
            // Any close of the modal persists the settings through SaveSettings.
            builder.AddAttribute(35, "OnClosed", EventCallback.Factory.Create(this, SaveSettings));
            builder.AddAttribute(36, "BodyTemplate", (RenderFragment)BuildSettingsBody);
            // Body and footer are separate RenderFragments with their own builders, so their
            // sequence numbers form separate series.
            builder.AddAttribute(100, "FooterTemplate", (RenderFragment)BuildSettingsFooter);
            builder.AddComponentReferenceCapture(105, value => _modalSettings = (HxModal)value);
            builder.CloseComponent();

            // The dialog stays in the tree so SignOut can call ShowAsync on the captured
            // GridDialog reference.
            builder.OpenComponent<GridDialog<int>>(107);
            builder.AddAttribute(108, "Item", ModelItem);
            builder.AddAttribute(109, "Type", GridDialogType);
            builder.AddAttribute(110, "Settings", Settings);
            builder.AddComponentReferenceCapture(111, value => GridDialog = (GridDialog<int>)value);
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders two sign-out buttons that Bootstrap classes switch by width. An icon-only button
        /// shows below md, and a button with the user's display text shows from md up.
        /// </summary>
        private void BuildSessionButtons(RenderTreeBuilder builder, AuthenticationState context)
        {
            builder.OpenComponent<HxButton>(4);
            builder.AddAttribute(5, "Icon", (IconBase)BootstrapIcon.Justify);
            builder.AddAttribute(6, "Tooltip", (string)Loc.Header["ButtonMenu_Tooltip"]);
            // Layout is used to open the sidebar; its code is not shown here.
            builder.AddAttribute(7, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Layout.OpenSidebar()));
            builder.CloseComponent();
            builder.OpenElement(9, "h3");
            builder.AddAttribute(10, "class", "text-primary my-auto me-auto text-truncate");
            builder.AddContent(11, PageTitle);
            builder.CloseElement();
            builder.OpenElement(13, "div");
            builder.AddAttribute(14, "class", "d-block d-md-none");
            builder.OpenComponent<HxButton>(15);
            builder.AddAttribute(16, "Icon", (IconBase)BootstrapIcon.PersonCircle);
            builder.AddAttribute(17, "Tooltip", (string)Loc.Header["ButtonSession_Tooltip"]);
            builder.AddAttribute(18, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SignOut));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "d-none d-md-block");
            builder.OpenComponent<HxButton>(22);
            builder.AddAttribute(23, "Text", context.User.DisplayInfo(Loc));
            builder.AddAttribute(24, "Tooltip", (string)Loc.Header["ButtonSession_Tooltip"]);
            builder.AddAttribute(25, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SignOut));
            builder.CloseComponent();
            builder.CloseElement();
        }

        private void BuildSettingsBody(RenderTreeBuilder builder)
        {
            builder.OpenComponent<AuthorizeView>(37);
            builder.AddAttribute(38, "Authorized", (RenderFragment<AuthenticationState>)(context => databaseBuilder =>
            {
                // The database select appears only when the identity name equals "administrator"
                // exactly; the comparison is ordinal and case-sensitive.
                if (context.User.Identity?.Name == "administrator")
                {
                    databaseBuilder.OpenElement(39, "div");
                    databaseBuilder.AddAttribute(40, "class", "row mb-3");
                    databaseBuilder.OpenComponent<HxSelect<int, KeyValuePair<int, string>>>(41);
                    databaseBuilder.AddAttribute(42, "Label", (string)Loc.Form["Label_Database"]);
                    databaseBuilder.AddAttribute(43, "Data", Loc.ToCollection<BranchOffice>());
                    databaseBuilder.AddAttribute(44, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
                    databaseBuilder.AddAttribute(45, "ValueSelector", (Func<KeyValuePair<int, string>, int>)(i => i.Key));
                    databaseBuilder.AddAttribute(46, "Nullable", (bool?)false);
                    databaseBuilder.AddAttribute(47, "AutoSort", false);
                    databaseBuilder.AddAttribute(48, "Value", _databaseId);
                    // Only updates the field; nothing is stored until the modal closes and
                    // SaveSettings runs.
                    databaseBuilder.AddAttribute(49, "ValueChanged", EventCallback.Factory.Create<int>(this, value => _databaseId = value));
                    databaseBuilder.AddAttribute(50, "ValueExpression", (Expression<Func<int>>)(() => _databaseId));
                    databaseBuilder.CloseComponent();
                    databaseBuilder.CloseElement();
                }
            }));
            builder.CloseComponent();
            builder.OpenElement(52, "div");
            builder.AddAttribute(53, "class", "row mb-3");
            builder.OpenElement(54, "div");
            builder.AddAttribute(55, "class", "col-12 col-sm-6 mb-3 mb-sm-0");
            builder.OpenComponent<HxSelect<CultureInfo, CultureInfo>>(56);
            builder.AddAttribute(57, "Label", (string)Loc.Form["Label_Language"]);
            builder.AddAttribute(58, "Data", (IEnumerable<CultureInfo>)_supportedCultures);
            // Each culture is labelled through the localizer rather than its native display name.
            builder.AddAttribute(59, "TextSelector", (Func<CultureInfo, string>)(i => i.GetName(Loc)));
            builder.AddAttribute(60, "ValueSelector", (Func<CultureInfo, CultureInfo>)(i => i));
            builder.AddAttribute(61, "Nullable", (bool?)false);
            builder.AddAttribute(62, "AutoSort", false);
            builder.AddAttribute(63, "Value", _culture);
            builder.AddAttribute(64, "ValueChanged", EventCallback.Factory.Create<CultureInfo>(this, value => _culture = value));
            builder.AddAttribute(65, "ValueExpression", (Expression<Func<CultureInfo>>)(() => _culture));
            builder.CloseComponent();
            builder.CloseElement();
            builder.OpenElement(67, "div");
            builder.AddAttribute(68, "class", "col-12 col-sm-6");
            builder.OpenComponent<HxSelect<ColorMode, ColorMode>>(69);
            builder.AddAttribute(70, "Label", (string)Loc.Form["Label_Theme"]);
            builder.AddAttribute(71, "Data", UtilityService.GetThemes());
            builder.AddAttribute(72, "TextSelector", (Func<ColorMode, string>)(i => i.ToString(Loc, true)));
            builder.AddAttribute(73, "ValueSelector", (Func<ColorMode, ColorMode>)(i => i));
            builder.AddAttribute(74, "Nullable", (bool?)false);
            builder.AddAttribute(75, "AutoSort", false);
            builder.AddAttribute(76, "Value", _theme);
            builder.AddAttribute(77, "ValueChanged", EventCallback.Factory.Create<ColorMode>(this, value => _theme = value));
            builder.AddAttribute(78, "ValueExpression", (Expression<Func<ColorMode>>)(() => _theme));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseElement();
            builder.OpenComponent<AuthorizeView>(80);
            builder.AddAttribute(81, "Authorized", (RenderFragment<AuthenticationState>)(context => processBuilder => BuildProcessSettings(processBuilder, context)));
            builder.CloseComponent();
        }

        /// <summary>
        /// Gated on the role claim, not the user name. With no role claim the value is null, the
        /// comparison fails and nothing renders.
        /// </summary>
        private void BuildProcessSettings(RenderTreeBuilder builder, AuthenticationState context)
        {
            var role = context.User.FindFirst(ClaimTypes.Role)?.Value.To<UserRole>();
            if (role == UserRole.Administration)
            {
                builder.OpenComponent<HorizontalDivider>(82);
                builder.CloseComponent();
                builder.OpenElement(84, "div");
                builder.AddAttribute(85, "class", "row");
                builder.OpenComponent<HxSelect<int, KeyValuePair<int, string>>>(86);
                builder.AddAttribute(87, "Label", (string)Loc.Form["Label_ProcessDevice"]);
                builder.AddAttribute(88, "Nullable", (bool?)false);
                builder.AddAttribute(89, "AutoSort", false);
                builder.AddAttribute(90, "Data", Loc.ToCollection<ProcessOrder>());
                builder.AddAttribute(91, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
                builder.AddAttribute(92, "ValueSelector", (Func<KeyValuePair<int, string>, int>)(i => i.Key));
                builder.AddAttribute(93, "Value", _processOrder);
                builder.AddAttribute(94, "ValueChanged", EventCallback.Factory.Create<int>(this, value => _processOrder = value));
                builder.AddAttribute(95, "ValueExpression", (Expression<Func<int>>)(() => _processOrder));
                builder.CloseComponent();
                builder.OpenElement(97, "p");
                builder.AddAttribute(98, "class", "mt-2 text-muted");
                // Wraps the localized Operation role name in bold quotes, for example
                // "<b>'operation'</b>" if that is the localized text. It is inserted as the format
                // argument of the info message.
                string operationRole = $"<b>'{UserRole.Operation.ToString(Loc, true).ToLowerInvariant()}'</b>";
                // The cast to MarkupString renders the <b> tags as HTML instead of escaping them.
                builder.AddContent(99, (MarkupString)Loc.Form["Info_ProcessDevice", operationRole].Value);
                builder.CloseElement();
                builder.CloseElement();
            }
        }

        private void BuildSettingsFooter(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxButton>(101);
            // Takes the button's look from the shared Submit entry in Constants.ButtonSettingsMap.
            builder.AddAttribute(102, "Settings", Constants.ButtonSettingsMap[ButtonType.Submit]);
            builder.AddAttribute(103, "Text", (string)Loc.Shared["ButtonAccept_Text"]);
            // Only hides the modal; saving happens through OnClosed, which calls SaveSettings.
            builder.AddAttribute(104, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => _modalSettings.HideAsync()));
            builder.CloseComponent();
        }
    }
}
