/*
 * Renders the order-entry tabs of the sales control and switches to the right tab when an existing
 * order is edited. The three cut-to-size render methods build the same CutToSize component and
 * differ only in the sale concept they pass and their sequence numbers. Each binds
 * ViewItem.CutToSizeOrders both ways, so the list edited in the child is written back into
 * ViewItem. OnOrderEdit picks the tab from the order's runtime type. For a measure order it first
 * sets OrderMeasure and SystemModel, which RenderMeasure then passes to the Measure tab.
 */
using BlazorDownloadFile;
using Blazored.FluentValidation;
using Data;
using Data.Models;
using Data.Models.Base;
using Data.Support.Systems;
using FluentValidation;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Sales.Control.Tabs;
using WebApp.Shared.DialogTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Sales.Control;

public partial class SalesControl : TabComponent<Note, Note>
{
    private void RenderTemplateNotTemperedCutToSize(RenderTreeBuilder builder)
    {
        // Without a ViewItem there is no list to bind, so nothing is rendered.
        if (ViewItem != null)
        {
            // Sequence numbers are fixed constants, and each render method uses its own range, so
            // Blazor's diffing can match frames between renders.
            builder.OpenComponent<CutToSize>(121);
            builder.AddAttribute(122, "TabTypeChanged", EventCallback.Factory.Create<TabType>(this, OnTabChanged));
            // The concept is fixed to TemplateNotTempered here, whatever the current SaleConcept
            // field holds.
            builder.AddAttribute(123, "SaleConcept", SaleConcept.TemplateNotTempered);
            builder.AddAttribute(124, "DisplayMode", DisplayMode);
            builder.AddAttribute(125, "OrderDeleted", EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
            builder.AddAttribute(126, "OrderRestored", EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
            builder.AddAttribute(127, "CutToSizeModels", ViewItem.CutToSizeOrders);
            // This pairs with CutToSizeModels as a two-way binding: the child's new list is stored
            // in ViewItem, and the next render passes it back down.
            builder.AddAttribute(128, "CutToSizeModelsChanged", EventCallback.Factory.Create<List<OrderCutToSize>>(this, value => ViewItem.CutToSizeOrders = value));
            builder.CloseComponent();
        }
    }

    private void RenderCutToSize(RenderTreeBuilder builder)
    {
        if (ViewItem != null)
        {
            builder.OpenComponent<CutToSize>(135);
            builder.AddAttribute(136, "TabTypeChanged", EventCallback.Factory.Create<TabType>(this, OnTabChanged));
            // Unlike the two variants around it, this passes the current SaleConcept field
            // through.
            builder.AddAttribute(137, "SaleConcept", SaleConcept);
            builder.AddAttribute(138, "DisplayMode", DisplayMode);
            builder.AddAttribute(139, "OrderDeleted", EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
            builder.AddAttribute(140, "OrderRestored", EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
            builder.AddAttribute(141, "CutToSizeModels", ViewItem.CutToSizeOrders);
            builder.AddAttribute(142, "CutToSizeModelsChanged", EventCallback.Factory.Create<List<OrderCutToSize>>(this, value => ViewItem.CutToSizeOrders = value));
            builder.CloseComponent();
        }
    }

    private void RenderDuoventTemperedCutToSize(RenderTreeBuilder builder)
    {
        if (ViewItem != null)
        {
            builder.OpenComponent<CutToSize>(149);
            builder.AddAttribute(150, "TabTypeChanged", EventCallback.Factory.Create<TabType>(this, OnTabChanged));
            // The concept is fixed to DuoventTempered here.
            builder.AddAttribute(151, "SaleConcept", SaleConcept.DuoventTempered);
            builder.AddAttribute(152, "DisplayMode", DisplayMode);
            builder.AddAttribute(153, "OrderDeleted", EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
            builder.AddAttribute(154, "OrderRestored", EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
            builder.AddAttribute(155, "CutToSizeModels", ViewItem.CutToSizeOrders);
            builder.AddAttribute(156, "CutToSizeModelsChanged", EventCallback.Factory.Create<List<OrderCutToSize>>(this, value => ViewItem.CutToSizeOrders = value));
            builder.CloseComponent();
        }
    }

    private void RenderMeasure(RenderTreeBuilder builder)
    {
        // This has no null guard, and it reads SystemModel and OrderMeasure as they are at render
        // time.
        builder.OpenComponent<Tabs.Measure>(163);
        builder.AddAttribute(164, "TabTypeChanged", EventCallback.Factory.Create<TabType>(this, OnTabChanged));
        builder.AddAttribute(165, "SystemModel", SystemModel);
        builder.AddAttribute(166, "DisplayMode", DisplayMode);
        builder.AddAttribute(167, "SaleConcept", SaleConcept);
        // OrderAdded carries a tuple of two order models and a flag to OnOrderAdded.
        builder.AddAttribute(168, "OrderAdded", EventCallback.Factory.Create<(IOrderModel, IOrderModel, bool)>(this, OnOrderAdded));
        builder.AddAttribute(169, "OrderDeleted", EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
        builder.AddAttribute(170, "OrderMeasure", OrderMeasure);
        builder.AddAttribute(171, "OrderMeasureChanged", EventCallback.Factory.Create<OrderMeasure>(this, value => OrderMeasure = value));
        builder.CloseComponent();
    }

    private async Task OnOrderEdit(IOrderModel model)
    {
        ShowProgress(ProgressReason.Transition);

        if (model is OrderCutToSize cutToSize)
        {
            // Concept is stored as an int and is converted to a SaleConcept, then to a TabType.
            // The tab therefore follows the edited order's concept, not the control's current
            // SaleConcept.
            OnTabChanged(Extensions.ToTabType(Extensions.To<SaleConcept>(cutToSize.Concept)));
        }
        else if (model is OrderMeasure measure)
        {
            // Only an exact match with FinishedMeasure's int value gives FinishedMeasure; any
            // other value, including unknown ones, gives UnfinishedMeasure.
            SaleConcept = measure.Concept == Extensions.ToInt(SaleConcept.FinishedMeasure)
                ? SaleConcept.FinishedMeasure
                : SaleConcept.UnfinishedMeasure;

            await ListService.GetSystemModels(true, false);

            // This throws when the list is null or no system model has the order's SystemModelId.
            var systemModel = ListService.SystemModels?.FirstOrDefault(i => i.Id == measure.SystemModelId)
                              ?? throw new InvalidOperationException();

            // Null fields become -1 before conversion. If the system model has no Components,
            // components is null.
            var components = systemModel.Components?.Select(j => new SystemComponentC
            {
                Type = Extensions.ToSystemComponentType(j.Type ?? -1),
                Base = Extensions.ToSystemComponentBase(j.Base ?? -1),
                Position = Extensions.ToSystemComponentPosition(j.Position ?? -1),
                Percent = Extensions.ToSystemComponentPositionPercent(j.Percent ?? -1)
            }).ToList();

            // Both fields are set before switching tabs, so the Measure tab renders with this
            // order and its system model.
            OrderMeasure = measure;
            SystemModel = new SystemModelC
            {
                Id = systemModel.Id,
                Type = Extensions.ToSystemType(systemModel.Type ?? -1),
                SubType = Extensions.ToSystemSubType(systemModel.Subtype ?? -1),
                Remark = Extensions.ToSystemRemark(systemModel.Remark ?? -1),
                Uid = systemModel.Uid ?? -1,
                Components = components
            };
            OnTabChanged(TabType.Measure);
        }
        else
        {
            // Any model that is neither OrderCutToSize nor OrderMeasure is rejected.
            throw new ArgumentOutOfRangeException(nameof(model), model, null);
        }
    }
}
