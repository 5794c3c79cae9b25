/*
 * Renders a card-style tab panel with two tabs: the first hosts MaquilaPrices and the second hosts
 * ExtraPrices. The panel's active tab is two-way bound to ActiveTab, and both tabs share one
 * TabEnabled flag. Tab ids come from Extensions.GetName and titles from Extensions.ToString with
 * Loc, both keyed by TabType.
 */
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Price.Tabs;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Price
{
    public class FinishesPrices : TabComponent<MaquilaProcess, MaquilaProcess>
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxTabPanel>(0);
            // AllTabs makes the panel render the content of every tab, not only the active one.
            builder.AddAttribute(1, "RenderMode", TabPanelRenderMode.AllTabs);
            builder.AddAttribute(2, "Variant", TabPanelVariant.Card);
            builder.AddAttribute(3, "CardSettings", CardSettings);
            builder.AddAttribute(4, "ActiveTabId", ActiveTab);
            // Writing the id the panel reports back into ActiveTab keeps the selection two-way, so
            // a re-render does not reset it.
            builder.AddAttribute(5, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, value => ActiveTab = value));
            builder.AddAttribute(6, "ChildContent", (RenderFragment)(tabs =>
            {
                tabs.OpenComponent<HxTab>(7);
                // ActiveTab must equal this name, or the Extras name below, for the tab to be
                // selected.
                tabs.AddAttribute(8, "Id", Extensions.GetName(TabType.Maquila));
                tabs.AddAttribute(9, "Title", Extensions.ToString(TabType.Maquila, Loc));
                // Both tabs read the same TabEnabled value, so they are enabled or disabled
                // together.
                tabs.AddAttribute(10, "Enabled", (bool?)TabEnabled);
                tabs.AddAttribute(11, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<MaquilaPrices>(12);
                    content.CloseComponent();
                }));
                tabs.CloseComponent();
                tabs.AddMarkupContent(13, "\n    ");
                tabs.OpenComponent<HxTab>(14);
                tabs.AddAttribute(15, "Id", Extensions.GetName(TabType.Extras));
                tabs.AddAttribute(16, "Title", Extensions.ToString(TabType.Extras, Loc));
                tabs.AddAttribute(17, "Enabled", (bool?)TabEnabled);
                tabs.AddAttribute(18, "Content", (RenderFragment)(content =>
                {
                    content.OpenComponent<ExtraPrices>(19);
                    content.CloseComponent();
                }));
                tabs.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
