/*
 * Shows a modal that asks for one date and returns it as the dialog's DateTime result. The form
 * lives in the modal body while its submit button sits in the footer, and the two are tied by a
 * shared form id. Data-annotation validation must pass before the dialog closes. The entered date
 * is held in a per-instance model, so a later showing starts from the last value entered.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using WebApp.Localization.Di;
using WebApp.Resources.Localization;
using WebApp.Support.Extensions;
using WebApp.Support.Enums;
using static WebApp.Support.Extensions.Extensions;

namespace WebApp.Shared.DialogTemplates
{
	public class DateDialog : HxDialogBase<DateTime>
	{
		[Inject] private ILocalizer Loc { get; set; } = null!;

		/// <summary>
		/// This model is never reset, so the date chosen at the previous showing is kept.
		/// </summary>
		private ModelView _modelView = new();

		/// <summary>
		/// This id must equal the FormId of the footer submit button. That button renders outside
		/// the EditForm, so a mismatch would stop it from submitting the form.
		/// </summary>
		private readonly Dictionary<string, object?> _editFormAttributes = new()
		{
			{ "id", "EnTEtermiKAdINdWInCE" }
		};

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenComponent<HxModal>(0);
			builder.AddAttribute(1, "Title", (string)Loc.Dialog[Title(ModalDialogType.Date)]);
			builder.AddAttribute(2, "BodyTemplate", (RenderFragment)(bodyBuilder =>
			{
				bodyBuilder.OpenComponent<EditForm>(3);
				bodyBuilder.AddAttribute(4, "Model", _modelView);
				// OnValidSubmit runs only after the Required check passes. At that point DateTime
				// is non-null and the null-forgiving Value is safe to read.
				bodyBuilder.AddAttribute(5, "OnValidSubmit", EventCallback.Factory.Create<EditContext>(this, async () =>
				{
					await base.HideAsync(_modelView.DateTime!.Value);
				}));
				bodyBuilder.AddAttribute(6, "AdditionalAttributes", _editFormAttributes);
				bodyBuilder.AddAttribute(7, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
				{
					formBuilder.OpenComponent<DataAnnotationsValidator>(8);
					formBuilder.CloseComponent();

					formBuilder.OpenElement(10, "div");
					formBuilder.AddAttribute(11, "class", "row");

					formBuilder.OpenComponent<HxInputDate<DateTime?>>(12);
					formBuilder.AddAttribute(13, "Label", (string)Loc.Form["Label_Date"]);
					formBuilder.AddAttribute(14, "ShowCalendarButtons", (bool?)false);
					formBuilder.AddAttribute(15, "ShowPredefinedDates", (bool?)false);
					formBuilder.AddAttribute(16, "Enabled", (bool?)true);
					formBuilder.AddAttribute(17, "Value", _modelView.DateTime);
					// Writing through ValueChanged keeps the model in step with the picker.
					// ValueExpression lets the validator attach the Required message to this
					// field.
					formBuilder.AddAttribute(18, "ValueChanged", EventCallback.Factory.Create<DateTime?>(this, value => _modelView.DateTime = value));
					formBuilder.AddAttribute(19, "ValueExpression", (Expression<Func<DateTime?>>)(() => _modelView.DateTime));
					formBuilder.CloseComponent();

					formBuilder.CloseElement();
				}));
				bodyBuilder.CloseComponent();
			}));
			builder.AddAttribute(20, "FooterTemplate", (RenderFragment)(footerBuilder =>
			{
				footerBuilder.OpenComponent<HxSubmit>(21);
				footerBuilder.AddAttribute(22, "Text", (string)Loc.Dialog["ButtonAccept_Text"]);
				footerBuilder.AddAttribute(23, "Color", (ThemeColor?)ThemeColor.Primary);
				footerBuilder.AddAttribute(24, "FormId", "EnTEtermiKAdINdWInCE");
				footerBuilder.CloseComponent();
			}));
			// The captured modal is stored in the inherited field that the dialog base uses to
			// show and hide it.
			builder.AddComponentReferenceCapture(25, value => modal = (HxModal)value);
			builder.CloseComponent();
		}

		internal class ModelView
		{
			/// <summary>
			/// Required is kept on a nullable DateTime so that an empty picker fails validation
			/// instead of defaulting to DateTime.MinValue.
			/// </summary>
			[Required(ErrorMessageResourceType = typeof(SharedLocalizer), ErrorMessageResourceName = "Validation_Required")]
			public DateTime? DateTime { get; set; }
		}
	}
}
