/*
 * Renders the system drawing and the disaggregated measures for one measure order, and prepares
 * their data when the pager moves. OnPagerChangedAsync takes the order at _measureOrderIndex and
 * finds its system model in ListService. It converts that model into the shared _wrapper and then
 * opens _modalSystemGenerator. SystemGeneratorContent reads the same _wrapper when it renders, and
 * renders nothing while SystemModel is null.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;
using WebApp.Models;
using WebApp.Localization.Di;
using WebApp.Support.Components.Base;
using Havit.Blazor.Components.Web.Bootstrap;
using Data.Support.Systems;
using Havit.Blazor.Components.Web;
using Data.Support.Enums;
using System.Collections.Generic;
using File = Data.Models.File;
using System.Linq;
using Data.Models;
using WebApp.Support.Extensions;
using System;
using Data.Models.Base;
using SystemC = Data.Support.Systems.SystemModelC;
using WebApp.Support.Enums;
using ObjectsComparer;

namespace WebApp.Components.Sales.Control.Tabs;

public partial class SaleNote : GridComponent<IOrderModel, IOrderModel>
{
    	private List<IOrderModel> _data = new List<IOrderModel>();
	/// <summary>
	/// Holds the state that OnPagerChangedAsync fills and SystemGeneratorContent reads; the
	/// instance itself never changes, only its properties do.
	/// </summary>
	private readonly SystemModelWrapper _wrapper = new SystemModelWrapper();


	public List<Employee> _employeeList = new List<Employee>();

	/// <summary>
	/// Builds the modal content by hand with a RenderTreeBuilder; the sequence numbers 0 to 12 are
	/// fixed literals so Blazor's diffing can match frames between renders.
	/// </summary>
	private void SystemGeneratorContent(RenderTreeBuilder builder)
	{
		// Neither child component can be drawn without a system model, so the fragment stays
		// empty.
		if (_wrapper.SystemModel is null)
			return;

		builder.OpenComponent<WebApp.Shared.Systems.SystemGenerator>(0);
		builder.AddAttribute(1, "SystemModel", _wrapper.SystemModel);
		builder.AddAttribute(2, "LabelSystemsMeasure", _wrapper.LabelSystemsMeasure);
		builder.AddAttribute(3, "ShowGuide", false);
		builder.AddAttribute(4, "FinishedMeasure", _wrapper.FinishedMeasure);
		// The drawn image comes back as a byte array through OnSystemModelImageChanged.
		builder.AddAttribute(5, "SystemModelImage", EventCallback.Factory.Create<byte[]>(this, OnSystemModelImageChanged));
		builder.AddAttribute(6, "BlackAndWhite", _isZpl);
		builder.CloseComponent();

		builder.OpenComponent<WebApp.Shared.Measure.DisaggregatedMeasures>(7);
		builder.AddAttribute(8, "MeasureModel", _wrapper.MeasureModel);
		// Falls back to SaleConcept.None when no measure order is set.
		builder.AddAttribute(9, "SaleConcept", _wrapper.MeasureModel?.Concept.To<SaleConcept>() ?? SaleConcept.None);
		builder.AddAttribute(10, "SystemModel", _wrapper.SystemModel);
		builder.AddAttribute(11, "IsSalesControl", false);
		builder.AddAttribute(12, "IsChecked", true);
		builder.CloseComponent();
	}

    	private async Task OnPagerChangedAsync()
	{
		if (_measureOrders is null)
			return;

		// Relies on _measureOrderIndex being a valid position in _measureOrders.
		var measureOrder = _measureOrders[_measureOrderIndex];

		var systemModel = ListService.SystemModels?.FirstOrDefault(i => i.Id == measureOrder.SystemModelId);

		// Throws when no loaded system model matches the order's SystemModelId, or when the list
		// is null, instead of skipping the order.
		if (systemModel is null)
			throw new InvalidOperationException();

		// Missing numeric fields become -1 before conversion, so each To… extension receives -1
		// for an unset value instead of null.
		var components = systemModel.Components?.Select(j => new SystemComponentC
		{
			Type = (j.Type ?? -1).ToSystemComponentType(),
			Base = (j.Base ?? -1).ToSystemComponentBase(),
			Position = (j.Position ?? -1).ToSystemComponentPosition(),
			Percent = (j.Percent ?? -1).ToSystemComponentPositionPercent(),
		}).ToList();


		_wrapper.MeasureModel = measureOrder;

		_wrapper.SystemModel = new SystemC
		{
			Id = systemModel.Id,
			Type = (systemModel.Type ?? -1).ToSystemType(),
			SubType = (systemModel.Subtype ?? -1).ToSystemSubType(),
			Remark = (systemModel.Remark ?? -1).ToSystemRemark(),
			Uid = systemModel.Uid ?? -1,
			Components = components,
		};

		// Keys 0 to 7 give each dimension a fixed slot: fixed, door, overall and extra sizes, with
		// width before height in each pair.
		_wrapper.LabelSystemsMeasure = new List<KeyValuePair<int, float?>>
		{
			new (0, _wrapper.MeasureModel.FixedWidth),
			new (1, _wrapper.MeasureModel.FixedHeight),
			new (2, _wrapper.MeasureModel.DoorWidth),
			new (3, _wrapper.MeasureModel.DoorHeight),
			new (4, _wrapper.MeasureModel.Width),
			new (5, _wrapper.MeasureModel.Height),
			new (6, _wrapper.MeasureModel.ExtraWidth),
			new (7, _wrapper.MeasureModel.ExtraHeight),
		};

		// Only the finished and gap concepts set FinishedMeasure; any other Concept value throws,
		// and the modal is not shown.
		if (_wrapper.MeasureModel.Concept == SaleConcept.FinishedMeasure.ToInt())
			_wrapper.FinishedMeasure = true;
		else if (_wrapper.MeasureModel.Concept == SaleConcept.GapMeasure.ToInt())
			_wrapper.FinishedMeasure = false;
		else
			throw new InvalidOperationException();

		// The modal is opened last, so it renders with the wrapper already filled.
		await _modalSystemGenerator.ShowAsync();
	}
}
