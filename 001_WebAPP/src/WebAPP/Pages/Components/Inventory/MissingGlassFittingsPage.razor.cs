/*
 * Serves the missing glass fittings route to the Administration, Sales, Accounting and Warehouse
 * roles. It renders the MissingGlassFittings component inside the body of a Bootstrap card and
 * takes no parameters or state of its own.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Inventory;

namespace WebApp.Pages.Components.Inventory;

[Authorize(Roles = "Administration, Sales, Accounting, Warehouse")]
[Route("/inventory/missing-glass-fittings")]
public class MissingGlassFittingsPage : ComponentBase
{
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<HxCard>(0);
		builder.AddAttribute(1, "BodyTemplate", (RenderFragment)(bodyBuilder =>
		{
			bodyBuilder.OpenComponent<MissingGlassFittings>(2);
			bodyBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}
}
