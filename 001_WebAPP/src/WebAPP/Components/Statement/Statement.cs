/*
 * Shows statement statistics as a card-style tab panel with a single summary tab, whose content is
 * the StatementSummary component. The active tab id is bound two-way to the base class's
 * ActiveTab, and the tab's title compares against it to decide whether to draw an arrow. When the
 * summary tab is activated, it sets the base class's tab visibility and enabled flags.
 */
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Components.Statement.Tabs;
using WebApp.Shared.TabTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Statement;

/// <summary>
/// A statment statistic component.<br/>
/// Base: <see cref="TabComponent{TModel, TPrimaryKey}"/>
/// </summary>
public class Statement : TabComponent<Data.Models.Statement, Data.Models.Statement>
{
    #region Component Methods

    /// <summary>
    /// Builds the tab panel layout.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxTabPanel>(0);
        // AllTabs renders every tab's content, not only the active tab's.
        builder.AddAttribute(1, "RenderMode", TabPanelRenderMode.AllTabs);
        builder.AddAttribute(2, "Variant", TabPanelVariant.Card);
        builder.AddAttribute(3, "CardSettings", CardSettings);
        builder.AddAttribute(4, "ActiveTabId", ActiveTab);
        // Writing the new id back to ActiveTab keeps the title's arrow check below in step with
        // the panel.
        builder.AddAttribute(5, "ActiveTabIdChanged", EventCallback.Factory.Create<string>(this, value => ActiveTab = value));
        builder.AddAttribute(6, "ChildContent", (RenderFragment)BuildTabs);
        builder.CloseComponent();
    }

    #endregion

    #region Render Methods

    private void BuildTabs(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxTab>(0);
        // The tab id is the enum value's name, the same string that ActiveTab is compared with.
        builder.AddAttribute(1, "Id", TabType.StatementSummary.GetName());
        builder.AddAttribute(2, "OnTabActivated", EventCallback.Factory.Create(this, GoToSummary));
        builder.AddAttribute(3, "TitleTemplate", (RenderFragment)(title =>
        {
            title.OpenComponent<ArrowTitle>(0);
            title.AddAttribute(1, "Title", TabType.StatementSummary.ToString(Loc));
            // The arrow is drawn only while this tab is not the active one.
            title.AddAttribute(2, "UseArrow", ActiveTab != TabType.StatementSummary.GetName());
            title.CloseComponent();
        }));
        builder.AddAttribute(4, "Content", (RenderFragment)(content =>
        {
            content.OpenComponent<StatementSummary>(0);
            content.CloseComponent();
        }));
        builder.CloseComponent();
    }

    #endregion

    #region Helper Methods

    private void GoToSummary()
    {
        Console.WriteLine($"Summary: {-1}");
        // Activating the summary tab sets TabVisible to false and TabEnabled to true on the base
        // component.
        TabVisible = false;
        TabEnabled = true;
    }

    #endregion
}
