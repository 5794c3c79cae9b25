/*
 * Extends the generic grid component with UserView rows and User records, adding two fixed HTML
 * attribute sets for the user form's username and password inputs.
 */
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Data.Models;
using WebApp.Support.Components.Base;
using Data.Views;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using Microsoft.AspNetCore.Components.Forms;

namespace WebApp.Components.Directory;
public partial class Users : GridComponent<UserView, User>
{
    /// <summary>
    /// "autocomplete" set to "off" asks the browser not to suggest previously entered values.
    /// </summary>
    private readonly Dictionary<string, object> _inputUsernameAttributes = new()
    {
        { "autocomplete", "off" }
    };
    /// <summary>
    /// "new-password" marks a field that sets a new password, so browsers should not fill in a
    /// saved one.
    /// </summary>
    private readonly Dictionary<string, object> _inputPasswordAttributes = new() 
    {
        { "autocomplete", "new-password" }
    };
}
