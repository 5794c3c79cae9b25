/*
 * Shows FrostedGlass items in a paged, sortable HxGrid below a GridHeader, which sends query,
 * page-size and add requests back to handlers of the base GridComponent. Rows come from
 * ModelDataProvider. Selecting a row stores it in ModelItem, which turns that row's Price cell
 * from plain text into a numeric editor bound to the item. The Options column's save button passes
 * its own row to SavePriceItem. Grid state and page size go back to the base class through change
 * callbacks, and both child components are captured as references when they render.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Price
{
    public class FrostedGlassPrices : GridComponent<FrostedGlass, FrostedGlass>
    {
        /// <summary>
        /// Set only by the reference-capture callbacks, so they stay null until the first render
        /// has run.
        /// </summary>
        private HxGrid<FrostedGlass> Grid = null!;
        private GridHeader GridHeader = null!;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<GridHeader>(0);
            builder.AddAttribute(1, "Settings", Settings);
            builder.AddAttribute(2, "ShouldCall", ShouldCall);
            // The header reports the query as a pair of strings, and the empty-data template later
            // shows Query.Item1 as the search text.
            builder.AddAttribute(3, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
            builder.AddAttribute(4, "ItemsPerPage", ItemsPerPage);
            builder.AddAttribute(5, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
            builder.AddAttribute(6, "AddClicked", EventCallback.Factory.Create(this, OnAddClicked));
            builder.AddComponentReferenceCapture(7, CaptureGridHeader);
            builder.CloseComponent();
            builder.AddMarkupContent(8, "\n");
            builder.OpenComponent<HxGrid<FrostedGlass>>(9);
            builder.AddAttribute(10, "SelectedDataItem", ModelItem);
            builder.AddAttribute(11, "SelectedDataItemChanged", EventCallback.Factory.Create<FrostedGlass>(this, OnSelectedDataItemChanged));
            // The cast turns the method group into the delegate type HxGrid expects, since
            // AddAttribute takes the value as an object.
            builder.AddAttribute(12, "DataProvider", (GridDataProviderDelegate<FrostedGlass>)ModelDataProvider);
            builder.AddAttribute(13, "PageSize", (int?)ItemsPerPage);
            builder.AddAttribute(14, "CurrentUserState", GridState);
            builder.AddAttribute(15, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
            builder.AddAttribute(16, "Columns", (RenderFragment)RenderColumns);
            // Sequence numbers 17 to 59 are used inside RenderColumns, so numbering picks up at 60
            // to keep every literal in the file unique.
            builder.AddAttribute(60, "EmptyDataTemplate", (RenderFragment)RenderEmptyDataTemplate);
            builder.AddComponentReferenceCapture(64, CaptureGrid);
            builder.CloseComponent();
        }

        /// <summary>
        /// Stores the clicked row, or null on deselect, in ModelItem; the Price column compares
        /// each row to ModelItem with == to decide which row shows an editor.
        /// </summary>
        private void OnSelectedDataItemChanged(FrostedGlass frostedGlass)
        {
            if (frostedGlass == null)
            {
                ModelItem = null!;
            }
            ModelItem = frostedGlass;
        }

        /// <summary>
        /// OpenModal comes from the base class, and ModalType.Add selects its add mode.
        /// </summary>
        private async Task OnAddClicked()
        {
            await OpenModal(ModalType.Add);
        }

        private void CaptureGridHeader(object value)
        {
            GridHeader = (GridHeader)value;
        }

        private void CaptureGrid(object value)
        {
            Grid = (HxGrid<FrostedGlass>)value;
        }

        private void RenderColumns(RenderTreeBuilder columns)
        {
            columns.OpenComponent<HxGridColumn<FrostedGlass>>(17);
            columns.AddAttribute(18, "Id", "Id");
            columns.AddAttribute(19, "HeaderText", (string)Loc.Grid["Header_Id"]);
            // Text and sort key both go through Extensions.Selector with the property name "Id",
            // so the displayed value and the sort order match.
            columns.AddAttribute(20, "ItemTextSelector", (Func<FrostedGlass, string>)(i => Extensions.Selector(i, "Id", Loc)));
            columns.AddAttribute(21, "SortKeySelector", (Expression<Func<FrostedGlass, IComparable>>)(i => Extensions.Selector(i, "Id", Loc)));
            columns.AddAttribute(22, "SortString", "Id");
            // The Name column uses the negation of the same setting, so exactly one of the two
            // columns is the default sort.
            columns.AddAttribute(23, "IsDefaultSortColumn", Settings.Grid.SortById);
            columns.AddAttribute(24, "Visible", Settings.Grid.Id);
            columns.CloseComponent();
            columns.AddMarkupContent(25, "\n        ");

            columns.OpenComponent<HxGridColumn<FrostedGlass>>(26);
            columns.AddAttribute(27, "Id", "Name");
            columns.AddAttribute(28, "HeaderText", (string)Loc.Grid["Header_FrostedType"]);
            columns.AddAttribute(29, "SortString", "Name");
            columns.AddAttribute(30, "SortKeySelector", (Expression<Func<FrostedGlass, IComparable>>)(i => Extensions.Selector(i, "Name", Loc)));
            columns.AddAttribute(31, "IsDefaultSortColumn", !Settings.Grid.SortById);
            // Cell content is drawn by GridItem from the property name instead of through a text
            // selector.
            columns.AddAttribute(32, "ItemTemplate", (RenderFragment<FrostedGlass>)(i => cell =>
            {
                cell.OpenComponent<GridItem<FrostedGlass>>(33);
                cell.AddAttribute(34, "Item", i);
                cell.AddAttribute(35, "Property", "Name");
                cell.CloseComponent();
            }));
            columns.CloseComponent();
            columns.AddMarkupContent(36, "\n        ");

            columns.OpenComponent<HxGridColumn<FrostedGlass>>(37);
            columns.AddAttribute(38, "Id", "Price");
            columns.AddAttribute(39, "HeaderText", (string)Loc.Grid["Header_Price"]);
            columns.AddAttribute(40, "SortKeySelector", (Expression<Func<FrostedGlass, IComparable>>)(i => Extensions.Selector(i, "Price", Loc)));
            columns.AddAttribute(41, "SortString", "Price");
            columns.AddAttribute(42, "ItemTemplate", (RenderFragment<FrostedGlass>)(i => cell =>
            {
                // Only the selected row gets an editor; ValueChanged writes straight into i.Price,
                // so edits change the item in place before Save is clicked. ValueExpression
                // identifies the bound field for the input. The return keeps the plain div from
                // being rendered as well.
                if (ModelItem == i)
                {
                    cell.OpenComponent<HxInputNumber<float?>>(43);
                    cell.AddAttribute(44, "Value", i.Price);
                    cell.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => i.Price = value));
                    cell.AddAttribute(46, "ValueExpression", (Expression<Func<float?>>)(() => i.Price));
                    cell.CloseComponent();
                    return;
                }
                // Rows that are not selected show the stored price as read-only text.
                cell.OpenElement(47, "div");
                cell.AddContent(48, i.Price);
                cell.CloseElement();
            }));
            columns.CloseComponent();
            columns.AddMarkupContent(49, "\n        ");

            columns.OpenComponent<HxGridColumn<FrostedGlass>>(50);
            columns.AddAttribute(51, "Id", "Options");
            columns.AddAttribute(52, "HeaderText", (string)Loc.Grid["Header_Options"]);
            columns.AddAttribute(53, "Visible", Settings.Grid.Options.Visible);
            // The row is named context here, not i as in the other columns.
            columns.AddAttribute(54, "ItemTemplate", (RenderFragment<FrostedGlass>)(context => cell =>
            {
                cell.OpenComponent<GridOptions<FrostedGlass>>(55);
                cell.AddAttribute(56, "Item", context);
                cell.AddAttribute(57, "Settings", Settings);
                cell.AddAttribute(58, "ShouldCall", ShouldCall);
                // The lambda captures this row's context, so each row's save button saves its own
                // item.
                cell.AddAttribute(59, "SavePriceButtonClicked", EventCallback.Factory.Create(this, async () => await SavePriceItem(context)));
                cell.CloseComponent();
            }));
            columns.CloseComponent();
        }

        private void RenderEmptyDataTemplate(RenderTreeBuilder empty)
        {
            empty.OpenComponent<GridEmpty>(61);
            empty.AddAttribute(62, "Settings", Settings);
            // Passes the current search text so the empty-data view can show which query returned
            // no rows.
            empty.AddAttribute(63, "SearchQuery", Query.Item1);
            empty.CloseComponent();
        }
    }
}
