/*
 * Renders an inventory grid of GlassFittingBrand rows, with a header above it and a modal dialog
 * below it, and wires each child's events back to handlers inherited from GridComponent. The grid
 * loads rows through ModelDataProvider and binds its selection to ViewItem. The row that is that
 * exact object switches to inline editing: the Name and Status columns show input controls that
 * write straight into the row object, and the Options column offers update and delete.
 * OnInitialized sets Component, which is then passed to the header, the empty-data template, the
 * row options and the dialog.
 */
using System;
using System.Linq.Expressions;
using Data.Helpers;
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Shared.Controls.Common.Toaster;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Authentication;
using WebApp.Support.Components.Base;
using WebApp.Support.Components.DataProviders;
using WebApp.Support.Enums;
using WebApp.Support.Models;

namespace WebApp.Components.Inventory;

public class GlassFittingBrandsOriginal : GridComponent<GlassFittingBrand, GlassFittingBrand>
{
    /// <summary>
    /// Sequence numbers are fixed literals so Blazor's diff can match frames between renders. They
    /// continue through RenderColumns and the column templates (19–70), so any new element needs
    /// its own unused literal rather than a computed one.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenComponent<GridHeader>(0);
        __builder.AddAttribute(1, "Component", Component);
        __builder.AddAttribute(2, "Settings", Settings);
        __builder.AddAttribute(3, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
        __builder.AddAttribute(4, "ItemsPerPage", ItemsPerPage);
        __builder.AddAttribute(5, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
        __builder.AddAttribute(6, "IsSalesControl", IsSalesControl);
        __builder.AddAttribute(7, "ShouldCall", ShouldCall);
        __builder.AddAttribute(8, "AddClicked", EventCallback.Factory.Create(this, async () => await AddToList()));
        // Reference captures fill GridHeader, Grid and ModalDialog only once this render has run,
        // so code that runs before the first render finds them unset.
        __builder.AddComponentReferenceCapture(9, value => GridHeader = (GridHeader)value);
        __builder.CloseComponent();
        __builder.AddMarkupContent(10, "\n\n");

        __builder.OpenComponent<HxGrid<GlassFittingBrand>>(11);
        __builder.AddAttribute(12, "DataProvider", new GridDataProviderDelegate<GlassFittingBrand>(ModelDataProvider));
        __builder.AddAttribute(13, "SelectedDataItem", ViewItem);
        // ViewItem is both the grid's selected item and the object the column templates compare
        // each row against, so the row in edit mode is always the selected one.
        __builder.AddAttribute(14, "SelectedDataItemChanged", EventCallback.Factory.Create<GlassFittingBrand>(this, SelectedDataItemChanged));
        __builder.AddAttribute(15, "PageSize", (int?)ItemsPerPage);
        __builder.AddAttribute(16, "CurrentUserState", GridState);
        __builder.AddAttribute(17, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
        __builder.AddAttribute(18, "Columns", (RenderFragment)RenderColumns);
        // The empty-data template is rendered only when the provider returns no rows. Its sequence
        // numbers resume at 71, after the ones used by the column fragments.
        __builder.AddAttribute(71, "EmptyDataTemplate", (RenderFragment)(emptyBuilder =>
        {
            emptyBuilder.OpenComponent<GridEmpty>(72);
            emptyBuilder.AddAttribute(73, "Component", Component);
            // Only the first string of the Query pair is passed on as the search text.
            emptyBuilder.AddAttribute(74, "SearchQuery", Query.Item1);
            emptyBuilder.CloseComponent();
        }));
        __builder.AddComponentReferenceCapture(75, value => Grid = (HxGrid<GlassFittingBrand>)value);
        __builder.CloseComponent();
        __builder.AddMarkupContent(76, "\n\n");

        __builder.OpenComponent<ModalDialog<GlassFittingBrand>>(77);
        __builder.AddAttribute(78, "Item", ModelItem);
        __builder.AddAttribute(79, "Type", ModalDialogType);
        __builder.AddAttribute(80, "Component", Component);
        __builder.AddComponentReferenceCapture(81, value => ModalDialog = (ModalDialog<GlassFittingBrand>)value);
        __builder.CloseComponent();
    }

    protected override void OnInitialized()
    {
        // Set before the first render because the header, empty template, options and dialog all
        // receive Component while the render tree is built.
        Component = Component.GlassFittingBrands;
    }

    public GlassFittingBrandsOriginal() : base()
    {
    }

    private void RenderColumns(RenderTreeBuilder builder)
    {
        builder.OpenComponent<HxGridColumn<GlassFittingBrand>>(19);
        builder.AddAttribute(20, "Id", "Id");
        builder.AddAttribute(21, "HeaderText", (string)Loc.Grid["Header_Id"]);
        builder.AddAttribute(22, "ItemTextSelector", new Func<GlassFittingBrand, string>(i => i.Id.ToString()));
        builder.AddAttribute(23, "SortKeySelector", (Expression<Func<GlassFittingBrand, IComparable>>)(i => i.Id));
        // Id is the default sort. Its visibility, like Status and Options, follows
        // Settings.GridColumns.
        builder.AddAttribute(24, "IsDefaultSortColumn", true);
        builder.AddAttribute(25, "Visible", Settings.GridColumns.Id);
        builder.CloseComponent();
        builder.AddMarkupContent(26, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingBrand>>(27);
        builder.AddAttribute(28, "Id", "Name");
        builder.AddAttribute(29, "HeaderText", (string)Loc.Grid["Header_Name"]);
        // Name has no Visible binding, so Settings.GridColumns cannot hide this column.
        builder.AddAttribute(30, "SortKeySelector", (Expression<Func<GlassFittingBrand, IComparable>>)(i => i.Name));
        builder.AddAttribute(31, "ItemTemplate", (RenderFragment<GlassFittingBrand>)NameColumnTemplate);
        builder.CloseComponent();
        builder.AddMarkupContent(43, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingBrand>>(44);
        builder.AddAttribute(45, "Id", "Status");
        builder.AddAttribute(46, "HeaderText", (string)Loc.Grid["Header_Status"]);
        builder.AddAttribute(47, "SortKeySelector", (Expression<Func<GlassFittingBrand, IComparable>>)(i => i.IsActive));
        builder.AddAttribute(48, "Visible", Settings.GridColumns.Status);
        builder.AddAttribute(49, "ItemTemplate", (RenderFragment<GlassFittingBrand>)StatusColumnTemplate);
        builder.CloseComponent();
        builder.AddMarkupContent(58, "\n        ");

        builder.OpenComponent<HxGridColumn<GlassFittingBrand>>(59);
        // Options has no SortKeySelector, so this column cannot be sorted.
        builder.AddAttribute(60, "Id", "Options");
        builder.AddAttribute(61, "HeaderText", (string)Loc.Grid["Header_Options"]);
        builder.AddAttribute(62, "Visible", Settings.GridColumns.Options);
        builder.AddAttribute(63, "ItemTemplate", (RenderFragment<GlassFittingBrand>)OptionsColumnTemplate);
        builder.CloseComponent();
    }

    private RenderFragment NameColumnTemplate(GlassFittingBrand i) => builder =>
    {
        // Edit mode depends on object identity, not Id. If the data provider hands back new
        // instances, a row with the same Id no longer counts as selected and shows read-only text.
        if (ReferenceEquals(ViewItem, i))
        {
            builder.OpenComponent<EditForm>(32);
            builder.AddAttribute(33, "Model", (object)i);
            builder.AddAttribute(34, "ChildContent", (RenderFragment<EditContext>)(context => formBuilder =>
            {
                formBuilder.OpenComponent<DataAnnotationsValidator>(35);
                formBuilder.CloseComponent();
                formBuilder.AddMarkupContent(36, "\n                        ");
                formBuilder.OpenComponent<HxInputText>(37);
                // DataAnnotationsValidator still validates the model, but no inline message is
                // shown next to this input.
                formBuilder.AddAttribute(38, "ValidationMessageMode", (ValidationMessageMode?)ValidationMessageMode.None);
                formBuilder.AddAttribute(39, "Value", i.Name);
                // Typing mutates the row object directly, so unsaved edits already appear in the
                // grid's data until Save or a reload replaces them.
                formBuilder.AddAttribute(40, "ValueChanged", EventCallback.Factory.Create<string>(this, value => i.Name = value));
                formBuilder.AddAttribute(41, "ValueExpression", (Expression<Func<string>>)(() => i.Name));
                formBuilder.CloseComponent();
            }));
            builder.CloseComponent();
            return;
        }

        builder.AddContent(42, i.Name);
    };

    private RenderFragment StatusColumnTemplate(GlassFittingBrand i) => builder =>
    {
        if (ReferenceEquals(ViewItem, i))
        {
            builder.OpenComponent<HxSwitch>(50);
            builder.AddAttribute(51, "Text", (string)Loc.Form["Label_Status"]);
            // For example, an inactive brand shows the Hint_Status text under the switch, and an
            // active one shows an empty hint.
            builder.AddAttribute(52, "Hint", i.IsActive ? string.Empty : (string)Loc.Form["Hint_Status"]);
            builder.AddAttribute(53, "Value", i.IsActive);
            // As with Name, toggling writes into the row object immediately, before any save.
            builder.AddAttribute(54, "ValueChanged", EventCallback.Factory.Create<bool>(this, value => i.IsActive = value));
            builder.AddAttribute(55, "ValueExpression", (Expression<Func<bool>>)(() => i.IsActive));
            builder.CloseComponent();
            return;
        }

        builder.OpenComponent<GridStatus>(56);
        builder.AddAttribute(57, "IsActive", i.IsActive);
        builder.CloseComponent();
    };

    private RenderFragment OptionsColumnTemplate(GlassFittingBrand context) => builder =>
    {
        // Rows other than the selected one render nothing in this column, so update and delete are
        // only reachable for the row being edited.
        if (ReferenceEquals(ViewItem, context))
        {
            builder.OpenComponent<GridOptions<GlassFittingBrand>>(64);
            builder.AddAttribute(65, "Item", context);
            builder.AddAttribute(66, "Component", Component);
            builder.AddAttribute(67, "IsSalesControl", IsSalesControl);
            builder.AddAttribute(68, "ShouldCall", ShouldCall);
            builder.AddAttribute(69, "UpdateButtonClicked", EventCallback.Factory.Create(this, async () => await Save()));
            // Delete receives the row object itself, while update calls Save without an argument.
            builder.AddAttribute(70, "DeleteButtonClicked", EventCallback.Factory.Create(this, async () => await DeleteItem(context)));
            builder.CloseComponent();
        }
    };
}
