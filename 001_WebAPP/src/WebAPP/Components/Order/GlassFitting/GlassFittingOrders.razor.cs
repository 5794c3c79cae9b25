/*
 * Renders a pill-style tab panel with a list tab and a details tab for glass fitting orders.
 * Picking a row in the list tab goes to the inherited OnSelectedItemChanged, and activating the
 * list tab calls GoBack. The details tab shows the inherited ModelItem and appears according to
 * TabVisible. ActiveTab is passed down and written back through the panel's change callback.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using Havit.Blazor.Components.Web.Bootstrap;
using Data.Models;
using WebApp.Components.Order.GlassFitting.Tabs;
using WebApp.Shared.TabTemplates;
using Data.Views;

namespace WebApp.Components.Order.GlassFitting
{
    public class GlassFittingOrders : TabComponent<OrderGlassFittingView, Note>
    {
        /// <summary>
        /// Sequence numbers are hard-coded and increase in source order so Blazor's diffing can
        /// match frames between renders; keep them unique when adding attributes.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTabPanel>(0);
            // AllTabs renders both tabs' content, not just the active one.
            builder.AddAttribute(1, "RenderMode", TabPanelRenderMode.AllTabs);
            builder.AddAttribute(2, "Variant", TabPanelVariant.Pills);
            builder.AddAttribute(3, "CardSettings", CardSettings);
            builder.AddAttribute(4, "ActiveTabId", ActiveTab);
            // Writing the new id back keeps ActiveTab current for the arrow check below.
            builder.AddAttribute(5, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, value => { ActiveTab = value; }));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(panel =>
            {
                panel.OpenComponent<HxTab>(7);
                panel.AddAttribute(8, "Id", TabType.GlassFittingOrdersAll.GetName(false, false));
                panel.AddAttribute(9, "OnTabActivated", EventCallback.Factory.Create(this, GoBack));
                panel.AddAttribute(10, "TitleTemplate", (RenderFragment)(title =>
                {
                    title.OpenComponent<ArrowTitle>(11);
                    title.AddAttribute(12, "Title", TabType.GlassFittingOrdersAll.ToString(Loc, false));
                    // The arrow appears on the list title only while the details tab is the active
                    // one.
                    title.AddAttribute(13, "UseArrow", ActiveTab == TabType.GlassFittingOrdersDetails.GetName(false, false));
                    title.CloseComponent();
                }));
                panel.AddAttribute(14, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<GlassFittingOrdersAll>(15);
                    content.AddAttribute(16, "ItemSelected", EventCallback.Factory.Create<OrderGlassFittingView>(this, OnSelectedItemChanged));
                    content.CloseComponent();
                }));
                panel.CloseComponent();
                // Plain whitespace between the two tabs.
                panel.AddMarkupContent(17, "\n    ");
                panel.OpenComponent<HxTab>(18);
                panel.AddAttribute(19, "Id", TabType.GlassFittingOrdersDetails.GetName(false, false));
                panel.AddAttribute(20, "Title", TabType.GlassFittingOrdersDetails.ToString(Loc, false));
                panel.AddAttribute(21, "Visible", TabVisible);
                panel.AddAttribute(22, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<GlassFittingOrdersDetails>(23);
                    // The cast to object selects the general AddAttribute overload for the model
                    // value.
                    content.AddAttribute(24, "ExternalItemSelected", (object)ModelItem);
                    content.CloseComponent();
                }));
                panel.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
