/*
 * Builds the markup for a tab that lists statement rows with search, paging, sorting and an
 * add/edit dialog. A GridHeader sends search text and page-size changes to handlers outside this
 * class, and raises add and print requests. The HxGrid reads its rows through ViewDataProvider,
 * and its selection, page size and paging/sorting state are bound two-way to shared fields. The
 * HxModal wraps an EditForm bound to ModelItem, and a valid submit calls Save. The render writes
 * the header, grid, modal and print dialog into fields, so code that opens the modal or prints
 * only works after the first render has finished.
 */
using Data.Models;
using Data.Views;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Shared.ModalTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Statement.Tabs
{
    /// <summary>
    /// Holds no fields or handlers of its own; everything the markup uses is declared outside this
    /// class, including Settings, Loc, ModelItem, Query, ItemsPerPage, ShouldCall and the handlers.
    /// StatementView is the row type the grid displays, and Data.Models.Statement is the type
    /// behind the editable ModelItem.
    /// </summary>
    public class IncomeStatementGeneral : GridComponent<StatementView, Data.Models.Statement>
    {
        /// <summary>
        /// The first integer in each builder call is a sequence number that Blazor uses to match
        /// frames between renders. They run from 0 to 151 in source order, and each is used only
        /// once. When you add or move markup, keep them as unique constants in that order, not
        /// computed values, or diffing can reuse the wrong frames.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            {
                // The header is the only place in this tab where the user can search, change page
                // size, add a row or print.
                __builder.OpenComponent<GridHeader>(0);
                __builder.AddAttribute(1, "Settings", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                // The header reports the query as a pair of strings. The empty-data template
                // further down displays only the first string of the shared Query pair, so the
                // search text should be kept there.
                __builder.AddAttribute(2, "Query", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<(string, string)>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<(string, string)>(this, OnQueryChanged)));
                // ItemsPerPage is also passed to the grid's PageSize. When the header changes it,
                // OnItemsPerPageChanged must update this shared value so that both components
                // re-render with the same size.
                __builder.AddAttribute(3, "ItemsPerPage", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(ItemsPerPage));
                __builder.AddAttribute(4, "ItemsPerPageChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, OnItemsPerPageChanged)));
                __builder.AddAttribute(5, "ShouldCall", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShouldCall));
                // The Add button always opens the dialog in ModalType.Add. The modal title is
                // later built from the current ModalType, so this argument decides which title the
                // dialog shows.
                __builder.AddAttribute(6, "AddClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async () => await OpenModal(ModalType.Add))));
                // Print has no dialog markup of its own here. The PrintDialog rendered at the end
                // is reachable only through the field captured for it.
                __builder.AddAttribute(7, "PrintClicked", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create(this, async () => await PrintPdf())));
                // The reference is assigned once the component has been rendered, so GridHeader is
                // null before the first render has completed.
                __builder.AddComponentReferenceCapture(8, (__value) =>
                {
                    GridHeader = (GridHeader)__value;
                }
                );
                __builder.CloseComponent();
            }
            // Whitespace-only markup between the components; it has no effect on behaviour.
            __builder.AddMarkupContent(9, "\n\n");

            {
                // The grid is typed to the StatementView rows, while the dialog below edits a
                // separate Statement model. Moving data from a selected row into ModelItem happens
                // outside this markup.
                __builder.OpenComponent<HxGrid<StatementView>>(10);
                // HxGrid requests each page through this delegate, passing the current paging and
                // sorting, so ViewDataProvider must apply that request itself rather than return
                // every row.
                __builder.AddAttribute(11, "DataProvider", (GridDataProviderDelegate<StatementView>)(ViewDataProvider));
                // Selection is bound two-way. SelectedDataItemChanged has to store the new row
                // back into ViewItem, or the highlighted row falls back to the old value on the
                // next render.
                __builder.AddAttribute(12, "SelectedDataItem", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.StatementView>(ViewItem));
                __builder.AddAttribute(13, "SelectedDataItemChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<Data.Views.StatementView>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<Data.Views.StatementView>(this, SelectedDataItemChanged)));
                // PageSize is nullable on the grid, but an int is always passed here, so the grid
                // always pages.
                __builder.AddAttribute(14, "PageSize", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(ItemsPerPage));
                // GridUserState holds the grid's current page and sort. Passing GridState in and
                // receiving changes through OnGridStateChanged lets the surrounding code keep or
                // restore that position.
                __builder.AddAttribute(15, "CurrentUserState", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<GridUserState>(GridState));
                __builder.AddAttribute(16, "CurrentUserStateChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<GridUserState>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged)));
                // The column template defines five columns. Each one uses the same name for its
                // Id, its SortString, the Selector argument and the GridItem Property, so renaming
                // a column means changing all four together.
                __builder.AddAttribute(17, "Columns", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {

                    {
                        // The Id column.
                        __builder2.OpenComponent<HxGridColumn<StatementView>>(18);
                        __builder2.AddAttribute(19, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Id"));
                        __builder2.AddAttribute(20, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Id"]));
                        __builder2.AddAttribute(21, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Id"));
                        // The sort key comes from Selector called with the column name and the
                        // localizer. Grid sorting therefore orders rows by whatever that method
                        // returns for "Id", not necessarily by the raw property.
                        __builder2.AddAttribute(22, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.StatementView, System.IComparable>>>((i => i.Selector("Id", Loc))));
                        // Settings.Grid.SortById chooses the default sort. When it is true, this
                        // Id column is the default; the Date column receives the negation, so
                        // exactly one of the two is the default. For example, false makes Date the
                        // default and leaves Id unsorted at first.
                        __builder2.AddAttribute(23, "IsDefaultSortColumn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(Settings.Grid.SortById));
                        // Each cell is drawn by GridItem, which receives the whole row and the
                        // property name, so formatting for each column lives in that component
                        // rather than here.
                        __builder2.AddAttribute(24, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<StatementView>)((StatementView i) => (__builder3) =>
                        {
                            {
                                __builder3.OpenComponent<GridItem<StatementView>>(25);
                                __builder3.AddAttribute(26, "Item", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.StatementView>(i));
                                __builder3.AddAttribute(27, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Id"));
                                __builder3.CloseComponent();
                            }
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    // Whitespace between columns, with no effect on layout.
                    __builder2.AddMarkupContent(28, "\n        ");

                    {
                        // The Date column, built the same way as the Id column.
                        __builder2.OpenComponent<HxGridColumn<StatementView>>(29);
                        __builder2.AddAttribute(30, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
                        __builder2.AddAttribute(31, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Date"]));
                        __builder2.AddAttribute(32, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
                        __builder2.AddAttribute(33, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.StatementView, System.IComparable>>>((i => i.Selector("Date", Loc))));
                        // The negation pairs with the Id column, so changing SortById changes
                        // which of the two starts sorted.
                        __builder2.AddAttribute(34, "IsDefaultSortColumn", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(!Settings.Grid.SortById));
                        __builder2.AddAttribute(35, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<StatementView>)((StatementView i) => (__builder3) =>
                        {
                            {
                                __builder3.OpenComponent<GridItem<StatementView>>(36);
                                __builder3.AddAttribute(37, "Item", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.StatementView>(i));
                                __builder3.AddAttribute(38, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Date"));
                                __builder3.CloseComponent();
                            }
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    __builder2.AddMarkupContent(39, "\n        ");

                    {
                        // The Concept column. Neither it nor the Total and Annotations columns
                        // sets IsDefaultSortColumn, so they sort only when the user picks them.
                        __builder2.OpenComponent<HxGridColumn<StatementView>>(40);
                        __builder2.AddAttribute(41, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Concept"));
                        __builder2.AddAttribute(42, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Concept"]));
                        __builder2.AddAttribute(43, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Concept"));
                        __builder2.AddAttribute(44, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.StatementView, System.IComparable>>>((i => i.Selector("Concept", Loc))));
                        __builder2.AddAttribute(45, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<StatementView>)((StatementView i) => (__builder3) =>
                        {
                            {
                                __builder3.OpenComponent<GridItem<StatementView>>(46);
                                __builder3.AddAttribute(47, "Item", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.StatementView>(i));
                                __builder3.AddAttribute(48, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Concept"));
                                __builder3.CloseComponent();
                            }
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    __builder2.AddMarkupContent(49, "\n        ");

                    {
                        // The Total column sorts on Selector("Total", Loc), in the same way as the
                        // other columns.
                        __builder2.OpenComponent<HxGridColumn<StatementView>>(50);
                        __builder2.AddAttribute(51, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
                        __builder2.AddAttribute(52, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Total"]));
                        __builder2.AddAttribute(53, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
                        __builder2.AddAttribute(54, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.StatementView, System.IComparable>>>((i => i.Selector("Total", Loc))));
                        __builder2.AddAttribute(55, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<StatementView>)((StatementView i) => (__builder3) =>
                        {
                            {
                                __builder3.OpenComponent<GridItem<StatementView>>(56);
                                __builder3.AddAttribute(57, "Item", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.StatementView>(i));
                                __builder3.AddAttribute(58, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Total"));
                                __builder3.CloseComponent();
                            }
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                    __builder2.AddMarkupContent(59, "\n        ");

                    {
                        // The Annotations column is the last of the five.
                        __builder2.OpenComponent<HxGridColumn<StatementView>>(60);
                        __builder2.AddAttribute(61, "Id", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Annotations"));
                        __builder2.AddAttribute(62, "HeaderText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Annotations"]));
                        __builder2.AddAttribute(63, "SortString", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Annotations"));
                        __builder2.AddAttribute(64, "SortKeySelector", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<Data.Views.StatementView, System.IComparable>>>((i => i.Selector("Annotations", Loc))));
                        __builder2.AddAttribute(65, "ItemTemplate", (Microsoft.AspNetCore.Components.RenderFragment<StatementView>)((StatementView i) => (__builder3) =>
                        {
                            {
                                __builder3.OpenComponent<GridItem<StatementView>>(66);
                                __builder3.AddAttribute(67, "Item", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Data.Views.StatementView>(i));
                                __builder3.AddAttribute(68, "Property", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>("Annotations"));
                                __builder3.CloseComponent();
                            }
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                }
                ));
                // Shown when the provider returns no rows. It receives the current search text, so
                // the message can show which query matched nothing.
                __builder.AddAttribute(69, "EmptyDataTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    {
                        __builder2.OpenComponent<GridEmpty>(70);
                        __builder2.AddAttribute(71, "Settings", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                        // Only the first element of Query is shown here; the second element of the
                        // pair is not used by this template.
                        __builder2.AddAttribute(72, "SearchQuery", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Query.Item1));
                        __builder2.CloseComponent();
                    }
                }
                ));
                // Grid is null until the first render completes. After that, code that refreshes
                // the data needs this reference.
                __builder.AddComponentReferenceCapture(73, (__value) =>
                {
                    Grid = (HxGrid<StatementView>)__value;
                }
                );
                __builder.CloseComponent();
            }

            __builder.AddMarkupContent(74, "\n\n\n");

            {
                // The modal is declared here but starts closed. Opening and closing go through the
                // Modal reference captured at its end.
                __builder.OpenComponent<HxModal>(75);
                // The title is recomputed on every render from ModalType, so setting ModalType
                // before opening the modal decides the heading, for example ModalType.Add from the
                // header button.
                __builder.AddAttribute(76, "Title", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Settings.Component.ModalTitle(ModalType, Loc)));
                __builder.AddAttribute(77, "DialogCssClass", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ModalCss));
                // The close button is shown only when ShouldCall is true, the same flag passed to
                // the header and the footer.
                __builder.AddAttribute(78, "ShowCloseButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(ShouldCall));
                __builder.AddAttribute(79, "Size", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<ModalSize?>(ModalSize.Large));
                __builder.AddAttribute(80, "BodyTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    {
                        // The form edits ModelItem directly through the two-way bindings below, so
                        // changes reach the model before Save runs. Cancelling does not undo them
                        // unless other code replaces ModelItem.
                        __builder2.OpenComponent<EditForm>(81);
                        __builder2.AddAttribute(82, "Model", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<object>(ModelItem));
                        // OnValidSubmit runs only after validation succeeds. The EditContext
                        // argument is ignored, and Save reads ModelItem instead.
                        __builder2.AddAttribute(83, "OnValidSubmit", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<EditContext>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<EditContext>(this, async () => await Save())));
                        // EditFormAttributes are passed to the form element as extra HTML
                        // attributes. This is how a submit button outside the form, such as one in
                        // the footer, can target it.
                        __builder2.AddAttribute(84, "AdditionalAttributes", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IReadOnlyDictionary<string, object>>(EditFormAttributes));
                        __builder2.AddAttribute(85, "ChildContent", (Microsoft.AspNetCore.Components.RenderFragment<EditContext>)((EditContext context) => (__builder3) =>
                        {
                            {
                                // Runs the data-annotation rules declared on the model type.
                                // Without it, OnValidSubmit would fire with no attribute checks at
                                // all.
                                __builder3.OpenComponent<DataAnnotationsValidator>(86);
                                __builder3.CloseComponent();
                            }
                            __builder3.AddMarkupContent(87, "\n            ");

                            {
                                // Each row's column classes add up to the 12-column Bootstrap
                                // grid: 3 plus 9 here, 6 plus 6 next, and 12 last.
                                __builder3.OpenElement(88, "div");
                                __builder3.AddAttribute(89, "class", "row");

                                {
                                    __builder3.OpenElement(90, "div");
                                    __builder3.AddAttribute(91, "class", "col-3");

                                    {
                                        // The Id is shown read-only: Enabled is false, so the user
                                        // cannot change it even though the binding is two-way.
                                        __builder3.OpenComponent<HxInputNumber<int>>(92);
                                        __builder3.AddAttribute(93, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Id"]));
                                        __builder3.AddAttribute(94, "Enabled", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(false));
                                        __builder3.AddAttribute(95, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int>(ModelItem.Id));
                                        // The ValueChanged callback writes the edited value
                                        // straight into the model property. Every input below uses
                                        // the same pattern for its own field.
                                        __builder3.AddAttribute(96, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Id = __value, ModelItem.Id))));
                                        // The ValueExpression tells the form which model property
                                        // this input stands for, so validation messages and CSS
                                        // states attach to the right field.
                                        __builder3.AddAttribute(97, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<int>>>(() => ModelItem.Id));
                                        __builder3.CloseComponent();
                                    }
                                    __builder3.CloseElement();
                                }
                                __builder3.AddMarkupContent(98, " \n                ");

                                {
                                    __builder3.OpenElement(99, "div");
                                    __builder3.AddAttribute(100, "class", "col-9");

                                    {
                                        // The select's value type is int?, while its items are
                                        // key/value pairs. The stored Concept is therefore the
                                        // integer key, and the localized text is only used for
                                        // display.
                                        __builder3.OpenComponent<HxSelect<int?, System.Collections.Generic.KeyValuePair<int, string>>>(101);
                                        __builder3.AddAttribute(102, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Concept"]));
                                        // The options are built from the StatementConcept enum
                                        // through ToCollection with the localizer. Adding an enum
                                        // member adds an option here without any change to this
                                        // markup.
                                        __builder3.AddAttribute(103, "Data", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<int, string>>>(WebApp.Support.Extensions.Extensions.ToCollection<WebApp.Support.Enums.StatementConcept>(Loc)));
                                        // The localized text of each pair is shown as the option
                                        // label.
                                        __builder3.AddAttribute(104, "TextSelector", new System.Func<System.Collections.Generic.KeyValuePair<int, string>, string>((System.Collections.Generic.KeyValuePair<int, string> i) => i.Value));
                                        __builder3.AddAttribute(105, "ValueSelector", new System.Func<System.Collections.Generic.KeyValuePair<int, string>, int?>((System.Collections.Generic.KeyValuePair<int, string> i) => i.Key));
                                        // Nullable adds an empty choice labelled with
                                        // Select_NullItem, so Concept can be set back to null.
                                        // NullDataText is what the select shows when it has no
                                        // data.
                                        __builder3.AddAttribute(106, "Nullable", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(true));
                                        // AutoSort is off, so options keep the order that
                                        // ToCollection returns instead of being sorted
                                        // alphabetically by their localized text.
                                        __builder3.AddAttribute(107, "AutoSort", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(false));
                                        __builder3.AddAttribute(108, "NullText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Select_NullItem"]));
                                        __builder3.AddAttribute(109, "NullDataText", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Select_NullData"]));
                                        // A null Concept selects the empty choice, which is how a
                                        // new record starts unless it is filled in elsewhere.
                                        __builder3.AddAttribute(110, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<int?>(ModelItem.Concept));
                                        __builder3.AddAttribute(111, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<int?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<int?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Concept = __value, ModelItem.Concept))));
                                        __builder3.AddAttribute(112, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<int?>>>(() => ModelItem.Concept));
                                        __builder3.CloseComponent();
                                    }
                                    __builder3.CloseElement();
                                }
                                __builder3.CloseElement();
                            }
                            __builder3.AddMarkupContent(113, "\n            ");

                            {
                                __builder3.OpenElement(114, "div");
                                __builder3.AddAttribute(115, "class", "row");

                                {
                                    __builder3.OpenElement(116, "div");
                                    __builder3.AddAttribute(117, "class", "col-6");

                                    {
                                        // Total is a nullable float, so clearing the box stores
                                        // null rather than zero.
                                        __builder3.OpenComponent<HxInputNumber<float?>>(118);
                                        __builder3.AddAttribute(119, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Quantity"]));
                                        // The dollar sign is fixed display text in front of the
                                        // input; it is not stored in Total.
                                        __builder3.AddAttribute(120, "InputGroupStartText", "$");
                                        __builder3.AddAttribute(121, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<float?>(ModelItem.Total));
                                        __builder3.AddAttribute(122, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<float?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<float?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Total = __value, ModelItem.Total))));
                                        __builder3.AddAttribute(123, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<float?>>>(() => ModelItem.Total));
                                        __builder3.CloseComponent();
                                    }
                                    __builder3.CloseElement();
                                }
                                __builder3.AddMarkupContent(124, "\n\n                ");

                                {
                                    __builder3.OpenElement(125, "div");
                                    __builder3.AddAttribute(126, "class", "col-6");

                                    {
                                        // Date is bound as a nullable DateTime.
                                        __builder3.OpenComponent<HxInputDate<System.DateTime?>>(127);
                                        __builder3.AddAttribute(128, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Date"]));
                                        // The clear button is hidden, so the picker offers no
                                        // one-click way to reset Date to null even though the type
                                        // allows it.
                                        __builder3.AddAttribute(129, "ShowClearButton", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool?>(false));
                                        __builder3.AddAttribute(130, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.DateTime?>(ModelItem.Date));
                                        __builder3.AddAttribute(131, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<System.DateTime?>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<System.DateTime?>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Date = __value, ModelItem.Date))));
                                        __builder3.AddAttribute(132, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<System.DateTime?>>>(() => ModelItem.Date));
                                        __builder3.CloseComponent();
                                    }
                                    __builder3.CloseElement();
                                }
                                __builder3.CloseElement();
                            }
                            __builder3.AddMarkupContent(133, "\n            ");

                            {
                                __builder3.OpenElement(134, "div");
                                __builder3.AddAttribute(135, "class", "row");

                                {
                                    __builder3.OpenElement(136, "div");
                                    __builder3.AddAttribute(137, "class", "col-12");

                                    {
                                        // Annotations is free text bound to a string, and it takes
                                        // the full width of the last row.
                                        __builder3.OpenComponent<HxInputTextArea>(138);
                                        __builder3.AddAttribute(139, "Label", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(Loc.Form["Label_Annotations"]));
                                        __builder3.AddAttribute(140, "Value", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<string>(ModelItem.Annotations));
                                        __builder3.AddAttribute(141, "ValueChanged", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<Microsoft.AspNetCore.Components.EventCallback<string>>(Microsoft.AspNetCore.Components.EventCallback.Factory.Create<string>(this, Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.CreateInferredEventCallback(this, __value => ModelItem.Annotations = __value, ModelItem.Annotations))));
                                        __builder3.AddAttribute(142, "ValueExpression", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<System.Linq.Expressions.Expression<System.Func<string>>>(() => ModelItem.Annotations));
                                        __builder3.CloseComponent();
                                    }
                                    __builder3.CloseElement();
                                }
                                __builder3.CloseElement();
                            }
                        }
                        ));
                        __builder2.CloseComponent();
                    }
                }
                ));
                // The footer receives the same Settings and ShouldCall as the header.
                __builder.AddAttribute(143, "FooterTemplate", (Microsoft.AspNetCore.Components.RenderFragment)((__builder2) =>
                {
                    {
                        __builder2.OpenComponent<ModalFooter>(144);
                        __builder2.AddAttribute(145, "Settings", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<WebApp.Support.Components.Settings.ComponentSettings>(Settings));
                        __builder2.AddAttribute(146, "ShouldCall", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(ShouldCall));
                        // HasHelp is always true for this dialog.
                        __builder2.AddAttribute(147, "HasHelp", Microsoft.AspNetCore.Components.CompilerServices.RuntimeHelpers.TypeCheck<bool>(true));
                        __builder2.CloseComponent();
                    }
                }
                ));
                // Modal is null until the first render completes.
                __builder.AddComponentReferenceCapture(148, (__value) =>
                {
                    Modal = (HxModal)__value;
                }
                );
                __builder.CloseComponent();
            }

            __builder.AddMarkupContent(149, "\n\n");

            {
                // The print dialog is rendered with no parameters, so anything it displays has to
                // be supplied through the PrintDialog reference captured below.
                __builder.OpenComponent<PrintDialog>(150);
                // The PrintDialog field is filled only after render, so PrintPdf must not run
                // before the component has rendered once.
                __builder.AddComponentReferenceCapture(151, (__value) =>
                {
                    PrintDialog = (PrintDialog)__value;
                }
                );
                __builder.CloseComponent();
            }
        }
    }
}
