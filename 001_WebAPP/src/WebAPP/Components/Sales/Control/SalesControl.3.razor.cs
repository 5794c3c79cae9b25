/*
 * Renders the tab strip for a sales note as one render fragment, with eleven HxTab entries: a note
 * tab, a tempered tab, a systems tab, eight tabs that all reuse the CutToSize component, and a
 * measure tab. Each tab takes its Id from TabType.GetName(). Apart from the note tab, which is
 * switched by Enabled, each tab is shown or hidden by Visibility(TabType). The child components
 * report navigation back through OnTabChanged overloads and report order changes through
 * OnOrderAdded, OnOrderDeleted and OnOrderRestored. State such as ViewItem, SystemType,
 * SaleConcept, SystemModel and OrderMeasure is read here on every render and changed by those
 * handlers or by two-way bindings. The eight CutToSize tabs all read and write the same
 * ViewItem.CutToSizeOrders list, and they emit no content while ViewItem is null.
 */
using Data.Models;
using Data.Models.Base;
using Data.Support.Enums;
using Data.Support.Systems;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using WebApp.Components.Sales.Control.Tabs;
using WebApp.Shared.TabTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Sales.Control
{
    public partial class SalesControl : TabComponent<Note, Note>
    {
        /// <summary>
        /// The returned delegate runs again on every render, so ActiveTab, ViewItem, SaleConcept
        /// and the other members it reads take their values at render time, not at the moment
        /// ApplyDefaultTab is called.
        /// </summary>
        RenderFragment ApplyDefaultTab() => __builder2 =>
        {
            // Sequence numbers tell Blazor's diff which frame is which. They must keep the same
            // values from one render to the next and must rise within a builder, but they may skip
            // values, as the jump from 6 to 14 below shows. Each nested content lambda starts its
            // own count again at 0.
            __builder2.OpenComponent<HxTab>(0);
            __builder2.AddAttribute(1, nameof(HxTab.Id), TabType.Note.GetName());
            __builder2.AddAttribute(2, nameof(HxTab.TitleCssClass), "d-flex gap-2 p-0");
            // The note tab is the only tab gated by Enabled rather than Visible. It therefore
            // always appears in the strip but can be clicked only while ShouldCall is true.
            __builder2.AddAttribute(3, nameof(HxTab.Enabled), ShouldCall);
            // ValidateModels runs each time the note tab becomes active. Because the callback is
            // created with this as its receiver, the component re-renders after the handler
            // finishes.
            __builder2.AddAttribute(4, nameof(HxTab.OnTabActivated), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, ValidateModels));
            // The tab supplies a TitleTemplate instead of a plain Title so that it can show the
            // ArrowTitle component.
            __builder2.AddAttribute(5, nameof(HxTab.TitleTemplate), (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<ArrowTitle>(0);
                __builder3.AddAttribute(1, nameof(ArrowTitle.Title), TabType.Note.ToString(Loc));
                // The arrow shows only while another tab is active. For example, if ActiveTab
                // holds the Systems name, UseArrow is true; once ActiveTab equals the Note name,
                // it becomes false.
                __builder3.AddAttribute(2, nameof(ArrowTitle.UseArrow), ActiveTab != TabType.Note.GetName());
                __builder3.CloseComponent();
            }));
            __builder2.AddAttribute(6, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<SaleNote>(0);
                // SaleNote reports a plain TabType, so this binds the single-argument OnTabChanged
                // overload; the Tempered and Systems tabs bind different overloads.
                __builder3.AddAttribute(1, nameof(SaleNote.TabChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                // SaleNote receives the same ViewItem object that the CutToSize tabs below read
                // their orders from, so edits made here show up there on the next render. This tab
                // has no null check on ViewItem.
                __builder3.AddAttribute(2, nameof(SaleNote.Note), ViewItem);
                __builder3.AddAttribute(3, nameof(SaleNote.DisplayMode), DisplayMode);
                __builder3.AddAttribute(4, nameof(SaleNote.OrderAdded), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(IOrderModel added, IOrderModel deleted, bool restore)>(this, OnOrderAdded));
                // OnOrderSelected is awaited inside the lambda, so the re-render that
                // EventCallback triggers happens only after selection handling completes.
                __builder3.AddAttribute(5, nameof(SaleNote.OrderSelected), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, async (i) => await OnOrderSelected(i)));
                __builder3.AddAttribute(6, nameof(SaleNote.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                __builder3.AddAttribute(7, nameof(SaleNote.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                // When the note is cleaned, the note is initialised again by calling
                // InitializeNote with true.
                __builder3.AddAttribute(8, nameof(SaleNote.NoteCleaned), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async () => await InitializeNote(true)));
                // The integer that SaleNote raises is passed unchanged to OnNoteUpdated.
                __builder3.AddAttribute(9, nameof(SaleNote.NoteUpdated), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, async (i) => await OnNoteUpdated(i)));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            // This whitespace markup sits between sibling tabs, and its sequence number continues
            // the outer count after the note tab.
            __builder2.AddMarkupContent(14, "\n    ");

            __builder2.OpenComponent<HxTab>(15);
            // The Tempered tab uses a plain localised Title and no Enabled flag, so only
            // Visibility(TabType.Tempered) decides whether it appears.
            __builder2.AddAttribute(16, nameof(HxTab.Id), TabType.Tempered.GetName());
            __builder2.AddAttribute(17, nameof(HxTab.Title), TabType.Tempered.ToString(Loc));
            __builder2.AddAttribute(18, nameof(HxTab.Visible), Visibility(TabType.Tempered));
            __builder2.AddAttribute(19, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<Tempered>(0);
                // Tempered reports both the next tab and a SystemType, which lets the handler
                // record the chosen system as part of the same navigation step.
                __builder3.AddAttribute(1, nameof(Tempered.TabChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(TabType, SystemType)>(this, OnTabChanged));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(21, "\n    ");

            __builder2.OpenComponent<HxTab>(22);
            __builder2.AddAttribute(23, nameof(HxTab.Id), TabType.Systems.GetName());
            // The title comes from the _systemType field rather than from a localised TabType, so
            // the tab label follows whatever value that field holds at render time.
            __builder2.AddAttribute(24, nameof(HxTab.Title), _systemType);
            __builder2.AddAttribute(25, nameof(HxTab.Visible), Visibility(TabType.Systems));
            __builder2.AddAttribute(26, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                __builder3.OpenComponent<Systems>(0);
                // SystemType is nullable, and Systems is given SystemType.Undefined in its place.
                // For example, before any system has been picked, null becomes Undefined, so
                // Systems always receives a value.
                __builder3.AddAttribute(1, nameof(Systems.SystemType), SystemType ?? Data.Support.Enums.SystemType.Undefined);
                // This overload receives the target tab together with a sale concept and a system
                // model. Those are the kinds of values the Measure tab later reads from
                // SaleConcept and SystemModel.
                __builder3.AddAttribute(2, nameof(Systems.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(TabType tab, SaleConcept saleConcept, SystemModelC systemModel)>(this, OnTabChanged));
                // The Systems component signals when its systems have loaded through a callback
                // with no arguments.
                __builder3.AddAttribute(3, nameof(Systems.SystemsLoaded), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, OnSystemsLoaded));
                __builder3.CloseComponent();
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(28, "\n    ");

            __builder2.OpenComponent<HxTab>(29);
            __builder2.AddAttribute(30, nameof(HxTab.Id), TabType.CutToSize.GetName());
            __builder2.AddAttribute(31, nameof(HxTab.Title), TabType.CutToSize.ToString(Loc));
            __builder2.AddAttribute(32, nameof(HxTab.Visible), Visibility(TabType.CutToSize));
            __builder2.AddAttribute(33, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                if (ViewItem != null)
                {
                    __builder3.OpenComponent<CutToSize>(0);
                    __builder3.AddAttribute(1, nameof(CutToSize.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                    // Each of the eight CutToSize tabs passes the same component a different
                    // SaleConcept. This one passes the CutToSize value; the tabs below pass
                    // FlatEdgeTempered, SeamedEdgeTempered and so on.
                    __builder3.AddAttribute(2, nameof(CutToSize.SaleConcept), SaleConcept.CutToSize);
                    __builder3.AddAttribute(3, nameof(CutToSize.DisplayMode), DisplayMode);
                    __builder3.AddAttribute(4, nameof(CutToSize.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                    __builder3.AddAttribute(5, nameof(CutToSize.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                    // Every CutToSize tab binds to this one list, so a list replaced in one tab is
                    // what all the other tabs receive on the next render.
                    __builder3.AddAttribute(6, nameof(CutToSize.CutToSizeModels), ViewItem.CutToSizeOrders);
                    // CreateInferred builds the change callback for the two-way binding. The
                    // lambda writes the new list back to ViewItem.CutToSizeOrders and reads
                    // ViewItem when it is invoked, not when it is created.
                    __builder3.AddAttribute(7, nameof(CutToSize.CutToSizeModelsChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => ViewItem.CutToSizeOrders = __value, ViewItem.CutToSizeOrders));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(35, "\n    ");

            __builder2.OpenComponent<HxTab>(36);
            __builder2.AddAttribute(37, nameof(HxTab.Id), TabType.FlatEdge.GetName());
            __builder2.AddAttribute(38, nameof(HxTab.Title), TabType.FlatEdge.ToString(Loc));
            __builder2.AddAttribute(39, nameof(HxTab.Visible), Visibility(TabType.FlatEdge));
            __builder2.AddAttribute(40, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                if (ViewItem != null)
                {
                    __builder3.OpenComponent<CutToSize>(0);
                    __builder3.AddAttribute(1, nameof(CutToSize.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                    // The only difference between this tab's content and the CutToSize tab is the
                    // fixed FlatEdgeTempered concept. The handlers and the bound list are the
                    // same.
                    __builder3.AddAttribute(2, nameof(CutToSize.SaleConcept), SaleConcept.FlatEdgeTempered);
                    __builder3.AddAttribute(3, nameof(CutToSize.DisplayMode), DisplayMode);
                    __builder3.AddAttribute(4, nameof(CutToSize.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                    __builder3.AddAttribute(5, nameof(CutToSize.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                    __builder3.AddAttribute(6, nameof(CutToSize.CutToSizeModels), ViewItem.CutToSizeOrders);
                    __builder3.AddAttribute(7, nameof(CutToSize.CutToSizeModelsChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => ViewItem.CutToSizeOrders = __value, ViewItem.CutToSizeOrders));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(42, "\n    ");

            __builder2.OpenComponent<HxTab>(43);
            __builder2.AddAttribute(44, nameof(HxTab.Id), TabType.SeamedEdge.GetName());
            __builder2.AddAttribute(45, nameof(HxTab.Title), TabType.SeamedEdge.ToString(Loc));
            __builder2.AddAttribute(46, nameof(HxTab.Visible), Visibility(TabType.SeamedEdge));
            __builder2.AddAttribute(47, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                if (ViewItem != null)
                {
                    __builder3.OpenComponent<CutToSize>(0);
                    __builder3.AddAttribute(1, nameof(CutToSize.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                    // This tab passes the fixed SeamedEdgeTempered concept; everything else
                    // matches the other CutToSize tabs.
                    __builder3.AddAttribute(2, nameof(CutToSize.SaleConcept), SaleConcept.SeamedEdgeTempered);
                    __builder3.AddAttribute(3, nameof(CutToSize.DisplayMode), DisplayMode);
                    __builder3.AddAttribute(4, nameof(CutToSize.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                    __builder3.AddAttribute(5, nameof(CutToSize.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                    __builder3.AddAttribute(6, nameof(CutToSize.CutToSizeModels), ViewItem.CutToSizeOrders);
                    __builder3.AddAttribute(7, nameof(CutToSize.CutToSizeModelsChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => ViewItem.CutToSizeOrders = __value, ViewItem.CutToSizeOrders));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(49, "\n    ");

            __builder2.OpenComponent<HxTab>(50);
            __builder2.AddAttribute(51, nameof(HxTab.Id), TabType.TemperedTemplates.GetName());
            __builder2.AddAttribute(52, nameof(HxTab.Title), TabType.TemperedTemplates.ToString(Loc));
            __builder2.AddAttribute(53, nameof(HxTab.Visible), Visibility(TabType.TemperedTemplates));
            __builder2.AddAttribute(54, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                if (ViewItem != null)
                {
                    __builder3.OpenComponent<CutToSize>(0);
                    __builder3.AddAttribute(1, nameof(CutToSize.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                    // The TemperedTemplates tab maps to the concept named TemplateTempered, so the
                    // tab name and the concept name differ here.
                    __builder3.AddAttribute(2, nameof(CutToSize.SaleConcept), SaleConcept.TemplateTempered);
                    __builder3.AddAttribute(3, nameof(CutToSize.DisplayMode), DisplayMode);
                    __builder3.AddAttribute(4, nameof(CutToSize.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                    __builder3.AddAttribute(5, nameof(CutToSize.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                    __builder3.AddAttribute(6, nameof(CutToSize.CutToSizeModels), ViewItem.CutToSizeOrders);
                    __builder3.AddAttribute(7, nameof(CutToSize.CutToSizeModelsChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => ViewItem.CutToSizeOrders = __value, ViewItem.CutToSizeOrders));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(56, "\n    ");

            __builder2.OpenComponent<HxTab>(57);
            __builder2.AddAttribute(58, nameof(HxTab.Id), TabType.ProcessTempered.GetName());
            __builder2.AddAttribute(59, nameof(HxTab.Title), TabType.ProcessTempered.ToString(Loc));
            __builder2.AddAttribute(60, nameof(HxTab.Visible), Visibility(TabType.ProcessTempered));
            __builder2.AddAttribute(61, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                if (ViewItem != null)
                {
                    __builder3.OpenComponent<CutToSize>(0);
                    __builder3.AddAttribute(1, nameof(CutToSize.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                    // This tab passes the fixed ProcessTempered concept; its handlers and bound
                    // list are the same as in its sibling tabs.
                    __builder3.AddAttribute(2, nameof(CutToSize.SaleConcept), SaleConcept.ProcessTempered);
                    __builder3.AddAttribute(3, nameof(CutToSize.DisplayMode), DisplayMode);
                    __builder3.AddAttribute(4, nameof(CutToSize.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                    __builder3.AddAttribute(5, nameof(CutToSize.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                    __builder3.AddAttribute(6, nameof(CutToSize.CutToSizeModels), ViewItem.CutToSizeOrders);
                    __builder3.AddAttribute(7, nameof(CutToSize.CutToSizeModelsChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => ViewItem.CutToSizeOrders = __value, ViewItem.CutToSizeOrders));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(63, "\n    ");

            __builder2.OpenComponent<HxTab>(64);
            __builder2.AddAttribute(65, nameof(HxTab.Id), TabType.TemplateWithoutTempered.GetName());
            __builder2.AddAttribute(66, nameof(HxTab.Title), TabType.TemplateWithoutTempered.ToString(Loc));
            __builder2.AddAttribute(67, nameof(HxTab.Visible), Visibility(TabType.TemplateWithoutTempered));
            __builder2.AddAttribute(68, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                if (ViewItem != null)
                {
                    __builder3.OpenComponent<CutToSize>(0);
                    __builder3.AddAttribute(1, nameof(CutToSize.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                    // The TemplateWithoutTempered tab maps to the concept named
                    // TemplateNotTempered.
                    __builder3.AddAttribute(2, nameof(CutToSize.SaleConcept), SaleConcept.TemplateNotTempered);
                    __builder3.AddAttribute(3, nameof(CutToSize.DisplayMode), DisplayMode);
                    __builder3.AddAttribute(4, nameof(CutToSize.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                    __builder3.AddAttribute(5, nameof(CutToSize.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                    __builder3.AddAttribute(6, nameof(CutToSize.CutToSizeModels), ViewItem.CutToSizeOrders);
                    __builder3.AddAttribute(7, nameof(CutToSize.CutToSizeModelsChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => ViewItem.CutToSizeOrders = __value, ViewItem.CutToSizeOrders));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(70, "\n    ");

            __builder2.OpenComponent<HxTab>(71);
            __builder2.AddAttribute(72, nameof(HxTab.Id), TabType.LaminateTempered.GetName());
            __builder2.AddAttribute(73, nameof(HxTab.Title), TabType.LaminateTempered.ToString(Loc));
            __builder2.AddAttribute(74, nameof(HxTab.Visible), Visibility(TabType.LaminateTempered));
            __builder2.AddAttribute(75, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                if (ViewItem != null)
                {
                    __builder3.OpenComponent<CutToSize>(0);
                    __builder3.AddAttribute(1, nameof(CutToSize.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                    // Unlike its siblings, this tab passes the component's current SaleConcept
                    // property rather than a fixed enum value, so what CutToSize receives here
                    // follows whatever that property holds at render time.
                    __builder3.AddAttribute(2, nameof(CutToSize.SaleConcept), SaleConcept);
                    __builder3.AddAttribute(3, nameof(CutToSize.DisplayMode), DisplayMode);
                    __builder3.AddAttribute(4, nameof(CutToSize.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                    __builder3.AddAttribute(5, nameof(CutToSize.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                    __builder3.AddAttribute(6, nameof(CutToSize.CutToSizeModels), ViewItem.CutToSizeOrders);
                    __builder3.AddAttribute(7, nameof(CutToSize.CutToSizeModelsChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => ViewItem.CutToSizeOrders = __value, ViewItem.CutToSizeOrders));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(77, "\n    ");

            __builder2.OpenComponent<HxTab>(78);
            __builder2.AddAttribute(79, nameof(HxTab.Id), TabType.DuoventTempered.GetName());
            __builder2.AddAttribute(80, nameof(HxTab.Title), TabType.DuoventTempered.ToString(Loc));
            __builder2.AddAttribute(81, nameof(HxTab.Visible), Visibility(TabType.DuoventTempered));
            __builder2.AddAttribute(82, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                if (ViewItem != null)
                {
                    __builder3.OpenComponent<CutToSize>(0);
                    __builder3.AddAttribute(1, nameof(CutToSize.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                    // This tab passes the fixed DuoventTempered concept; its wiring is the same as
                    // in the other CutToSize tabs.
                    __builder3.AddAttribute(2, nameof(CutToSize.SaleConcept), SaleConcept.DuoventTempered);
                    __builder3.AddAttribute(3, nameof(CutToSize.DisplayMode), DisplayMode);
                    __builder3.AddAttribute(4, nameof(CutToSize.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                    __builder3.AddAttribute(5, nameof(CutToSize.OrderRestored), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderRestored));
                    __builder3.AddAttribute(6, nameof(CutToSize.CutToSizeModels), ViewItem.CutToSizeOrders);
                    __builder3.AddAttribute(7, nameof(CutToSize.CutToSizeModelsChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => ViewItem.CutToSizeOrders = __value, ViewItem.CutToSizeOrders));
                    __builder3.CloseComponent();
                }
            }));
            __builder2.CloseComponent();
            __builder2.AddMarkupContent(84, "\n    ");

            __builder2.OpenComponent<HxTab>(85);
            __builder2.AddAttribute(86, nameof(HxTab.Id), TabType.Measure.GetName());
            // The Measure tab's title is built from the current SaleConcept, passing Loc and true,
            // instead of from TabType.Measure. The label therefore changes as the concept changes.
            __builder2.AddAttribute(87, nameof(HxTab.Title), SaleConcept.ToString(Loc, true));
            __builder2.AddAttribute(88, nameof(HxTab.Visible), Visibility(TabType.Measure));
            __builder2.AddAttribute(89, nameof(HxTab.Content), (RenderFragment)(__builder3 =>
            {
                // Measure is rendered without a ViewItem check and gets its data from SystemModel,
                // SaleConcept and OrderMeasure instead of from ViewItem.
                __builder3.OpenComponent<Measure>(0);
                __builder3.AddAttribute(1, nameof(Measure.TabTypeChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<TabType>(this, OnTabChanged));
                __builder3.AddAttribute(2, nameof(Measure.SystemModel), SystemModel);
                __builder3.AddAttribute(3, nameof(Measure.DisplayMode), DisplayMode);
                __builder3.AddAttribute(4, nameof(Measure.SaleConcept), SaleConcept);
                // Measure sends order additions and deletions to the same handlers as the note
                // tab, so both paths update shared order state in the same way.
                __builder3.AddAttribute(5, nameof(Measure.OrderAdded), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(IOrderModel added, IOrderModel deleted, bool restore)>(this, OnOrderAdded));
                __builder3.AddAttribute(6, nameof(Measure.OrderDeleted), global::Microsoft.AspNetCore.Components.EventCallback.Factory.Create<IOrderModel>(this, OnOrderDeleted));
                __builder3.AddAttribute(7, nameof(Measure.OrderMeasure), OrderMeasure);
                __builder3.AddAttribute(8, nameof(Measure.OrderMeasureChanged), global::Microsoft.AspNetCore.Components.EventCallback.Factory.CreateInferred(this, __value => OrderMeasure = __value, OrderMeasure));
                __builder3.CloseComponent();
            }));
            // This closes the last tab. No whitespace markup follows it, because there is no
            // further sibling to separate.
            __builder2.CloseComponent();
        };
    }
}
