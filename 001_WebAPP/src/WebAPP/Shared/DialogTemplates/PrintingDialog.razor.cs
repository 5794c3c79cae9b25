/*
 * Shows a modal with only a title and a growing spinner, titled by the printing dialog text and
 * the component's page title. It has no buttons, so the caller must close it through HideAsync.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Functions;
using static WebApp.Support.Extensions.Extensions;
using WebApp.Localization.Di;

namespace WebApp.Shared.DialogTemplates
{
	public class PrintingDialog : ComponentBase
	{
		[Parameter, EditorRequired] public Component Component { get; set; }
		[Inject] private ILocalizer Loc { get; set; } = null!;
		/// <summary>
		/// This field is set by the reference capture during rendering. ShowAsync and HideAsync can
		/// therefore only be used after the first render.
		/// </summary>
		private HxModal _modal = null!;

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<HxModal>(0);
			builder.AddAttribute(1, "Title", (string)Loc.Dialog[Title(ModalDialogType.Printing), Component.PageTitle(Loc)]);
			builder.AddAttribute(2, "BodyTemplate", (RenderFragment)(bodyBuilder =>
			{
				bodyBuilder.OpenElement(3, "div");
				bodyBuilder.AddAttribute(4, "style", "display: inline-block; margin-right: 0.5rem;");
				bodyBuilder.OpenComponent<HxSpinner>(5);
				bodyBuilder.AddAttribute(6, "Type", SpinnerType.Grow);
				bodyBuilder.AddAttribute(7, "Color", ThemeColor.Primary);
				bodyBuilder.CloseComponent();
				bodyBuilder.CloseElement();
			}));
			builder.AddComponentReferenceCapture(8, value => _modal = (HxModal)value);
			builder.CloseComponent();
		}

		public async Task ShowAsync() => await _modal.ShowAsync();
		public async Task HideAsync() => await _modal.HideAsync();
	}
}
