/*
 * Shows a localized confirmation modal for an action on an item, and its int result tells accept
 * apart from cancel. Title and body text come from dialog resources. The resource key is picked
 * from the action Type, and for most components also from the component's grammatical gender. The
 * component's name and, except for the default header, update details taken from Item fill the
 * format arguments.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Functions;
using static WebApp.Support.Extensions.Extensions;

namespace WebApp.Shared.DialogTemplates
{
	public class ModalDialog<TItem> : HxDialogBase<int>
	{
		[Parameter, EditorRequired] public TItem Item { get; set; } = default!;
		[Parameter, EditorRequired] public ModalDialogType Type { get; set; }
		[Parameter, EditorRequired] public Component Component { get; set; }

		[Inject] private ILocalizer Loc { get; set; } = null!;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<HxModal>(0);
			builder.AddAttribute(1, "Title", Title());
			builder.AddAttribute(2, "BodyTemplate", (RenderFragment)(bodyBuilder =>
			{
				bodyBuilder.AddContent(3, Content());
			}));
			builder.AddAttribute(4, "FooterTemplate", (RenderFragment)(footerBuilder =>
			{
				footerBuilder.OpenComponent<HxButton>(5);
				footerBuilder.AddAttribute(6, "Text", (string)Loc.Dialog["ButtonCancel_Text"]);
				footerBuilder.AddAttribute(7, "Color", (ThemeColor?)ThemeColor.Secondary);
				// Cancel closes the dialog as cancelled, so the caller sees no accepted result.
				footerBuilder.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await base.HideAsCancelledAsync()));
				footerBuilder.CloseComponent();

				footerBuilder.OpenComponent<HxButton>(10);
				footerBuilder.AddAttribute(11, "Text", (string)Loc.Dialog["ButtonAccept_Text"]);
				footerBuilder.AddAttribute(12, "Color", (ThemeColor?)ThemeColor.Primary);
				// Accept closes with 0, the only value this dialog ever returns as accepted.
				footerBuilder.AddAttribute(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await base.HideAsync(0)));
				footerBuilder.CloseComponent();
			}));
			builder.AddComponentReferenceCapture(14, value => modal = (HxModal)value);
			builder.CloseComponent();
		}

		/// <summary>
		/// The key is picked by Type and by IsFeminine(Component). The lowercased component name is
		/// then passed in as the format argument.
		/// </summary>
		private string Title() => (string)Loc.Dialog[Extensions.Title(Type, IsFeminine(Component)), Name(Component, Loc, lower: true)];

		/// <summary>
		/// DefaultHeader uses a content key without gender and only the name as its argument. Every
		/// other component uses a gendered key and adds a second argument built from Item by
		/// GetUpdateInfo.
		/// </summary>
		private string Content() => Component == Component.DefaultHeader 
			? (string)Loc.Dialog[Extensions.Content(Type), NameToLower(Component, Loc)] 
			: (string)Loc.Dialog[Extensions.Content(Type, IsFeminine(Component)), NameToLower(Component, Loc), Functions.DatabaseModel.GetUpdateInfo(Item, Loc)];
	}
}
