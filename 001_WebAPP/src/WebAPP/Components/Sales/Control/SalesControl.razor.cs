/*
 * Builds the sales screen as a pill-style tab panel by hand in a render tree, with a note tab
 * first, then tempered, systems, eight cut-to-size style tabs and a measure tab, followed by a
 * grid dialog. Each tab's visibility comes from Visibility for its TabType, and every tab id is
 * that TabType's GetName. Child tabs report back through callbacks to overloads of OnTabChanged
 * and to the order handlers, so the shared ActiveTab, ViewItem and OrderMeasure state lives in
 * this component. Writes from children to that state go through the change callbacks.
 */
using Data.Models;
using Data.Models.Base;
using Data.Support.Systems;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.TabTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Sales.Control;

public partial class SalesControl : TabComponent<Note, Note>
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxTabPanel>(0);
        // AllTabs renders every tab's content, not just the active one, so the child components
        // are built even while their tab is hidden from view.
        builder.AddAttribute(1, "RenderMode", TabPanelRenderMode.AllTabs);
        builder.AddAttribute(2, "Variant", TabPanelVariant.Pills);
        builder.AddAttribute(3, "CardSettings", CardSettings);
        builder.AddAttribute(4, "ActiveTabId", ActiveTab);
        // Two-way binding of the active tab id: the panel writes the clicked id into ActiveTab,
        // and the note tab title reads ActiveTab again to decide on its arrow.
        builder.AddAttribute(5, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, s => ActiveTab = s));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)(tabs =>
        {
            // Each helper call is wrapped in its own region so the helper can start its sequence
            // numbers at 0. Without regions, the eight RenderCutToSizeTab calls would repeat the
            // same numbers and confuse the diff.
            tabs.OpenRegion(7);
            RenderNoteTab(tabs);
            tabs.CloseRegion();

            tabs.OpenComponent<HxTab>(8);
            tabs.AddAttribute(9, "Id", TabType.Tempered.GetName());
            tabs.AddAttribute(10, "Title", TabType.Tempered.ToString(Loc));
            tabs.AddAttribute(11, "Visible", Visibility(TabType.Tempered));
            tabs.AddAttribute(12, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<Tabs.Tempered>(13);
                // The generic type argument picks which OnTabChanged overload is bound. Here it is
                // the one taking a TabType and SystemType pair.
                content.AddAttribute(14, "TabChanged", EventCallback.Factory.Create<(TabType, global::Data.Support.Enums.SystemType)>(this, OnTabChanged));
                content.CloseComponent();
            }));
            tabs.CloseComponent();

            tabs.OpenComponent<HxTab>(15);
            tabs.AddAttribute(16, "Id", TabType.Systems.GetName());
            // Unlike the other tabs, the title comes from _systemType rather than from the
            // localized TabType name.
            tabs.AddAttribute(17, "Title", _systemType);
            tabs.AddAttribute(18, "Visible", Visibility(TabType.Systems));
            tabs.AddAttribute(19, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<Tabs.Systems>(20);
                // A null SystemType falls back to All, so the systems tab always receives a value.
                content.AddAttribute(21, "SystemType", SystemType ?? global::Data.Support.Enums.SystemType.All);
                content.AddAttribute(22, "TabTypeChanged", EventCallback.Factory.Create<(TabType, SaleConcept, SystemModelC)>(this, OnTabChanged));
                content.AddAttribute(23, "SystemsLoaded", EventCallback.Factory.Create(this, OnSystemsLoaded));
                content.CloseComponent();
            }));
            tabs.CloseComponent();

            tabs.OpenRegion(24);
            // All eight cut-to-size style tabs share one helper and differ only by TabType and
            // SaleConcept. For example, TabType.FlatEdge is paired with
            // SaleConcept.FlatEdgeTempered.
            RenderCutToSizeTab(tabs, TabType.CutToSize, SaleConcept.CutToSize);
            tabs.CloseRegion();

            tabs.OpenRegion(25);
            RenderCutToSizeTab(tabs, TabType.FlatEdge, SaleConcept.FlatEdgeTempered);
            tabs.CloseRegion();

            tabs.OpenRegion(26);
            RenderCutToSizeTab(tabs, TabType.SeamedEdge, SaleConcept.SeamedEdgeTempered);
            tabs.CloseRegion();

            tabs.OpenRegion(27);
            RenderCutToSizeTab(tabs, TabType.TemperedTemplates, SaleConcept.TemplateTempered);
            tabs.CloseRegion();

            tabs.OpenRegion(28);
            RenderCutToSizeTab(tabs, TabType.ProcessTempered, SaleConcept.ProcessTempered);
            tabs.CloseRegion();

            tabs.OpenRegion(29);
            RenderCutToSizeTab(tabs, TabType.TemplateWithoutTempered, SaleConcept.TemplateNotTempered);
            tabs.CloseRegion();

            tabs.OpenRegion(30);
            RenderCutToSizeTab(tabs, TabType.LaminateTempered, SaleConcept.LaminateTempered);
            tabs.CloseRegion();

            tabs.OpenRegion(31);
            RenderCutToSizeTab(tabs, TabType.DuoventTempered, SaleConcept.DuoventTempered);
            tabs.CloseRegion();

            tabs.OpenComponent<HxTab>(32);
            tabs.AddAttribute(33, "Id", TabType.Measure.GetName());
            // The measure tab is titled from the current SaleConcept rather than its own TabType.
            tabs.AddAttribute(34, "Title", SaleConcept.ToString(Loc, true));
            tabs.AddAttribute(35, "Visible", Visibility(TabType.Measure));
            tabs.AddAttribute(36, "Content", (RenderFragment)(content =>
            {
                content.OpenComponent<Tabs.Measure>(37);
                content.AddAttribute(38, "TabTypeChanged", EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                content.AddAttribute(39, "SystemModel", SystemModel);
                content.AddAttribute(40, "DisplayMode", DisplayMode);
                content.AddAttribute(41, "SaleConcept", SaleConcept);
                content.AddAttribute(42, "OrderAdded", EventCallback.Factory.Create<(IOrderModel, IOrderModel, bool)>(this, OnOrderAdded));
                content.AddAttribute(43, "OrderDeleted", EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                content.AddAttribute(44, "OrderMeasure", OrderMeasure);
                // Measure edits write straight back into OrderMeasure, so the value passed in on
                // the next render is the child's latest one.
                content.AddAttribute(45, "OrderMeasureChanged", EventCallback.Factory.Create<OrderMeasure>(this, value => OrderMeasure = value));
                content.CloseComponent();
            }));
            tabs.CloseComponent();
        }));
        builder.CloseComponent();

        // The dialog sits outside the tab panel, so it renders regardless of which tab is active.
        builder.OpenComponent<GridDialog<Note>>(46);
        builder.AddAttribute(47, "Item", ModelItem);
        builder.AddAttribute(48, "Type", GridDialogType);
        builder.AddAttribute(49, "Settings", Settings);
        // Stores the rendered dialog instance in GridDialog. The reference is only set once this
        // render has been applied, not during BuildRenderTree itself.
        builder.AddComponentReferenceCapture(50, value => GridDialog = (GridDialog<Note>)value);
        builder.CloseComponent();
    }

    /// <summary>
    /// Renders the note tab with a custom title template instead of a plain Title. Its sequence
    /// numbers restart at 0 because the caller wraps it in a region.
    /// </summary>
    private void RenderNoteTab(RenderTreeBuilder tabs)
    {
        tabs.OpenComponent<HxTab>(0);
        tabs.AddAttribute(1, "Id", TabType.Note.GetName());
        tabs.AddAttribute(2, "TitleCssClass", "d-flex gap-2 p-0");
        tabs.AddAttribute(3, "Enabled", (bool?)ShouldCall);
        // ValidateModels runs each time the user returns to the note tab.
        tabs.AddAttribute(4, "OnTabActivated", EventCallback.Factory.Create(this, ValidateModels));
        tabs.AddAttribute(5, "TitleTemplate", (RenderFragment)(title =>
        {
            title.OpenComponent<ArrowTitle>(6);
            title.AddAttribute(7, "Title", TabType.Note.ToString(Loc, false));
            // The arrow shows only while some other tab is active. This works because ActiveTab is
            // updated through the panel's ActiveTabIdChanged callback.
            title.AddAttribute(8, "UseArrow", ActiveTab != TabType.Note.GetName());
            title.CloseComponent();
        }));
        tabs.AddAttribute(9, "Content", (RenderFragment)(content =>
        {
            content.OpenComponent<Tabs.SaleNote>(10);
            content.AddAttribute(11, "TabChanged", EventCallback.Factory.Create<TabType>(this, OnTabChanged));
            content.AddAttribute(12, "Note", ViewItem);
            content.AddAttribute(13, "DisplayMode", DisplayMode);
            content.AddAttribute(14, "OrderAdded", EventCallback.Factory.Create<(IOrderModel, IOrderModel, bool)>(this, OnOrderAdded));
            // The returned task is awaited inside the callback, so the EventCallback waits for
            // OnOrderEdit to finish before it re-renders.
            content.AddAttribute(15, "OrderSelected", EventCallback.Factory.Create<IOrderModel>(this, async i => await OnOrderEdit(i)));
            content.AddAttribute(16, "OrderDeleted", EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
            content.AddAttribute(17, "OrderRestored", EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
            // Passes true to InitializeNote when the child reports the note was cleaned.
            content.AddAttribute(18, "NoteCleaned", EventCallback.Factory.Create(this, async () => await InitializeNote(true)));
            content.AddAttribute(19, "NoteUpdated", EventCallback.Factory.Create<int>(this, async i => await OnNoteUpdated(i)));
            content.CloseComponent();
        }));
        tabs.CloseComponent();
    }

    /// <summary>
    /// Shared renderer for the cut-to-size family of tabs. The tabType sets the id, title and
    /// visibility, and the saleConcept tells the child which kind of order it shows.
    /// </summary>
    private void RenderCutToSizeTab(RenderTreeBuilder tabs, TabType tabType, SaleConcept saleConcept)
    {
        tabs.OpenComponent<HxTab>(0);
        tabs.AddAttribute(1, "Id", tabType.GetName());
        tabs.AddAttribute(2, "Title", tabType.ToString(Loc));
        tabs.AddAttribute(3, "Visible", Visibility(tabType));
        tabs.AddAttribute(4, "Content", (RenderFragment)(content =>
        {
            // The tab header is always emitted, but its content is skipped while ViewItem is null,
            // because the content reads ViewItem.CutToSizeOrders.
            if (ViewItem is not null)
            {
                content.OpenComponent<Tabs.CutToSize>(5);
                content.AddAttribute(6, "TabTypeChanged", EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                content.AddAttribute(7, "SaleConcept", saleConcept);
                content.AddAttribute(8, "DisplayMode", DisplayMode);
                content.AddAttribute(9, "OrderDeleted", EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                content.AddAttribute(10, "OrderRestored", EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                content.AddAttribute(11, "CutToSizeModels", ViewItem.CutToSizeOrders);
                // Every tab built by this helper binds the same ViewItem.CutToSizeOrders list. A
                // change made in one of them replaces the list that all the others see.
                content.AddAttribute(12, "CutToSizeModelsChanged", EventCallback.Factory.Create<List<OrderCutToSize>>(this, value => ViewItem.CutToSizeOrders = value));
                content.CloseComponent();
            }
        }));
        tabs.CloseComponent();
    }
}
