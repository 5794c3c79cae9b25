/*
 * Builds the app's navigation sidebar for signed-in users as a hand-written Blazor render tree. It
 * is an HxSidebar with a localized brand header, role-gated menu groups and links, and a footer
 * that shows the branch office. Each group, and many child links, sits in its own AuthorizeView,
 * so the role set built by Functions.UserRole.ToList decides visibility entry by entry. The
 * collapsed flag `_collapsed` is shared state: the sidebar's CollapsedChanged callback updates and
 * persists it, the first render restores it after a delay, and OpenSidebar/CloseSidebar set it
 * without persisting. OnInitialized resolves the branch office once into `_databaseId`, and the
 * footer reads it on every render.
 */
using System.Net.Http.Json;
using Havit.Blazor.Components.Web;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.JSInterop;
using WebApp.Localization.Di;
using WebApp.Services.Utility;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Functions;
using ILocalStorage = WebApp.Support.Storage.ILocalStorage;

namespace WebApp.Shared.SidebarTemplates
{
    /// <summary>
    /// Plain ComponentBase with a BuildRenderTree override instead of Razor markup. Every sequence
    /// number below is a hard-coded literal. The renderer matches frames between renders by these
    /// numbers, so new entries need their own constant numbers, in ascending source order, and must
    /// never use computed ones.
    /// </summary>
    public class Sidebar : ComponentBase
    {
        /// <summary>
        /// True means the sidebar is shown collapsed. It starts false, so the first render is
        /// expanded until OnAfterRenderAsync restores the saved value. It is passed to HxSidebar as
        /// Collapsed and also hides the footer's branch label.
        /// </summary>
        private bool _collapsed;
        /// <summary>
        /// Integer form of the branch office, set once in OnInitialized. It is passed back to
        /// UtilityService.GetBranchOffice to get the text shown in the footer label and used in the
        /// tooltip key argument.
        /// </summary>
        private int _databaseId;

        /// <summary>
        /// SidebarContainer's markup still hands over the templates of an older sidebar wrapper
        /// (header, items, footer); this component builds the same menu itself, so they are taken
        /// and not rendered.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> OlderTemplates { get; set; }

        /// <summary>
        /// Supplies the branch office twice: once by a bool argument in OnInitialized, and once as
        /// display text from `_databaseId` in the footer and tooltip.
        /// </summary>
        [Inject]
        private IUtilityService UtilityService { get; set; }

        /// <summary>
        /// Source of every sidebar text, looked up by key through Loc.Sidebar. The tooltip also
        /// uses its two-argument indexer.
        /// </summary>
        [Inject]
        private ILocalizer Loc { get; set; }

        /// <summary>
        /// Holds the persisted collapsed flag under the key "sidebar_collapsed". It is written only
        /// by OnCollapseChanged and read only on first render.
        /// </summary>
        [Inject]
        private ILocalStorage LocalStorage { get; set; }

        /// <summary>
        /// The whole tree is rebuilt on every render, so the role checks, localized texts, tooltip
        /// and footer label are all re-evaluated each time the component renders.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Only the Authorized fragment is supplied and no Roles or Policy are set. Users who
            // are not authenticated, or whose state is still being resolved, therefore get no
            // sidebar at all.
            builder.OpenComponent<AuthorizeView>(0);
            // The AuthenticationState context is not used here. Role checks are left to the nested
            // AuthorizeView components.
            builder.AddAttribute(1, "Authorized", (RenderFragment<AuthenticationState>)(context => sidebarBuilder =>
            {
                sidebarBuilder.OpenComponent<HxSidebar>(2);
                // Bound one way from `_collapsed`. The component's own state only changes through
                // OnCollapseChanged, SetCollapsed or the first-render restore.
                sidebarBuilder.AddAttribute(3, "Collapsed", _collapsed);
                // Created with this component as receiver, so after OnCollapseChanged runs, Blazor
                // re-renders this component without an explicit StateHasChanged.
                sidebarBuilder.AddAttribute<bool>(4, "CollapsedChanged", EventCallback.Factory.Create<bool>(this, OnCollapseChanged));
                // False asks HxSidebar to keep at most one group expanded at a time.
                sidebarBuilder.AddAttribute(5, "MultipleItemsExpansion", false);
                // Bootstrap's sticky-md-top keeps the sidebar pinned to the top of the viewport on
                // medium and wider screens.
                sidebarBuilder.AddAttribute(6, "CssClass", "sticky-md-top");
                sidebarBuilder.AddAttribute(7, "HeaderTemplate", (RenderFragment)(headerBuilder =>
                {
                    headerBuilder.OpenComponent<HxSidebarBrand>(8);
                    // Two localized brand texts are passed: the full name and a short form that
                    // HxSidebarBrand can use in the narrow, collapsed layout.
                    headerBuilder.AddAttribute(9, "BrandName", (string)Loc.Sidebar["BrandName"]);
                    headerBuilder.AddAttribute(10, "BrandNameShort", (string)Loc.Sidebar["BrandName_Short"]);
                    headerBuilder.CloseComponent();
                }));
                // Menu groups are emitted in a fixed order. Each group is a top-level
                // AuthorizeView wrapping one HxSidebarItem, either a plain link with Href or a
                // parent whose ChildContent holds the sub-links.
                sidebarBuilder.AddAttribute(11, "ItemsTemplate", (RenderFragment)(itemsBuilder =>
                {
                    // Sale
                    itemsBuilder.OpenComponent<AuthorizeView>(12);
                    // The group gate and each child's gate are evaluated on their own. In this
                    // group only Sale_All has its own gate, so Sale_Control is visible to anyone
                    // who can see the group.
                    itemsBuilder.AddAttribute(13, "Roles", Functions.UserRole.ToList(true, new[] { UserRole.Operation }));
                    itemsBuilder.AddAttribute(14, "Authorized", (RenderFragment<AuthenticationState>)(ctx => groupBuilder =>
                    {
                        groupBuilder.OpenComponent<HxSidebarItem>(15);
                        groupBuilder.AddAttribute(16, "Text", (string)Loc.Sidebar["Sale"]);
                        groupBuilder.AddAttribute(17, "Icon", BootstrapIcon.BarChartLine);
                        groupBuilder.AddAttribute(18, "ChildContent", (RenderFragment)(childBuilder =>
                        {
                            childBuilder.OpenComponent<AuthorizeView>(19);
                            childBuilder.AddAttribute(20, "Roles", Functions.UserRole.ToList(true, new[] { UserRole.Operation }));
                            childBuilder.AddAttribute(21, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(22);
                                subItemBuilder.AddAttribute(23, "Text", (string)Loc.Sidebar["Sale_All"]);
                                subItemBuilder.AddAttribute(24, "Icon", BootstrapIcon.GraphUp);
                                // NavigationPath values are turned into URLs by ToUrl with a null
                                // argument, the same way for every link in this sidebar.
                                subItemBuilder.AddAttribute(25, "Href", NavigationPath.SaleAll.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                            // Whitespace text between sibling items mirrors Razor output. It only
                            // affects spacing in the generated DOM, not behaviour.
                            childBuilder.AddMarkupContent(26, "\n                            ");
                            childBuilder.OpenComponent<HxSidebarItem>(27);
                            childBuilder.AddAttribute(28, "Text", (string)Loc.Sidebar["Sale_Control"]);
                            childBuilder.AddAttribute(29, "Icon", BootstrapIcon.Map);
                            childBuilder.AddAttribute(30, "Href", NavigationPath.SaleControl.ToUrl(null));
                            childBuilder.CloseComponent();
                        }));
                        groupBuilder.CloseComponent();
                    }));
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(31, "\n                ");

                    // Statement
                    itemsBuilder.OpenComponent<AuthorizeView>(32);
                    // Single-link group: the item has an Href and no ChildContent, so it navigates
                    // directly instead of expanding.
                    itemsBuilder.AddAttribute(33, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration, UserRole.Accounting }));
                    itemsBuilder.AddAttribute(34, "Authorized", (RenderFragment<AuthenticationState>)(ctx => groupBuilder =>
                    {
                        groupBuilder.OpenComponent<HxSidebarItem>(35);
                        groupBuilder.AddAttribute(36, "Text", (string)Loc.Sidebar["Statement_IncomeStatement"]);
                        groupBuilder.AddAttribute(37, "Icon", BootstrapIcon.GraphUpArrow);
                        groupBuilder.AddAttribute(38, "Href", NavigationPath.StatementIncomeStatement.ToUrl(null));
                        groupBuilder.CloseComponent();
                    }));
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(39, "\n                ");

                    // Order
                    itemsBuilder.OpenComponent<AuthorizeView>(40);
                    // Worked case for the nested gates: the group passes Administration, Operation
                    // and Warehouse, Order_Process passes Administration and Operation, and
                    // Order_GlassFitting passes Administration and Warehouse. A user who matches
                    // only Warehouse therefore sees the Order group with just the glass fitting
                    // link.
                    itemsBuilder.AddAttribute(41, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration, UserRole.Operation, UserRole.Warehouse }));
                    itemsBuilder.AddAttribute(42, "Authorized", (RenderFragment<AuthenticationState>)(ctx => groupBuilder =>
                    {
                        groupBuilder.OpenComponent<HxSidebarItem>(43);
                        groupBuilder.AddAttribute(44, "Text", (string)Loc.Sidebar["Order"]);
                        groupBuilder.AddAttribute(45, "Icon", BootstrapIcon.Calendar);
                        groupBuilder.AddAttribute(46, "ChildContent", (RenderFragment)(childBuilder =>
                        {
                            childBuilder.OpenComponent<AuthorizeView>(47);
                            childBuilder.AddAttribute(48, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration, UserRole.Operation }));
                            childBuilder.AddAttribute(49, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(50);
                                subItemBuilder.AddAttribute(51, "Text", (string)Loc.Sidebar["Order_Process"]);
                                subItemBuilder.AddAttribute(52, "Icon", BootstrapIcon.ArrowRepeat);
                                subItemBuilder.AddAttribute(53, "Href", NavigationPath.OrderProcess.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(54, "\n                            ");
                            childBuilder.OpenComponent<AuthorizeView>(55);
                            childBuilder.AddAttribute(56, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration, UserRole.Warehouse }));
                            childBuilder.AddAttribute(57, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(58);
                                subItemBuilder.AddAttribute(59, "Text", (string)Loc.Sidebar["Order_GlassFitting"]);
                                subItemBuilder.AddAttribute(60, "Icon", BootstrapIcon.Calendar2Week);
                                subItemBuilder.AddAttribute(61, "Href", NavigationPath.OrderGlassFittings.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                        }));
                        groupBuilder.CloseComponent();
                    }));
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(62, "\n                ");

                    // Inventory
                    itemsBuilder.OpenComponent<AuthorizeView>(63);
                    // The group itself is gated, but its three child links have no gates of their
                    // own, so everyone who sees Inventory sees all of them.
                    itemsBuilder.AddAttribute(64, "Roles", Functions.UserRole.ToList(true, new[] { UserRole.Operation }));
                    itemsBuilder.AddAttribute(65, "Authorized", (RenderFragment<AuthenticationState>)(ctx => groupBuilder =>
                    {
                        groupBuilder.OpenComponent<HxSidebarItem>(66);
                        groupBuilder.AddAttribute(67, "Text", (string)Loc.Sidebar["Inventory"]);
                        groupBuilder.AddAttribute(68, "Icon", BootstrapIcon.CardChecklist);
                        groupBuilder.AddAttribute(69, "ChildContent", (RenderFragment)(childBuilder =>
                        {
                            childBuilder.OpenComponent<HxSidebarItem>(70);
                            childBuilder.AddAttribute(71, "Text", (string)Loc.Sidebar["Inventory_GlassSheets"]);
                            childBuilder.AddAttribute(72, "Icon", BootstrapIcon.List);
                            childBuilder.AddAttribute(73, "Href", NavigationPath.InventoryGlassSheets.ToUrl(null));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(74, "\n                            ");
                            childBuilder.OpenComponent<HxSidebarItem>(75);
                            childBuilder.AddAttribute(76, "Text", (string)Loc.Sidebar["Inventory_GlassFittings"]);
                            childBuilder.AddAttribute(77, "Icon", BootstrapIcon.ListColumns);
                            childBuilder.AddAttribute(78, "Href", NavigationPath.InventoryGlassFittings.ToUrl(null));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(79, "\n                            ");
                            childBuilder.OpenComponent<HxSidebarItem>(80);
                            childBuilder.AddAttribute(81, "Text", (string)Loc.Sidebar["Inventory_GlassFittingBrands"]);
                            childBuilder.AddAttribute(82, "Icon", BootstrapIcon.Tag);
                            childBuilder.AddAttribute(83, "Href", NavigationPath.InventoryGlassFittingBrands.ToUrl(null));
                            childBuilder.CloseComponent();
                        }));
                        groupBuilder.CloseComponent();
                    }));
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(84, "\n                ");

                    // Payroll
                    itemsBuilder.OpenComponent<AuthorizeView>(85);
                    // Payroll is a single direct link whose gate passes only Administration.
                    itemsBuilder.AddAttribute(86, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration }));
                    itemsBuilder.AddAttribute(87, "Authorized", (RenderFragment<AuthenticationState>)(ctx => groupBuilder =>
                    {
                        groupBuilder.OpenComponent<HxSidebarItem>(88);
                        groupBuilder.AddAttribute(89, "Text", (string)Loc.Sidebar["Payroll"]);
                        groupBuilder.AddAttribute(90, "Icon", BootstrapIcon.Wallet2);
                        groupBuilder.AddAttribute(91, "Href", NavigationPath.Payroll.ToUrl(null));
                        groupBuilder.CloseComponent();
                    }));
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(92, "\n                ");

                    // Directory
                    itemsBuilder.OpenComponent<AuthorizeView>(93);
                    // The group uses the bool-first overload of ToList. Customers and Suppliers
                    // are ungated, while Employees and Users get their own narrower gates below.
                    itemsBuilder.AddAttribute(94, "Roles", Functions.UserRole.ToList(true, new[] { UserRole.Warehouse, UserRole.Operation }));
                    itemsBuilder.AddAttribute(95, "Authorized", (RenderFragment<AuthenticationState>)(ctx => groupBuilder =>
                    {
                        groupBuilder.OpenComponent<HxSidebarItem>(96);
                        groupBuilder.AddAttribute(97, "Text", (string)Loc.Sidebar["Directory"]);
                        groupBuilder.AddAttribute(98, "Icon", BootstrapIcon.Book);
                        groupBuilder.AddAttribute(99, "ChildContent", (RenderFragment)(childBuilder =>
                        {
                            childBuilder.OpenComponent<HxSidebarItem>(100);
                            childBuilder.AddAttribute(101, "Text", (string)Loc.Sidebar["Directory_Customers"]);
                            childBuilder.AddAttribute(102, "Icon", BootstrapIcon.Person);
                            childBuilder.AddAttribute(103, "Href", NavigationPath.DirectoryCustomers.ToUrl(null));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(104, "\n                            ");
                            childBuilder.OpenComponent<AuthorizeView>(105);
                            // Employees passes Administration and Accounting, which differ from
                            // the group's own role arguments. It can only appear for users who
                            // pass both this gate and the group gate.
                            childBuilder.AddAttribute(106, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration, UserRole.Accounting }));
                            childBuilder.AddAttribute(107, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(108);
                                subItemBuilder.AddAttribute(109, "Text", (string)Loc.Sidebar["Directory_Employees"]);
                                subItemBuilder.AddAttribute(110, "Icon", BootstrapIcon.PersonCircle);
                                subItemBuilder.AddAttribute(111, "Href", NavigationPath.DirectoryEmployees.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(112, "\n                            ");
                            childBuilder.OpenComponent<HxSidebarItem>(113);
                            childBuilder.AddAttribute(114, "Text", (string)Loc.Sidebar["Directory_Suppliers"]);
                            childBuilder.AddAttribute(115, "Icon", BootstrapIcon.PersonSquare);
                            childBuilder.AddAttribute(116, "Href", NavigationPath.DirectorySuppliers.ToUrl(null));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(117, "\n                            ");
                            childBuilder.OpenComponent<AuthorizeView>(118);
                            // Users is the narrowest Directory entry, gated on Administration
                            // alone.
                            childBuilder.AddAttribute(119, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration }));
                            childBuilder.AddAttribute(120, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(121);
                                subItemBuilder.AddAttribute(122, "Text", (string)Loc.Sidebar["Directory_Users"]);
                                subItemBuilder.AddAttribute(123, "Icon", BootstrapIcon.PersonPlusFill);
                                subItemBuilder.AddAttribute(124, "Href", NavigationPath.DirectoryUsers.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                        }));
                        groupBuilder.CloseComponent();
                    }));
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(125, "\n                ");

                    // Price
                    itemsBuilder.OpenComponent<AuthorizeView>(126);
                    // Both Price children carry their own gates, Tempered through the bool-first
                    // overload with Warehouse and Discounts through Administration. What a user
                    // sees inside the group depends on those two checks as well as this one.
                    itemsBuilder.AddAttribute(127, "Roles", Functions.UserRole.ToList(true, new[] { UserRole.Operation }));
                    itemsBuilder.AddAttribute(128, "Authorized", (RenderFragment<AuthenticationState>)(ctx => groupBuilder =>
                    {
                        groupBuilder.OpenComponent<HxSidebarItem>(129);
                        groupBuilder.AddAttribute(130, "Text", (string)Loc.Sidebar["Price"]);
                        groupBuilder.AddAttribute(131, "Icon", BootstrapIcon.CurrencyDollar);
                        groupBuilder.AddAttribute(132, "ChildContent", (RenderFragment)(childBuilder =>
                        {
                            childBuilder.OpenComponent<AuthorizeView>(133);
                            childBuilder.AddAttribute(134, "Roles", Functions.UserRole.ToList(true, new[] { UserRole.Warehouse }));
                            childBuilder.AddAttribute(135, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(136);
                                subItemBuilder.AddAttribute(137, "Text", (string)Loc.Sidebar["Price_Tempered"]);
                                subItemBuilder.AddAttribute(138, "Icon", BootstrapIcon.CashCoin);
                                subItemBuilder.AddAttribute(139, "Href", NavigationPath.PriceTempered.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(140, "\n                            ");
                            childBuilder.OpenComponent<AuthorizeView>(141);
                            childBuilder.AddAttribute(142, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration }));
                            childBuilder.AddAttribute(143, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(144);
                                subItemBuilder.AddAttribute(145, "Text", (string)Loc.Sidebar["Price_Discounts"]);
                                subItemBuilder.AddAttribute(146, "Icon", BootstrapIcon.Tag);
                                // The Discounts link targets NavigationPath.Discount, whose name
                                // differs in form from its text key Price_Discounts.
                                subItemBuilder.AddAttribute(147, "Href", NavigationPath.Discount.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                        }));
                        groupBuilder.CloseComponent();
                    }));
                    itemsBuilder.CloseComponent();
                    itemsBuilder.AddMarkupContent(148, "\n                ");

                    // Report
                    itemsBuilder.OpenComponent<AuthorizeView>(149);
                    // Report repeats the Order pattern. The group gate passes Administration,
                    // Warehouse and Operation, and each of the three children narrows that to its
                    // own role arguments.
                    itemsBuilder.AddAttribute(150, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration, UserRole.Warehouse, UserRole.Operation }));
                    itemsBuilder.AddAttribute(151, "Authorized", (RenderFragment<AuthenticationState>)(ctx => groupBuilder =>
                    {
                        groupBuilder.OpenComponent<HxSidebarItem>(152);
                        groupBuilder.AddAttribute(153, "Text", (string)Loc.Sidebar["Report"]);
                        groupBuilder.AddAttribute(154, "Icon", BootstrapIcon.WindowX);
                        groupBuilder.AddAttribute(155, "ChildContent", (RenderFragment)(childBuilder =>
                        {
                            childBuilder.OpenComponent<AuthorizeView>(156);
                            childBuilder.AddAttribute(157, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration, UserRole.Warehouse }));
                            childBuilder.AddAttribute(158, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(159);
                                subItemBuilder.AddAttribute(160, "Text", (string)Loc.Sidebar["Report_GlassFittings"]);
                                subItemBuilder.AddAttribute(161, "Icon", BootstrapIcon.InfoSquare);
                                subItemBuilder.AddAttribute(162, "Href", NavigationPath.ReportGlassFittings.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(163, "\n                            ");
                            childBuilder.OpenComponent<AuthorizeView>(164);
                            childBuilder.AddAttribute(165, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration }));
                            childBuilder.AddAttribute(166, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(167);
                                subItemBuilder.AddAttribute(168, "Text", (string)Loc.Sidebar["Report_Customers"]);
                                subItemBuilder.AddAttribute(169, "Icon", BootstrapIcon.PersonVideo3);
                                subItemBuilder.AddAttribute(170, "Href", NavigationPath.ReportCustomers.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                            childBuilder.AddMarkupContent(171, "\n                            ");
                            childBuilder.OpenComponent<AuthorizeView>(172);
                            // Process errors pass Administration and Operation. A user matching
                            // only Warehouse sees just the glass fittings report in this group.
                            childBuilder.AddAttribute(173, "Roles", Functions.UserRole.ToList(new[] { UserRole.Administration, UserRole.Operation }));
                            childBuilder.AddAttribute(174, "Authorized", (RenderFragment<AuthenticationState>)(cxt => subItemBuilder =>
                            {
                                subItemBuilder.OpenComponent<HxSidebarItem>(175);
                                subItemBuilder.AddAttribute(176, "Text", (string)Loc.Sidebar["Report_ProcessErrors"]);
                                subItemBuilder.AddAttribute(177, "Icon", BootstrapIcon.ShieldX);
                                subItemBuilder.AddAttribute(178, "Href", NavigationPath.ReportProcessErrors.ToUrl(null));
                                subItemBuilder.CloseComponent();
                            }));
                            childBuilder.CloseComponent();
                        }));
                        groupBuilder.CloseComponent();
                    }));
                    itemsBuilder.CloseComponent();
                }));
                // The footer context parameter is ignored. The label's visibility is driven by the
                // component's own `_collapsed` field.
                sidebarBuilder.AddAttribute(179, "FooterTemplate", (RenderFragment<SidebarFooterTemplateContext>)(ctx => footerBuilder =>
                {
                    footerBuilder.OpenComponent<HxTooltip>(180);
                    // The tooltip text is recomputed on each render from `_databaseId` via
                    // DataSourceTooltip.
                    footerBuilder.AddAttribute(181, "Text", DataSourceTooltip());
                    footerBuilder.AddAttribute(182, "ChildContent", (RenderFragment)(tooltipBuilder =>
                    {
                        tooltipBuilder.OpenElement(183, "div");
                        tooltipBuilder.AddAttribute(184, "class", "d-flex gap-2");
                        // The database icon is always rendered, so a collapsed sidebar still shows
                        // the icon and keeps the tooltip target.
                        tooltipBuilder.OpenComponent<HxIcon>(185);
                        tooltipBuilder.AddAttribute(186, "Icon", BootstrapIcon.DatabaseFill);
                        tooltipBuilder.CloseComponent();
                        // The branch label is emitted only when expanded. In the collapsed state
                        // only the icon remains, and the tooltip carries the information.
                        if (!_collapsed)
                        {
                            tooltipBuilder.OpenElement(187, "label");
                            tooltipBuilder.AddAttribute(188, "class", "form-label");
                            // GetBranchOffice is called here with the integer from OnInitialized.
                            // The same overload returns the string that DataSourceTooltip
                            // lowercases.
                            tooltipBuilder.AddContent(189, UtilityService.GetBranchOffice(_databaseId));
                            tooltipBuilder.CloseElement();
                        }
                        tooltipBuilder.CloseElement();
                    }));
                    footerBuilder.CloseComponent();
                }));
                sidebarBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    
        /// <summary>
        /// LIFECYCLE : OnInitialized
        /// </summary>
        ///
        protected override void OnInitialized()
        {
            // Runs once per component instance, before the first render. The bool overload's
            // result is turned into an integer with ToInt<BranchOffice>, and later renders reuse
            // that integer without asking UtilityService again.
            _databaseId = UtilityService.GetBranchOffice(true).ToInt<BranchOffice>();
        }
    
        /// <summary>
        /// LIFECYCLE : OnAfterRenderAsync
        /// </summary>
        /// <param name="firstRender"> Check component render is first time or not. </param>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // The saved collapse state is restored only after the first render. The sidebar
            // therefore first appears expanded, the default of `_collapsed`, and switches to the
            // saved state afterwards.
            if (firstRender)
            {
                // A fixed 1500 ms wait runs before reading storage, so the saved state takes
                // effect about one and a half seconds after the first paint.
                await Task.Delay(1500);
                // Reads the flag that OnCollapseChanged stored. This assignment changes only the
                // field and does not write back to storage.
                _collapsed = LocalStorage.Get<bool>("sidebar_collapsed");
                // Needed because OnAfterRenderAsync does not re-render by itself. Without it, the
                // restored value would not show until some other render happened.
                StateHasChanged();
            }

        }
        /// <summary>
        /// Expands or collapses the sidebar from outside it (header button, menu links); the saved
        /// choice is left as it is.
        /// </summary>
        public Task OpenSidebar() => SetCollapsed(false);

        /// <summary>
        /// Mirror of OpenSidebar. It forces the collapsed layout through SetCollapsed, again
        /// without touching local storage.
        /// </summary>
        public Task CloseSidebar() => SetCollapsed(true);

        /// <summary>
        /// Updates the flag and requests a render through InvokeAsync, so the call works from code
        /// outside this component's renderer context. Because storage is not written, the next page
        /// load restores the last choice made through the sidebar's own toggle.
        /// </summary>
        private Task SetCollapsed(bool value)
        {
            _collapsed = value;
            return InvokeAsync(StateHasChanged);
        }

        /// <summary>
        /// Handler for HxSidebar's CollapsedChanged, raised when the user toggles the sidebar. It
        /// keeps the field in step with the sidebar and persists the choice so the first render of
        /// a later load can restore it.
        /// </summary>
        private void OnCollapseChanged(bool value)
        {
            _collapsed = value;
            LocalStorage.Set("sidebar_collapsed", value);
        }

        /// <summary>
        /// Builds the tooltip by passing the key DataSource_Tooltip and a second argument to
        /// Loc.Sidebar's indexer. The argument is "tg_" plus the lowercased branch text, so a
        /// branch text of "Main" gives "tg_main".
        /// </summary>
        private string DataSourceTooltip()
        {
            return Loc.Sidebar["DataSource_Tooltip", "tg_" + UtilityService.GetBranchOffice(_databaseId).ToLower()];
        }
    }
}
