/*
 * A Blazor component that shows the details of one ProcessOrder in one of two layouts, chosen once
 * at start-up from the sale concept of its first measure order. The measure layout puts a
 * SystemGenerator beside an accordion of note, specification and disaggregated data. The other
 * layout is an EditForm of read-only fields. For the measure layout only, the async initializer
 * loads the system models, converts them, and keeps the one whose id matches the first measure
 * order; the disaggregated section needs it. Both layouts end with a button that runs Process,
 * which calls NextProcess on the order list and logs each order's status before and after.
 */
using Data.Models;
using Data.Models.Base;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Models;
using WebApp.Shared.Measure;
using WebApp.Shared.Systems;
using WebApp.Support.Components.Base;
using WebApp.Support.DataService;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Responses;
using WebApp.Support.Systems;
using SystemType = WebApp.Support.Systems.SystemType;
using SystemModel = WebApp.Support.Systems.SystemModel;
using SystemComponent = WebApp.Support.Systems.SystemComponent;

namespace WebApp.Components.Order.Process.Tabs;

/// <summary>
/// The grid's data comes from DetailsDataProvider, which pages and sorts the in-memory
/// ProcessOrder.Orders rather than querying a service.
/// </summary>
public class ProcessOrdersDetails
	: GridComponent<IOrderModel, IOrderModel> {
	/// <summary>
	/// Read by every render method and by Process; most reads use null-conditional access, so a
	/// missing order or note shows as empty text.
	/// </summary>
	[Parameter] public ProcessOrder ProcessOrder { get; set; }

	/// <summary>
	/// Set through the reference capture in RenderSystemGenerator, so it stays null until the
	/// measure layout has rendered at least once.
	/// </summary>
	private SystemGenerator? _systemGenerator = null;

	/// <summary>
	/// Tri-state that picks the layout in BuildRenderTree. It is null when ProcessOrder or its
	/// Orders is null, and true only for New or Repair. It is false otherwise, including when there
	/// is no measure order, because a null result does not match the pattern.
	/// </summary>
	private bool? _isMeasure;

	/// <summary>
	/// Copies Bootstrap's disabled-button colours and opacity so that disabled textareas look like
	/// the disabled HxButton fields beside them; the 38px height lets the area grow to 134px.
	/// </summary>
	private const string TextAreaStyle =
		"height: 38px; max-height: 134px; color: var(--bs-btn-disabled-color); " +
		"background-color: var(--bs-btn-disabled-bg); border-color: var(--bs-btn-disabled-border-color); " +
		"opacity: 0.65";

	/// <summary>
	/// Runs before OnInitializedAsync, so _isMeasure is already decided when the async step checks
	/// it; ListService must be set up here before GetSystemModels is called.
	/// </summary>
	protected override void OnInitialized() {
		_isMeasure = ProcessOrder?.Orders is null
			? null
			: ProcessOrder?.FirstMeasureOrder()?.Concept.To<SaleConcept>() is SaleConcept.New or SaleConcept.Repair;

		ListService.Setup(DataService, Settings.Component);
	}

	private List<SystemModel>? _systemModels = null;
	private SystemModel? _systemModel = null;

	/// <summary>
	/// The base initializer runs first so that its setup is finished before any system models are
	/// loaded.
	/// </summary>
	protected override async Task OnInitializedAsync() {
		await base.OnInitializedAsync();

		// When the layout is not the measure one, no models are loaded and _systemModel stays
		// null.
		if (_isMeasure is not true) return;
		
		await ListService.GetSystemModels(true, false);
		// A two-stage projection: each raw model is first paired with its converted component
		// list, and the pair then becomes a SystemModel.
		_systemModels = ListService.SystemModels.Select(model => {
			return new {
				model,
				list = model
					.Components?.Select(component => {
						// Each missing component value is replaced by -1 before conversion; what
						// -1 becomes is up to the To… extension methods. A model with null
						// Components gets an empty list.
						var item = new SystemComponent {
							Type = (component.Type ?? -1).ToSystemComponentType(),
							Base = (component.Base ?? -1).ToSystemComponentBase(),
							Position = (component.Position ?? -1).ToSystemComponentPosition(),
							Percent = (component.Percent ?? -1).ToSystemComponentPositionPercent(),
						};
						
						return item;
					})
					.ToList() ?? new List<SystemComponent>()
			};
		
		}).Select(b => {
					// Missing type, subtype and remark fall back to Aluminium, E40 and Hall, and a
					// missing Uid becomes -1, so every loaded model yields a SystemModel.
					var systemModel = new SystemModel {
						Id = b.model.Id,
						Type = b.model.Type?.ToSystemType() ?? SystemType.Aluminium,
						SubType = b.model.Subtype?.ToSystemSubType() ?? SystemSubType.E40,
						Remark = b.model.Remark?.ToSystemRemark() ?? SystemRemark.Hall,
						Uid = b.model.Uid ?? -1,
						Components = b.list
					};
		
					return systemModel;

				})
			.ToList();
		
		// Falls back to null when no loaded model has the first measured order's SystemModelId, or
		// when that order is missing and the id compares as null.
		_systemModel = _systemModels.FirstOrDefault(i => i.Id == ProcessOrder?.FirstMeasureOrder()?.SystemModelId);
	}

	/// <summary>
	/// Wraps the synchronous ApplyTo in a completed task to fit the grid's async provider
	/// signature; null Orders gives an empty list, so the grid shows no rows.
	/// </summary>
	private async Task<GridDataProviderResult<IOrderModel>> DetailsDataProvider(
		GridDataProviderRequest<IOrderModel> request) => await Task.FromResult(request.ApplyTo(ProcessOrder?.Orders ?? new List<IOrderModel>()));

	private async Task Process() {
		await Task.Delay(1);

		// Writes to the console before and after NextProcess so the status change can be compared.
		Console.WriteLine($"Process: {this.ProcessOrder}");

		foreach (var o in this.ProcessOrder!.Orders!) {
			Console.WriteLine($"Order Id: {o.Id}");
			// Cut-to-size and measure orders report their own Status; any other order type logs
			// -1.
			var newStatus = o is OrderCutToSize cts ? cts.Status : o is OrderMeasure m ? m.Status : -1;
			Console.WriteLine($"New status: {newStatus}");
		}

		
		// NextProcess is called only when the list exists and holds at least one order.
		if (ProcessOrder?.Orders is not null) {
			if (ProcessOrder?.Orders.Count > 0) {
				ProcessOrder.Orders.NextProcess();
			}
		}
		
		// Same log as above, now showing the statuses after NextProcess.
		foreach (var o in this.ProcessOrder!.Orders!) {
			Console.WriteLine($"Order Id: {o.Id}");
			var newStatus = o is OrderCutToSize cts ? cts.Status : o is OrderMeasure m ? m.Status : -1;
			Console.WriteLine($"New status: {newStatus}");
		}
	}

	/// <summary>
	/// Each branch uses its own sequence numbers (0–3, 4–6, 7), so Blazor's diff can tell the
	/// layouts apart.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder) {
		if (_isMeasure is true) {
			builder.OpenComponent<HxListGroup>(0);
			builder.AddAttribute(1, "Horizontal", ListGroupHorizontal.XxlUp);
			builder.AddAttribute(2, "CssClass", "mt-3");
			builder.AddAttribute(3, "ChildContent", (RenderFragment)RenderMeasureContent);
			builder.CloseComponent();
		}
		else if (_isMeasure is false) {
			builder.OpenComponent<EditForm>(4);
			builder.AddAttribute(5, "Model", ProcessOrder);
			// The EditContext argument is ignored; the form body is always RenderOrderForm.
			builder.AddAttribute(6, "ChildContent", (RenderFragment<EditContext>)(_ => RenderOrderForm));
			builder.CloseComponent();
		}
		else {
			// Reached only when _isMeasure is null, that is, when there are no orders to show.
			builder.AddMarkupContent(7, "<h1>Error</h1>");
		}
	}

	/// <summary>
	/// Looks up localized form text by resource key through Loc.Form.
	/// </summary>
	private string Label(string key) => Loc.Form[key];

	/// <summary>
	/// Two half-width list-group items: the system generator on the left and the measure details on
	/// the right.
	/// </summary>
	private void RenderMeasureContent(RenderTreeBuilder builder) {
		builder.OpenComponent<HxListGroupItem>(0);
		builder.AddAttribute(1, "CssClass", "w-50 p-0");
		builder.AddAttribute(2, "ChildContent", (RenderFragment)RenderSystemGenerator);
		builder.CloseComponent();

		builder.OpenComponent<HxListGroupItem>(3);
		builder.AddAttribute(4, "CssClass", "w-50 p-1");
		builder.AddAttribute(5, "ChildContent", (RenderFragment)RenderMeasureDetails);
		builder.CloseComponent();
	}

	private void RenderSystemGenerator(RenderTreeBuilder builder) {
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "d-flex w-100 h-100");
		builder.OpenComponent<SystemGenerator>(2);
		// With no measure order or no model id, the generator receives 0. FinishedMeasure defaults
		// to false when ProcessOrder is null.
		builder.AddAttribute(3, "SystemModelId", ProcessOrder?.FirstMeasureOrder()?.SystemModelId ?? 0);
		builder.AddAttribute(4, "LabelSystemsMeasure", ProcessOrder?.OrderMeasures().ToList());
		builder.AddAttribute(5, "FinishedMeasure", ProcessOrder?.IsFinishedMeasure() ?? false);
		builder.AddAttribute(6, "InOrder", true);
		builder.AddComponentReferenceCapture(7, component => _systemGenerator = (SystemGenerator)component);
		builder.CloseComponent();
		builder.CloseElement();
	}

	/// <summary>
	/// The accordion fills the width, and the process button sits right-aligned below it.
	/// </summary>
	private void RenderMeasureDetails(RenderTreeBuilder builder) {
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "d-flex w-100");
		builder.OpenComponent<HxAccordion>(2);
		builder.AddAttribute(3, "CssClass", "w-100");
		builder.AddAttribute(4, "ChildContent", (RenderFragment)RenderAccordionItems);
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "d-flex justify-content-end mt-2 me-2 mb-3");
		RenderProcessButton(builder);
		builder.CloseElement();
	}

	private void RenderAccordionItems(RenderTreeBuilder builder) {
		RenderAccordionItem(builder, "Label_NoteData", RenderNoteData);
		RenderAccordionItem(builder, "Label_SpecificationsData", RenderSpecificationsData);
		RenderAccordionItem(builder, "Label_DisaggregatedData", RenderDisaggregatedData);
	}

	/// <summary>
	/// Wraps a localized header and a given body fragment in one accordion item;
	/// RenderAccordionItems calls it three times.
	/// </summary>
	private void RenderAccordionItem(RenderTreeBuilder builder, string headerKey, RenderFragment body) {
		builder.OpenComponent<HxAccordionItem>(0);
		builder.AddAttribute(1, "HeaderTemplate", (RenderFragment)(header => header.AddContent(0, Label(headerKey))));
		builder.AddAttribute(2, "BodyTemplate", body);
		builder.CloseComponent();
	}

	/// <summary>
	/// Four rows of read-only fields: note id and date; priority, priority date and process;
	/// customer and employee; then annotations in full width.
	/// </summary>
	private void RenderNoteData(RenderTreeBuilder builder) {
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "row mb-1");
		RenderButtonField(builder, "col-3", Label("Label_Note"), ProcessOrder?.Note?.Id.ToString());
		RenderButtonField(builder, "col-3", Label("Label_Date"), ProcessOrder.Selector(SelectorType.Date, Loc));
		builder.CloseElement();

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "row b-1");
		// The priority button's colour comes from LightToDanger, applied to whether the note
		// priority equals 1; a missing note compares as false.
		RenderButtonField(builder, "col-4", Label("Label_Priority"), ProcessOrder.Selector(SelectorType.Priority, Loc),
			(ProcessOrder?.Note?.Priority == 1).LightToDanger());
		RenderButtonField(builder, "col-4", Label("Label_PriorityDate"), ProcessOrder.Selector(SelectorType.PriorityDate, Loc));
		RenderButtonField(builder, "col-4", Label("Label_Process"), ProcessOrder.Selector(SelectorType.Process, Loc));
		builder.CloseElement();

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "row mb-1");
		RenderButtonField(builder, "col-6", Label("Label_Customer"), ProcessOrder.Selector(SelectorType.Customer, Loc));
		RenderButtonField(builder, "col-6", Label("Label_Employee"), ProcessOrder.Selector(SelectorType.Employee, Loc));
		builder.CloseElement();

		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "row");
		RenderButtonField(builder, "col-12", Label("Label_Annotations"), ProcessOrder.Selector(SelectorType.Annotations, Loc));
		builder.CloseElement();
	}

	/// <summary>
	/// Uses the string-keyed Selector overload. Only the frosted-glass field passes ListService as
	/// the third argument; the others pass null.
	/// </summary>
	private void RenderSpecificationsData(RenderTreeBuilder builder) {
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "row mb-1");
		RenderButtonField(builder, "col-4", Label("Label_Specs"), ProcessOrder.Selector("specs", Loc, null));
		RenderButtonField(builder, "col-6", Label("Label_Concept"), ProcessOrder.Selector("concept", Loc, null));
		RenderButtonField(builder, "col-2", Label("Label_Quantity"), ProcessOrder.Selector("quantity", Loc, null));
		builder.CloseElement();

		builder.OpenElement(2, "div");
		builder.AddAttribute(3, "class", "row mb-1");
		RenderButtonField(builder, "col-4", Label("Label_SeamedEdge"), ProcessOrder.Selector("seamed-edge", Loc, null));
		// Longer values such as frosted glass, design, drilling and perforation use disabled
		// textareas instead of buttons, so they can wrap.
		RenderTextField(builder, "col-4", Label("Label_FrostedGlass"), ProcessOrder.Selector("frosted-glass", Loc, ListService));
		RenderTextField(builder, "col-4", Label("Label_Design"), ProcessOrder.Selector("glass-design", Loc, null));
		builder.CloseElement();

		builder.OpenElement(4, "div");
		builder.AddAttribute(5, "class", "row");
		RenderTextField(builder, "col-4", Label("Label_Drilling"), ProcessOrder.Selector("drilling", Loc, null));
		RenderTextField(builder, "col-4", Label("Label_Perforation"), ProcessOrder.Selector("perforation", Loc, null));
		builder.CloseElement();
	}

	/// <summary>
	/// Renders nothing when no loaded system model matched, which leaves this accordion body empty.
	/// </summary>
	private void RenderDisaggregatedData(RenderTreeBuilder builder) {
		if (_systemModel is null) return;

		builder.OpenComponent<DisaggregatedMeasures>(0);
		builder.AddAttribute(1, "MeasureModel", ProcessOrder.ToMeasureModel());
		builder.AddAttribute(2, "SaleConcept", ProcessOrder.ToSaleConcept());
		builder.AddAttribute(3, "SystemModel", _systemModel);
		builder.CloseComponent();
	}

	/// <summary>
	/// A DataAnnotationsValidator checks ProcessOrder against its data annotations, even though
	/// every field below is a disabled display.
	/// </summary>
	private void RenderOrderForm(RenderTreeBuilder builder) {
		builder.OpenComponent<DataAnnotationsValidator>(0);
		builder.CloseComponent();

		builder.OpenElement(1, "div");
		builder.AddAttribute(2, "class", "row");
		RenderButtonField(builder, "col-2", Label("Label_Note"), ProcessOrder?.Note?.Id.ToString());
		RenderButtonField(builder, "col-2", Label("Label_Date"), ProcessOrder.Selector(SelectorType.Date, Loc));
		RenderButtonField(builder, "col-4", Label("Label_Customer"), ProcessOrder.Selector(SelectorType.Customer, Loc));
		RenderButtonField(builder, "col-4", Label("Label_Employee"), ProcessOrder.Selector(SelectorType.Employee, Loc));
		builder.CloseElement();

		builder.OpenElement(3, "div");
		builder.AddAttribute(4, "class", "row");
		RenderButtonField(builder, "col-2", Label("Label_Priority"), ProcessOrder.Selector(SelectorType.Priority, Loc),
			(ProcessOrder?.Note?.Priority == 1).LightToDanger());
		RenderButtonField(builder, "col-4", Label("Label_PriorityDate"), ProcessOrder.Selector(SelectorType.PriorityDate, Loc));
		RenderButtonField(builder, "col-2 gap-2", Label("Label_Process"), ProcessOrder.Selector(SelectorType.Process, Loc));
		RenderButtonField(builder, "col-4 gap-2", Label("Label_Annotations"), ProcessOrder.Selector(SelectorType.Annotations, Loc));
		builder.CloseElement();

		// An empty row that adds top margin between the fields and the button.
		builder.AddMarkupContent(5, "<div class=\"row mt-3\"></div>");

		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "row");
		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "d-flex justify-content-end mt-2 me-2 mb-3");
		RenderProcessButton(builder);
		builder.CloseElement();
		builder.CloseElement();
	}

	private void RenderProcessButton(RenderTreeBuilder builder) {
		builder.OpenComponent<HxButton>(0);
		builder.AddAttribute(1, "Icon", (IconBase)BootstrapIcon.ArrowRight);
		builder.AddAttribute(2, "Color", (ThemeColor?)ThemeColor.Primary);
		// Because the callback is created with this component as receiver, Blazor re-renders the
		// component after Process finishes, so the updated statuses are shown.
		builder.AddAttribute(3, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Process));
		builder.CloseComponent();
	}

	/// <summary>
	/// Shows a label over a disabled, left-aligned, full-width HxButton holding the value; the
	/// colour defaults to Light, and null text gives an empty button.
	/// </summary>
	private static void RenderButtonField(RenderTreeBuilder builder, string cssClass, string label, string? text,
		ThemeColor color = ThemeColor.Light) {
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", cssClass);
		builder.OpenElement(2, "h6");
		builder.AddAttribute(3, "class", "col-form-label");
		builder.AddContent(4, label);
		builder.CloseElement();
		builder.OpenComponent<HxButton>(5);
		builder.AddAttribute(6, "Text", text);
		builder.AddAttribute(7, "Color", (ThemeColor?)color);
		builder.AddAttribute(8, "CssClass", "w-100 text-start");
		builder.AddAttribute(9, "Enabled", (bool?)false);
		builder.CloseComponent();
		builder.CloseElement();
	}

	/// <summary>
	/// Shows a label over a disabled textarea styled by TextAreaStyle; the text is added as
	/// content, so null shows an empty box.
	/// </summary>
	private static void RenderTextField(RenderTreeBuilder builder, string cssClass, string label, string? text) {
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", cssClass);
		builder.OpenElement(2, "h6");
		builder.AddAttribute(3, "class", "col-form-label");
		builder.AddContent(4, label);
		builder.CloseElement();
		builder.OpenElement(5, "div");
		builder.AddAttribute(6, "class", "hx-form-group position-relative");
		builder.OpenElement(7, "textarea");
		builder.AddAttribute(8, "class", "form-control btn-light");
		builder.AddAttribute(9, "disabled", "disabled");
		builder.AddAttribute(10, "style", TextAreaStyle);
		builder.AddContent(11, text);
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}
}
