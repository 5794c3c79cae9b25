/*
 * Renders four picture cards for maquila price categories and one shared modal whose body is a
 * paged, sortable grid of MaquilaProcess rows. A card's button calls Redirect, which turns card
 * options 1–4 into ExternalItemSelected values 0–3 and opens the modal. That value then sets the
 * modal size, which columns are visible and which price headers appear. Selecting a row stores it
 * in ModelItem, and that row shows number inputs for its prices instead of text. The options
 * column saves a row through SavePriceItem.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Extensions;

namespace WebApp.Components.Price.Tabs
{
    /// <summary>
    /// Both type arguments are MaquilaProcess, so the edited ModelItem is one of the grid's own
    /// rows and can be compared with == inside the cell templates.
    /// </summary>
    public class MaquilaPrices : GridComponent<MaquilaProcess, MaquilaProcess>
    {
        //MODALS
        HxModal _modal1;

        protected override void BuildRenderTree(RenderTreeBuilder __builder)
        {
            __builder.OpenElement(0, "div");
            __builder.AddAttribute(1, "class", "row row-cols-6 row-cols-md-2 row-cols-lg-2 row-cols-xl-2 ");
            // Each card is wrapped in its own region keyed by the option number, so the sequence
            // numbers 0–15 repeated inside RenderCard do not clash between the four calls.
            RenderCard(__builder, "img/tempered/flatedge.png", "Canto Pulido", 1);
            RenderCard(__builder, "img/beveledge.png", "Bisel", 2);
            RenderCard(__builder, "img/tempered/seamededge.png", "Tumbado De Filo", 3);
            RenderCard(__builder, "img/prices.png", "Tipo de precios", 4);
            __builder.CloseElement();

            // Maps the selected category to a modal size: 2 gives Regular, 3 gives Small, and 0, 1
            // or any other value gives Large. For example, the fourth card sets 3, so the modal
            // opens Small.
            ModalSize size = ExternalItemSelected is 2
                ? ModalSize.Regular
                : ExternalItemSelected is 3 ? ModalSize.Small : ModalSize.Large;

            __builder.OpenComponent<HxModal>(2);
            __builder.AddAttribute(3, "Title", Loc.Modal["Modal1"].Value);
            __builder.AddAttribute(4, "ShowCloseButton", true);
            __builder.AddAttribute(5, "FooterCssClass", "d-flex justify-content-end");
            __builder.AddAttribute(6, "Size", size);
            // The grid is built through the modal's body template, so it is rebuilt each time the
            // modal renders its body with the current ExternalItemSelected.
            __builder.AddAttribute(7, "BodyTemplate", (RenderFragment)RenderGrid);
            __builder.AddComponentReferenceCapture(8, value => _modal1 = (HxModal)value);
            __builder.CloseComponent();
        }

        void RenderCard(RenderTreeBuilder builder, string imageSrc, string title, int option)
        {
            builder.OpenRegion(option);
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "col d-flex justify-content-center h-100");
            builder.OpenComponent<HxCard>(2);
            builder.AddAttribute(3, "ImageAlt", "...");
            builder.AddAttribute(4, "ImageSrc", imageSrc);
            builder.AddAttribute(5, "ImageHeight", 220);
            builder.AddAttribute(6, "CssClass", "w-100");
            builder.AddAttribute(7, "BodyTemplate", (RenderFragment)(body =>
            {
                body.OpenComponent<HxCardTitle>(8);
                body.AddAttribute(9, "ChildContent", (RenderFragment)(titleBuilder => titleBuilder.AddContent(10, title)));
                body.CloseComponent();
                body.OpenComponent<HxButton>(11);
                body.AddAttribute(12, "Color", ThemeColor.Primary);
                // The lambda captures this call's option, so each card's button redirects with its
                // own number rather than the last one rendered.
                body.AddAttribute(13, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await Redirect(option)));
                body.AddAttribute(14, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(15, "Abrir Tabla De Precios")));
                body.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
            builder.CloseRegion();
        }

        void RenderGrid(RenderTreeBuilder builder)
        {
            builder.OpenComponent<HxGrid<MaquilaProcess>>(0);
            // Selection is two-way: the grid shows ModelItem as selected and reports changes to
            // OnSelectedDataItemChanged, which writes ModelItem back.
            builder.AddAttribute(1, "SelectedDataItem", ModelItem);
            builder.AddAttribute(2, "SelectedDataItemChanged", EventCallback.Factory.Create<MaquilaProcess>(this, OnSelectedDataItemChanged));
            builder.AddAttribute(3, "DataProvider", (GridDataProviderDelegate<MaquilaProcess>)ModelDataProvider);
            builder.AddAttribute(4, "PageSize", ItemsPerPage);
            builder.AddAttribute(5, "CurrentUserState", GridState);
            builder.AddAttribute(6, "CurrentUserStateChanged", EventCallback.Factory.Create<GridUserState>(this, OnGridStateChanged));
            builder.AddAttribute(7, "Columns", (RenderFragment)RenderColumns);
            builder.AddAttribute(8, "EmptyDataTemplate", (RenderFragment)(empty =>
            {
                empty.OpenComponent<GridEmpty>(9);
                empty.AddAttribute(10, "Settings", Settings);
                // The first element of the Query tuple is passed to the empty-data template as its
                // search query.
                empty.AddAttribute(11, "SearchQuery", Query.Item1);
                empty.CloseComponent();
            }));
            // Keeps the rendered grid instance in Grid so other members can reach it after
            // rendering.
            builder.AddComponentReferenceCapture(12, value => Grid = (HxGrid<MaquilaProcess>)value);
            builder.CloseComponent();
        }

        void RenderColumns(RenderTreeBuilder builder)
        {
            // Thickness and Process are shown only for categories 0 and 1 (the first two cards)
            // and hidden for 2 and 3.
            bool showDetailColumns = !(ExternalItemSelected is 2 or 3);

            // The Id column is hidden but is the default sort column, so rows come ordered by Id
            // until the user picks another column.
            builder.OpenComponent<HxGridColumn<MaquilaProcess>>(0);
            builder.AddAttribute(1, "Id", "Id");
            builder.AddAttribute(2, "HeaderText", Loc.Grid["Header_Id"].Value);
            builder.AddAttribute(3, "ItemTextSelector", (Func<MaquilaProcess, string>)(i => i.Selector("Id", Loc)));
            builder.AddAttribute(4, "SortKeySelector", SortKey("Id"));
            builder.AddAttribute(5, "SortString", "Id");
            builder.AddAttribute(6, "IsDefaultSortColumn", true);
            builder.AddAttribute(7, "Visible", false);
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<MaquilaProcess>>(8);
            builder.AddAttribute(9, "Id", "Thickness");
            builder.AddAttribute(10, "HeaderText", Loc.Grid["Header_Thickness"].Value);
            builder.AddAttribute(11, "SortString", "Thickness");
            builder.AddAttribute(12, "SortKeySelector", SortKey("Thickness"));
            builder.AddAttribute(13, "IsDefaultSortColumn", false);
            builder.AddAttribute(14, "Visible", showDetailColumns);
            builder.AddAttribute(15, "ItemTemplate", GridItemTemplate("Thickness"));
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<MaquilaProcess>>(16);
            builder.AddAttribute(17, "Id", "Process");
            builder.AddAttribute(18, "HeaderText", Loc.Grid["Header_Process"].Value);
            builder.AddAttribute(19, "SortString", "Process");
            builder.AddAttribute(20, "SortKeySelector", SortKey("Process"));
            builder.AddAttribute(21, "Visible", showDetailColumns);
            builder.AddAttribute(22, "ItemTemplate", GridItemTemplate("Process"));
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<MaquilaProcess>>(23);
            builder.AddAttribute(24, "Id", "PriceOne");
            // Column visibility by category: 0 and 2 show only PriceOne, 1 shows only PriceTwo,
            // and 3 shows both. Only in category 3 do the two headers differ, using Header_Price1
            // and Header_Price2; otherwise the visible price column is headed Header_Price.
            builder.AddAttribute(25, "HeaderText", Loc.Grid[ExternalItemSelected is 3 ? "Header_Price1" : "Header_Price"].Value);
            builder.AddAttribute(26, "SortKeySelector", SortKey("PriceOne"));
            builder.AddAttribute(27, "SortString", "PriceOne");
            builder.AddAttribute(28, "Visible", !(ExternalItemSelected is 1));
            builder.AddAttribute(29, "ItemTemplate", (RenderFragment<MaquilaProcess>)(i => cell =>
            {
                // Only the selected row is editable. ValueChanged writes the new value straight
                // into the row object, and ValueExpression gives the input the field it is bound
                // to.
                if (ModelItem == i)
                {
                    cell.OpenComponent<HxInputNumber<float?>>(30);
                    cell.AddAttribute(31, "Value", i.PriceOne);
                    cell.AddAttribute(32, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => i.PriceOne = value));
                    cell.AddAttribute(33, "ValueExpression", (Expression<Func<float?>>)(() => i.PriceOne));
                    cell.CloseComponent();
                    // Returning here stops the read-only div from also being rendered for the
                    // edited row.
                    return;
                }

                cell.OpenElement(34, "div");
                cell.AddContent(35, i.PriceOne);
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<MaquilaProcess>>(36);
            builder.AddAttribute(37, "Id", "PriceTwo");
            builder.AddAttribute(38, "HeaderText", Loc.Grid[ExternalItemSelected is 3 ? "Header_Price2" : "Header_Price"].Value);
            builder.AddAttribute(39, "SortKeySelector", SortKey("PriceTwo"));
            builder.AddAttribute(40, "SortString", "PriceTwo");
            // PriceTwo is visible only for categories 1 and 3, which complements PriceOne's rule
            // above.
            builder.AddAttribute(41, "Visible", ExternalItemSelected is 1 or 3);
            builder.AddAttribute(42, "ItemTemplate", (RenderFragment<MaquilaProcess>)(i => cell =>
            {
                if (ModelItem == i)
                {
                    cell.OpenComponent<HxInputNumber<float?>>(43);
                    cell.AddAttribute(44, "Value", i.PriceTwo);
                    cell.AddAttribute(45, "ValueChanged", EventCallback.Factory.Create<float?>(this, value => i.PriceTwo = value));
                    cell.AddAttribute(46, "ValueExpression", (Expression<Func<float?>>)(() => i.PriceTwo));
                    cell.CloseComponent();
                    return;
                }

                cell.OpenElement(47, "div");
                cell.AddContent(48, i.PriceTwo);
                cell.CloseElement();
            }));
            builder.CloseComponent();

            builder.OpenComponent<HxGridColumn<MaquilaProcess>>(49);
            builder.AddAttribute(50, "Id", "Options");
            builder.AddAttribute(51, "HeaderText", Loc.Grid["Header_Options"].Value);
            builder.AddAttribute(52, "Visible", true);
            builder.AddAttribute(53, "ItemTemplate", (RenderFragment<MaquilaProcess>)(context => cell =>
            {
                cell.OpenComponent<GridOptions<MaquilaProcess>>(54);
                cell.AddAttribute(55, "Item", context);
                cell.AddAttribute(56, "Settings", Settings);
                cell.AddAttribute(57, "ShouldCall", ShouldCall);
                // The row is captured per cell, so the save acts on the row whose button was
                // clicked, not on ModelItem.
                cell.AddAttribute(58, "SavePriceButtonClicked", EventCallback.Factory.Create(this, async () => await SavePriceItem(context)));
                cell.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Builds a sort expression that orders rows by whatever Selector returns for the named
        /// property, using the localizer, so sorting goes through the same string-keyed lookup as
        /// the Id cell text.
        /// </summary>
        Expression<Func<MaquilaProcess, IComparable>> SortKey(string property)
        {
            return i => i.Selector(property, Loc);
        }

        /// <summary>
        /// Static because it uses only its arguments; each column gets a template that passes the
        /// row and property name to GridItem, with sequence numbers 0–2 reused per cell.
        /// </summary>
        static RenderFragment<MaquilaProcess> GridItemTemplate(string property)
        {
            return i => cell =>
            {
                cell.OpenComponent<GridItem<MaquilaProcess>>(0);
                cell.AddAttribute(1, "Item", i);
                cell.AddAttribute(2, "Property", property);
                cell.CloseComponent();
            };
        }

        /// <summary>
        /// Sets the category as option minus one before ShowAsync, so the modal renders with the
        /// right size and columns. An option outside 1–4 changes nothing and opens no modal.
        /// </summary>
        async Task Redirect(int option)
        {
            switch (option)
            {
                case 1:
                    ExternalItemSelected = 0;
                    await _modal1.ShowAsync();
                    break;
                case 2:
                    ExternalItemSelected = 1;
                    await _modal1.ShowAsync();
                    break;
                case 3:
                    ExternalItemSelected = 2;
                    await _modal1.ShowAsync();
                    break;
                case 4:
                    ExternalItemSelected = 3;
                    await _modal1.ShowAsync();
                    break;
            }
        }

        /// <summary>
        /// A null argument means the grid was deselected. ModelItem then ends up null and no row
        /// shows price inputs; any other value puts that row into edit mode.
        /// </summary>
        void OnSelectedDataItemChanged(MaquilaProcess maquilaProcess)
        {
            if (maquilaProcess == null)
            {
                ModelItem = null;
            }

            ModelItem = maquilaProcess;
        }
    }
}
