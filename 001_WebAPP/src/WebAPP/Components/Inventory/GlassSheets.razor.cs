using Data.Models;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using System.Linq.Expressions;
using WebApp.Support.Components.Base;

namespace WebApp.Components.Inventory;

public partial class GlassSheets : GridComponent<GlassSheetView, GlassSheet>
{
}
