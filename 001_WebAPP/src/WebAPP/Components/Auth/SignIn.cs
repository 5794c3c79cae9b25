/*
 * Renders the sign-in page: a card holding a username and password form plus a branch-office
 * picker, beside a picture panel. On start it reads the stored tenant id, falling back to the
 * utility service's branch office, and points the data service at that branch's database. A user
 * who already has a known role is sent on at once. A valid submit posts the credentials. On
 * success it stores the returned bearer token under a per-tenant key and reloads the app at the
 * redirect target. The shared ShouldCall flag disables the button and shows its spinner while a
 * post is running.
 */
using Data.Models;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using WebApp.Resources.Localization;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Auth;

/// <summary>
/// A component for signing in to the application.<br/>
/// Base: <see cref="BaseComponent{TModel, TKey}"/>
/// </summary>
public class SignIn : BaseComponent<User, User>
{
    #region Parameters

    /// <summary>
    /// The URL to redirect to after signing in.
    /// </summary>
    [Parameter]
    public string? Redirect { get; set; }

    #endregion

    #region Properties

    /// <summary>
    /// Holds the values bound two-way to the username and password inputs, and is the model the
    /// EditForm validates.
    /// </summary>
    private AuthModel _authModel = new();
    /// <summary>
    /// Selected branch office as an int; it doubles as the tenant id kept in local storage and
    /// picks the data service's database.
    /// </summary>
    private int _databaseId;

    #endregion

    #region Component Methods

    /// <summary>
    /// Builds the sign-in layout.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "id", "sign-in");
        builder.AddAttribute(2, "class", "container row rounded-3 mt-5 mx-auto p-0");
        builder.OpenComponent<HxCard>(3);
        builder.AddAttribute(4, "CssClass", "mx-0 rounded-0 rounded-start col-12 col-md-4");
        builder.AddAttribute(5, "BodyCssClass", "d-flex flex-column");
        builder.AddAttribute(6, "BodyTemplate", (RenderFragment)BuildCardBody);
        builder.CloseComponent();
        builder.AddMarkupContent(7, "<div class=\"col-12 col-md-8 p-0 rounded-end picture\"></div>");
        builder.CloseElement();
    }

    /// <summary>
    /// On Initialized method event callback.
    /// </summary>
    protected override void OnInitialized()
    {
        // OnInitialized runs before OnInitializedAsync, so the database is chosen before anything
        // else in this component uses the data service.
        _databaseId = LocalStorage.Get("tenant_id", UtilityService
            .GetBranchOffice()
            .ToInt());
        DataService.SetDatabase(_databaseId.To<BranchOffice>().ToDatabase());
    }

    /// <summary>
    /// On Initialized Async method event callback.
    /// </summary>
    /// <returns></returns>
    protected override async Task OnInitializedAsync()
    {
        var role = (await AuthenticationState).User.GetRole();
        // A known role means the user is already signed in, so the form is skipped and Initialize
        // is never called.
        if (role is not UserRole.Unknown)
        {
            NavigationManager.NavigateTo(Redirect ?? NavigationPath.Root.ToUrl());
            return;
        }

        Initialize(role);
    }

    #endregion

    #region Render Methods

    private void BuildCardBody(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "d-flex flex-column gap-4");
        builder.AddMarkupContent(2, "<img class=\"mx-auto\" src=\"img/logo.png\" style=\"width: 12rem;\" alt=\"logo\">");
        builder.OpenComponent<EditForm>(3);
        builder.AddAttribute(4, "Model", _authModel);
        builder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, Auth));
        builder.AddAttribute(6, "AdditionalAttributes", EditFormAttributes);
        // The EditContext argument is ignored; the fields bind straight to _authModel.
        builder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(_ => BuildFormFields));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "d-flex align-items-end h-100 mt-5 pb-3 m-md-0");
        builder.OpenComponent<HxSubmit>(10);
        builder.AddAttribute(11, "Text", (string)Loc.Auth["ButtonSignIn_Text"]);
        builder.AddAttribute(12, "Color", (ThemeColor?)ThemeColor.Primary);
        builder.AddAttribute(13, "Size", (ButtonSize?)ButtonSize.Large);
        // The button sits outside the EditForm, so it submits only the form whose id matches this
        // value.
        builder.AddAttribute(14, "FormId", "EnTEtermiKAdINdWInCE");
        builder.AddAttribute(15, "CssClass", "w-100");
        // Both values follow ShouldCall: while Auth runs, the button is disabled and shows a
        // spinner.
        builder.AddAttribute(16, "Spinner", (bool?)!ShouldCall);
        builder.AddAttribute(17, "Enabled", (bool?)ShouldCall);
        builder.CloseComponent();
        builder.CloseElement();
    }

    private void BuildFormFields(RenderTreeBuilder builder)
    {
        builder.OpenComponent<DataAnnotationsValidator>(0);
        builder.CloseComponent();

        builder.OpenElement(1, "div");
        builder.AddAttribute(2, "class", "row");
        builder.OpenComponent<HxInputText>(3);
        builder.AddAttribute(4, "Label", (string)Loc.Form["Label_Username"]);
        builder.AddAttribute(5, "Type", InputType.Text);
        builder.AddAttribute(6, "Value", _authModel.Username);
        builder.AddAttribute(7, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _authModel.Username = value));
        builder.AddAttribute(8, "ValueExpression", (Expression<Func<string?>>)(() => _authModel.Username));
        builder.AddAttribute(9, "InputGroupStartTemplate", InputGroupIcon(BootstrapIcon.PersonCircle));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "row");
        builder.OpenComponent<HxInputText>(12);
        builder.AddAttribute(13, "Label", (string)Loc.Form["Label_Password"]);
        builder.AddAttribute(14, "Type", InputType.Password);
        builder.AddAttribute(15, "Value", _authModel.Password);
        builder.AddAttribute(16, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _authModel.Password = value));
        builder.AddAttribute(17, "ValueExpression", (Expression<Func<string?>>)(() => _authModel.Password));
        builder.AddAttribute(18, "InputGroupStartTemplate", InputGroupIcon(BootstrapIcon.KeyFill));
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(19, "div");
        builder.AddAttribute(20, "class", "row");
        // The list items are key/value pairs from the localizer: the key is stored in _databaseId
        // and the value is shown as text. Nullable false leaves out an empty choice, and AutoSort
        // false keeps the collection's order.
        builder.OpenComponent<HxSelect<int, KeyValuePair<int, string>>>(21);
        builder.AddAttribute(22, "Label", (string)Loc.Form["Label_BranchOfficeSIgnIn"]);
        builder.AddAttribute(23, "Data", Loc.ToCollection<BranchOffice>());
        builder.AddAttribute(24, "Value", _databaseId);
        builder.AddAttribute(25, "ValueExpression", (Expression<Func<int>>)(() => _databaseId));
        // Picking a branch goes through ChangeDatabase rather than a plain assignment, so local
        // storage and the data service switch along with the selection.
        builder.AddAttribute(26, "ValueChanged", EventCallback.Factory.Create<int>(this, ChangeDatabase));
        builder.AddAttribute(27, "TextSelector", (Func<KeyValuePair<int, string>, string>)(i => i.Value));
        builder.AddAttribute(28, "ValueSelector", (Func<KeyValuePair<int, string>, int>)(i => i.Key));
        builder.AddAttribute(29, "Nullable", (bool?)false);
        builder.AddAttribute(30, "AutoSort", false);
        builder.CloseComponent();
        builder.CloseElement();
    }

    /// <summary>
    /// Builds a disabled, link-coloured button that only shows the icon at the start of an input
    /// group; it is static because it uses nothing but its argument.
    /// </summary>
    private static RenderFragment InputGroupIcon(IconBase icon) => builder =>
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "input-group-text");
        builder.OpenComponent<HxButton>(2);
        builder.AddAttribute(3, "Icon", icon);
        builder.AddAttribute(4, "Color", (ThemeColor?)ThemeColor.Link);
        builder.AddAttribute(5, "Enabled", (bool?)false);
        builder.CloseComponent();
        builder.CloseElement();
    };

    #endregion

    #region Other Methods

    private void ChangeDatabase(int value)
    {
        _databaseId = value;
        // If the stored tenant id already equals the new value, storage and the database are left
        // unchanged.
        if (LocalStorage.Get("tenant_id", _databaseId) == _databaseId) return;
        LocalStorage.Set("tenant_id", _databaseId);
        DataService.SetDatabase(_databaseId.To<BranchOffice>().ToDatabase());
    }

    private async Task Auth()
    {
        // Turning ShouldCall off first disables the submit button, so a second click cannot start
        // another post while this one waits.
        ShouldCall = false;
        var result = await DataService.Post<SignInResult, User>(new User
        {
            Username = _authModel.Username,
            Password = _authModel.Password,
            ConfirmPassword = _authModel.Password,
            Role = "null"
        });
        // A null result or any nonzero code skips the token step; the form stays and the button is
        // enabled again below.
        if (result?.Code == 0)
        {
            // The token key carries the tenant id, so with tenant 2 the key is "jwt_2", and each
            // branch office keeps its own token.
            var key = $"jwt_{LocalStorage.Get("tenant_id", UtilityService.GetBranchOffice().ToInt())}";
            LocalStorage.Set(key, result?.Bearer ?? string.Empty);
            await Task.Delay(2000);
            // forceLoad reloads the app so it starts again with the stored token, and replace
            // swaps out the sign-in entry in the browser history.
            NavigationManager.NavigateTo(Redirect ?? NavigationPath.Root.ToUrl(), true, true);
        }

        ShouldCall = true;
    }

    #endregion

    #region Models

    /// <summary>
    /// The DataAnnotationsValidator in the form checks these Required rules, so Auth only runs when
    /// both fields have a value; messages come from the shared localizer.
    /// </summary>
    internal class AuthModel
    {
        [Required(ErrorMessageResourceType = typeof(SharedLocalizer), ErrorMessageResourceName = "Validation_Required")]
        public string? Username { get; set; }
        [Required(ErrorMessageResourceType = typeof(SharedLocalizer), ErrorMessageResourceName = "Validation_Required")]
        public string? Password { get; set; }
    }

    #endregion
}
