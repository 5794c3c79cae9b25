/*
 * Renders the list of all sales notes as a header, a paged and sortable grid, a footer and a modal
 * dialog. Shared state and callbacks such as OnQueryChanged, ViewDataProvider, OpenModal,
 * UpdateItem and DeleteItem come from the generic base class. Header events feed the query and
 * page size, and the grid pulls rows through the base data provider. Row option buttons route back
 * into the base update and delete methods. OnInitialized sets Component to SaleAll before the
 * first render, so every child receives that value.
 */
using System;
using System.Linq.Expressions;
using Data.Models;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.Localization;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Sales;

public class AllSales : GridComponent<NoteView, Note>
{
	/// <summary>
	/// Builds the tree by hand with RenderTreeBuilder. Blazor diffs renders by sequence number, so
	/// each number must stay fixed for its source position. The columns fragment uses 19 to 92,
	/// which sit between the grid's own numbers 18 and 93 so the order keeps rising.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenComponent<GridHeader>(0);
		builder.AddAttribute(1, "Component", Component);
		builder.AddAttribute(2, "Settings", Settings);
		// The header reports the query as a tuple. The first item is later passed to the empty
		// template as the search text.
		builder.AddAttribute(3, "Query", EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged));
		builder.AddAttribute(4, "ItemsPerPage", ItemsPerPage);
		builder.AddAttribute(5, "ItemsPerPageChanged", EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged));
		builder.AddAttribute(6, "IsSalesControl", IsSalesControl);
		builder.AddAttribute(7, "ShouldCall", ShouldCall);
		// The add button opens the shared modal in Add mode. The modal receives the current
		// ViewItem and ModalDialogType when it renders below.
		builder.AddAttribute(8, "AddClicked", EventCallback.Factory.Create(this, async () => await OpenModal(ModalType.Add)));
		// Component references are filled in only after this render, so GridHeader, Grid and
		// ModalDialog are null until the first render completes.
		builder.AddComponentReferenceCapture(9, value => GridHeader = (GridHeader)value);
		builder.CloseComponent();
		builder.AddMarkupContent(10, "\n\n");

		builder.OpenComponent<HxGrid<NoteView>>(11);
		builder.AddAttribute(12, "DataProvider", new GridDataProviderDelegate<NoteView>(ViewDataProvider));
		builder.AddAttribute(13, "SelectedDataItem", ViewItem);
		builder.AddAttribute(14, "SelectedDataItemChanged", EventCallback.Factory.Create<NoteView>(this, SelectedDataItemChanged));
		// The same ItemsPerPage value drives both the header selector and the grid page size. A
		// change raised by the header therefore reaches the grid on the next render.
		builder.AddAttribute(15, "PageSize", (int?)ItemsPerPage);
		builder.AddAttribute(16, "CurrentUserState", GridState);
		builder.AddAttribute(17, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
		builder.AddAttribute(18, "Columns", new RenderFragment(BuildColumns));
		// Rendered only when the data provider returns no rows. Passing the search text lets the
		// empty view tell "no sales" apart from "no match".
		builder.AddAttribute(93, "EmptyDataTemplate", new RenderFragment(emptyBuilder =>
		{
			emptyBuilder.OpenComponent<GridEmpty>(94);
			emptyBuilder.AddAttribute(95, "Component", Component);
			emptyBuilder.AddAttribute(96, "SearchQuery", Query.Item1);
			emptyBuilder.CloseComponent();
		}));
		builder.AddComponentReferenceCapture(97, value => Grid = (HxGrid<NoteView>)value);
		builder.CloseComponent();
		builder.AddMarkupContent(98, "\n\n");

		builder.OpenComponent<GridFooter>(99);
		builder.AddAttribute(100, "Component", Component);
		builder.AddAttribute(101, "IsVisible", true);
		builder.CloseComponent();
		builder.AddMarkupContent(102, "\n\n");

		builder.OpenComponent<ModalDialog<NoteView>>(103);
		builder.AddAttribute(104, "Item", ViewItem);
		builder.AddAttribute(105, "Type", ModalDialogType);
		builder.AddAttribute(106, "Component", Component);
		builder.AddComponentReferenceCapture(107, value => ModalDialog = (ModalDialog<NoteView>)value);
		builder.CloseComponent();
	}

	protected override void OnInitialized()
	{
		// Sets the shared Component value before the first render. The header, empty template,
		// footer, modal and option buttons all read this value.
		Component = Component.SaleAll;
	}

	/// <summary>
	/// Declares one HxGridColumn per field. Each sortable column pairs a SortString with a
	/// SortKeySelector.
	/// </summary>
	private void BuildColumns(RenderTreeBuilder builder)
	{
		builder.OpenComponent<HxGridColumn<NoteView>>(19);
		builder.AddAttribute(20, "Id", "Id");
		builder.AddAttribute(21, "HeaderText", (string)Loc.Grid["Header_Id"]);
		builder.AddAttribute(22, "ItemTextSelector", new Func<NoteView, string>(i => i.Id.ToString()));
		builder.AddAttribute(23, "SortKeySelector", (Expression<Func<NoteView, IComparable>>)(i => i.Id));
		builder.AddAttribute(24, "SortString", "Id");
		// Exactly one of Id and NoteNumber is the default sort column, because one takes SortById
		// and the other its negation. For example, true sorts by Id and false sorts by NoteNumber.
		builder.AddAttribute(25, "IsDefaultSortColumn", Settings.GridColumns.SortById);
		builder.AddAttribute(26, "Visible", Settings.GridColumns.Id);
		builder.CloseComponent();
		builder.AddMarkupContent(27, "\n        ");

		// No Visible attribute is set here, so the note number column is always shown, unlike Id,
		// Status and Options.
		builder.OpenComponent<HxGridColumn<NoteView>>(28);
		builder.AddAttribute(29, "Id", "NoteNumber");
		builder.AddAttribute(30, "HeaderText", (string)Loc.Grid["Header_NoteNumber"]);
		builder.AddAttribute(31, "ItemTextSelector", new Func<NoteView, string>(Selector));
		builder.AddAttribute(32, "SortString", "NoteNumber");
		builder.AddAttribute(33, "SortKeySelector", (Expression<Func<NoteView, IComparable>>)(i => i.NoteNumber));
		builder.AddAttribute(34, "IsDefaultSortColumn", !Settings.GridColumns.SortById);
		builder.CloseComponent();
		builder.AddMarkupContent(35, "\n        ");

		builder.OpenComponent<HxGridColumn<NoteView>>(36);
		builder.AddAttribute(37, "Id", "Date");
		builder.AddAttribute(38, "HeaderText", (string)Loc.Grid["Header_Date"]);
		builder.AddAttribute(39, "ItemTextSelector", new Func<NoteView, string>(DateSelector));
		builder.AddAttribute(40, "SortString", "Date");
		// Date, Customer and Process sort by the same Selector string that is displayed. Their
		// order is therefore the order of that localized text, not of any underlying value.
		builder.AddAttribute(41, "SortKeySelector", (Expression<Func<NoteView, IComparable>>)(i => i.Selector(SelectorType.Date, Loc)));
		builder.CloseComponent();
		builder.AddMarkupContent(42, "\n        ");

		builder.OpenComponent<HxGridColumn<NoteView>>(43);
		builder.AddAttribute(44, "Id", "Customer");
		builder.AddAttribute(45, "HeaderText", (string)Loc.Grid["Header_Customer"]);
		builder.AddAttribute(46, "ItemTextSelector", new Func<NoteView, string>(CustomerSelector));
		builder.AddAttribute(47, "SortString", "Customer");
		builder.AddAttribute(48, "SortKeySelector", (Expression<Func<NoteView, IComparable>>)(i => i.Selector(SelectorType.Customer, Loc)));
		builder.CloseComponent();
		builder.AddMarkupContent(49, "\n        ");

		builder.OpenComponent<HxGridColumn<NoteView>>(50);
		builder.AddAttribute(51, "Id", "Process");
		builder.AddAttribute(52, "HeaderText", (string)Loc.Grid["Header_Process"]);
		builder.AddAttribute(53, "ItemTextSelector", new Func<NoteView, string>(ProcessSelector));
		builder.AddAttribute(54, "SortString", "Process");
		builder.AddAttribute(55, "SortKeySelector", (Expression<Func<NoteView, IComparable>>)(i => i.Selector(SelectorType.Process, Loc)));
		builder.CloseComponent();
		builder.AddMarkupContent(56, "\n        ");

		builder.OpenComponent<HxGridColumn<NoteView>>(57);
		builder.AddAttribute(58, "Id", "Total");
		builder.AddAttribute(59, "HeaderText", (string)Loc.Grid["Header_Total"]);
		// Total and Balance are displayed as currency text but sort on the raw value. For example,
		// 100 sorts after 20, which plain text comparison would not give.
		builder.AddAttribute(60, "ItemTextSelector", new Func<NoteView, string>(i => i.Total.ToCurrency()));
		builder.AddAttribute(61, "SortString", "Total");
		builder.AddAttribute(62, "SortKeySelector", (Expression<Func<NoteView, IComparable>>)(i => i.Total));
		builder.CloseComponent();
		builder.AddMarkupContent(63, "\n        ");

		builder.OpenComponent<HxGridColumn<NoteView>>(64);
		builder.AddAttribute(65, "Id", "Balance");
		builder.AddAttribute(66, "HeaderText", (string)Loc.Grid["Header_Balance"]);
		builder.AddAttribute(67, "ItemTextSelector", new Func<NoteView, string>(i => i.Balance.ToCurrency()));
		builder.AddAttribute(68, "SortString", "Balance");
		builder.AddAttribute(69, "SortKeySelector", (Expression<Func<NoteView, IComparable>>)(i => i.Balance));
		builder.CloseComponent();
		builder.AddMarkupContent(70, "\n        ");

		builder.OpenComponent<HxGridColumn<NoteView>>(71);
		builder.AddAttribute(72, "Id", "IsActive");
		builder.AddAttribute(73, "HeaderText", (string)Loc.Grid["Header_Status"]);
		builder.AddAttribute(74, "SortString", "IsActive");
		builder.AddAttribute(75, "SortKeySelector", (Expression<Func<NoteView, IComparable>>)(i => i.IsActive));
		builder.AddAttribute(76, "Visible", Settings.GridColumns.Status);
		// Status has no ItemTextSelector. Each cell is drawn by GridStatus from the row's IsActive
		// flag.
		builder.AddAttribute(77, "ItemTemplate", new RenderFragment<NoteView>(context => statusBuilder =>
		{
			statusBuilder.OpenComponent<GridStatus>(78);
			statusBuilder.AddAttribute(79, "IsActive", context.IsActive);
			statusBuilder.CloseComponent();
		}));
		builder.CloseComponent();
		builder.AddMarkupContent(80, "\n        ");

		builder.OpenComponent<HxGridColumn<NoteView>>(81);
		builder.AddAttribute(82, "Id", "Options");
		builder.AddAttribute(83, "HeaderText", (string)Loc.Grid["Header_Options"]);
		builder.AddAttribute(84, "Visible", Settings.GridColumns.Options);
		// The options column has no sort key. Each cell builds its own GridOptions bound to that
		// row's context.
		builder.AddAttribute(85, "ItemTemplate", new RenderFragment<NoteView>(context => optionsBuilder =>
		{
			optionsBuilder.OpenComponent<GridOptions<NoteView>>(86);
			optionsBuilder.AddAttribute(87, "Item", context);
			optionsBuilder.AddAttribute(88, "Component", Component);
			optionsBuilder.AddAttribute(89, "IsSalesControl", IsSalesControl);
			optionsBuilder.AddAttribute(90, "ShouldCall", ShouldCall);
			// The lambdas capture context, so the update and delete buttons act on the row they
			// were rendered for.
			optionsBuilder.AddAttribute(91, "UpdateButtonClicked", EventCallback.Factory.Create(this, async () => await UpdateItem(context)));
			optionsBuilder.AddAttribute(92, "DeleteButtonClicked", EventCallback.Factory.Create(this, async () => await DeleteItem(context)));
			optionsBuilder.CloseComponent();
		}));
		builder.CloseComponent();
	}

	/// <summary>
	/// These four helpers fix a SelectorType and the localizer so they can be passed as
	/// Func&lt;NoteView, string&gt; delegates.
	/// </summary>
	private string Selector(NoteView i) => i.Selector(SelectorType.NoteNumber, Loc);

	private string DateSelector(NoteView i) => i.Selector(SelectorType.Date, Loc);

	private string CustomerSelector(NoteView i) => i.Selector(SelectorType.Customer, Loc);

	private string ProcessSelector(NoteView i) => i.Selector(SelectorType.Process, Loc);
}
