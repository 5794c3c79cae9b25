/*
 * Declares a grid component over GlassFittingPrice items whose render tree is empty, so it shows
 * nothing itself. All its behavior comes from GridComponent.
 */
using Data.Helpers;
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Shared.Controls.Common.Toaster;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Authentication;
using WebApp.Support.Components.Base;
using WebApp.Support.Components.DataProviders;
using WebApp.Support.Enums;
using WebApp.Support.Models;

namespace WebApp.Components.Price;

public class Discount : GridComponent<GlassFittingPrice, GlassFittingPrice>
{
    /// <summary>
    /// Adds no frames at all, so this component renders no header, grid or dialog.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
    }

    public Discount() : base()
    {

    }
}
