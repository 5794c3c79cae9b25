using Data.Models;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Base;
using Extensions = WebApp.Support.Extensions.Extensions;

namespace WebApp.Components.Inventory;

public partial class MissingGlassFittings : GridComponent<MissingGlassFittingView, MissingGlassFitting>
{
}
