/*
 * Turns a component, a display mode and a user role into the set of on/off flags for that
 * component's UI. The constructor switches on the component and builds one ComponentAction for the
 * action controls and one ComponentGrid for per-row grid options. Most flags combine a role
 * pattern with a check that the mode is Full. Each nested type has constructor defaults, so a case
 * names only the flags it needs to change, and its Visible property ORs chosen flags so a caller
 * can tell whether anything in that group is on. A component without a case throws, and several
 * cases leave Action, Grid or both null.
 */
using WebApp.Support.Enums;

namespace WebApp.Support.Components.Settings;


public class ComponentSettings
{
    public Component Component { get; }
    public ComponentDisplayMode DisplayMode { get; }
    public UserRole UserRole { get; }
    /// <summary>
    /// Stays null for GlassFittingOrders, SaleNote, FinishesPrices, Measure, SignIn and
    /// SalesControl, because their cases never assign it.
    /// </summary>
    public ComponentAction Action { get; }
    /// <summary>
    /// Stays null for GlassFittingOrders, IncomeStatement, Statement, Payrolls, ProcessOrders,
    /// Systems, FinishesPrices, Measure, SignIn and SalesControl, so callers must check it before
    /// reading Grid.Options.
    /// </summary>
    public ComponentGrid Grid { get; }
    
    /// <summary>
    /// The switch reads the parameters rather than the stored properties. Every branch either
    /// assigns its objects and breaks or leaves them at null; only the default branch throws.
    /// </summary>
    public ComponentSettings(Component component, ComponentDisplayMode displayMode, UserRole userRole)
    {
        Component = component;
        DisplayMode = displayMode;
        UserRole = userRole;
        
        // Flags are written as `userRole is A or B && displayMode == Full`. The `or` belongs to
        // the pattern and `&&` applies after `is`, so this reads (userRole is A or B) && Full.
        // Example: Accounting in a mode other than Full gets false for Customers print, the same
        // as a role outside the pattern.
        switch (component)
        {
            case Component.Customers:
                // Add checks only the role, so any of the four listed roles can add in every
                // display mode. Print needs Administration or Accounting and Full mode.
                Action = new ComponentAction(
                    search: true,
                    print: userRole is UserRole.Administration or UserRole.Accounting && displayMode == ComponentDisplayMode.Full,
                    add: userRole is UserRole.Administration or UserRole.Sales or UserRole.Accounting or UserRole.Warehouse
                );

                // Every grid in this switch passes savePrice explicitly because GridOptions
                // defaults it to true. Omitting update would likewise leave it true. The
                // parentheses around the update pattern give the same result as the
                // unparenthesized form used in the other cases.
                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: (userRole is UserRole.Administration or UserRole.Sales or UserRole.Accounting) && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.CustomerReport:
                // Only print is passed. Search keeps its default of true, and the default
                // ActionOptions turns filter and display on, so Visible is true.
                Action = new ComponentAction(
                    print: true
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.CutToSize:
                // Search, filter and display are all off, so Visible here comes from priceType and
                // add.
                Action = new ComponentAction(
                    search: false,
                    priceType: true,
                    add: true,
                    options: new ComponentAction.ActionOptions(
                        filter: false,
                        display: false
                    )
                );

                // No status argument, so Status stays false. restoreDelete is true for every role
                // and mode, which turns on both Restore and Delete.
                Grid = new ComponentGrid(
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: true,
                        update: false,
                        savePrice: false
                    )
                );
                break;
            
            case Component.Discounts:
                // Add compares with == and has no mode check, so only Administration can add, in
                // any display mode.
                Action = new ComponentAction(
                    print: true,
                    add: userRole == UserRole.Administration
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.Employees:
                // Sales and Accounting can print and add here only in Full mode, like
                // Administration, because the mode check applies to the whole pattern.
                Action = new ComponentAction(
                    search: true,
                    print: userRole is UserRole.Administration or UserRole.Sales or UserRole.Accounting && displayMode == ComponentDisplayMode.Full,
                    add: userRole is UserRole.Administration or UserRole.Sales or UserRole.Accounting && displayMode == ComponentDisplayMode.Full
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.GlassFittings:
                // Info depends only on the mode. Info is not part of Visible, so it never by
                // itself makes the action group visible.
                Action = new ComponentAction(
                    search: true,
                    print: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                    add: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                    info: displayMode == ComponentDisplayMode.Full
                );

                // Warehouse shares restore, delete and update with Administration in Full mode,
                // while status stays Administration-only.
                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.GlassFittingBrands:
                // Print is on for every role and mode. Add and update need Administration or
                // Warehouse in Full mode, but restore and delete need Administration.
                Action = new ComponentAction(
                    search: true,
                    print: true,
                    add: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            // Breaks without assigning anything, so both Action and Grid stay null for this
            // component. The same holds for FinishesPrices, Measure, SignIn and SalesControl.
            case Component.GlassFittingOrders:
                break;
            
            case Component.GlassFittingOrdersAll:
                Action = new ComponentAction(
                    search: true,
                    print: true,
                    info: true
                );

                // restoreDelete is omitted, so Restore and Delete stay false. Update has no mode
                // check, so Administration or Warehouse can update in any mode.
                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        update: userRole is UserRole.Administration or UserRole.Warehouse,
                        savePrice: false
                    )
                );
                break;
            
            case Component.GlassFittingOrdersDetails:
                // With search, filter and display off and no other action flag set, Action.Visible
                // is false for this component.
                Action = new ComponentAction(
                    search: false,
                    options: new ComponentAction.ActionOptions(
                        filter: false,
                        display: false
                    )
                );

                // With restoreDelete, update, savePrice and print all false, Options.Visible is
                // false, and only Status can be on.
                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        update: false,
                        savePrice: false
                    )
                );
                break;
            
            case Component.GlassFittingReport:
                Action = new ComponentAction(
                    search: true,
                    print: true
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.GlassFittingPrices:
                // A default ComponentAction still reports Visible true, because its default
                // ActionOptions has filter and display on. The grid options here are all off.
                Action = new ComponentAction();

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        update: false,
                        savePrice: false
                    )
                );
                break;
            
            // Stacked case labels, so GlassSheets and MissingGlassFittings receive identical
            // Action and Grid settings.
            case Component.GlassSheets:
            // The warehouse keeps the list of fittings below their minimum too.
            case Component.MissingGlassFittings:
                Action = new ComponentAction(
                    search: true,
                    print: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                    add: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;

            // IncomeStatement and Statement share a print-only Action and leave Grid null.
            case Component.IncomeStatement:
            case Component.Statement:
                Action = new ComponentAction(
                    print: true
                );
                break;

            case Component.IncomeStatementAll:
                Action = new ComponentAction(
                    print: true
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.IncomeStatementDate:
                // Add for Administration or Accounting has no mode check, while restore, delete
                // and update need Administration in Full mode.
                Action = new ComponentAction(
                    print: true,
                    add: userRole is UserRole.Administration or UserRole.Accounting
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;

            case Component.IncomeStatementGeneral:
                // Same rules as IncomeStatementDate: role-only add, Administration-and-Full grid
                // actions.
                Action = new ComponentAction(
                    print: true,
                    add: userRole is UserRole.Administration or UserRole.Accounting
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;

            case Component.IncomeStatementDetails:
                Action = new ComponentAction(
                    print: true
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;

            case Component.Payrolls:
                // Print-only Action. Grid is not assigned, so it stays null.
                Action = new ComponentAction(
                    print: true
                );
                break;

            case Component.PayrollDetails:
                Action = new ComponentAction(
                    print: true
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;

            case Component.PayrollPeriods:
                Action = new ComponentAction(
                    print: true,
                    add: userRole is UserRole.Administration or UserRole.Accounting
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;

            case Component.ProcessErrorReport:
                Action = new ComponentAction(
                    print: true
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;

            case Component.ProcessOrders:
                // Barcode alone makes Visible true. Search stays at its default of true, and Grid
                // stays null.
                Action = new ComponentAction(
                    barcode: true
                );
                break;

            case Component.Sales:
                Action = new ComponentAction(
                    print: true,
                    info: true
                );

                // Update is off for every role, while Administration in Full mode can restore and
                // delete.
                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: false,
                        savePrice: false
                    )
                );
                break;
            
            case Component.SaleNote:

                // No Action is built for SaleNote, so Action is null. The grid lets every role
                // restore and delete in any mode.
                Grid = new ComponentGrid(
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: true,
                        update: false,
                        savePrice: false
                    )
                );
                break;

            case Component.Suppliers:
                // Add checks only the role, so Warehouse can add in any mode but can restore,
                // delete and update only in Full mode.
                Action = new ComponentAction(
                    search: true,
                    print: true,
                    add: userRole is UserRole.Administration or UserRole.Warehouse
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;

            case Component.Systems:
                // Only search and info are turned off. With default ActionOptions, Visible is
                // still true, and Grid stays null.
                Action = new ComponentAction(
                    search: false,
                    info: false
                );
                break;

            case Component.TemperedPrices:
                // Warehouse cannot add or update here, yet in Full mode it can restore and delete.
                Action = new ComponentAction(
                    print: true,
                    add: userRole == UserRole.Administration
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.Users:
                // The single-value pattern on add equals == Administration and has no mode check.
                // Update extends to Warehouse in Full mode.
                Action = new ComponentAction(
                    search: true,
                    print: true,
                    add: userRole is UserRole.Administration
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        restoreDelete: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                        update: userRole is UserRole.Administration or UserRole.Warehouse && displayMode == ComponentDisplayMode.Full,
                        savePrice: false
                    )
                );
                break;
            
            case Component.DisaggregatedMeasureValues:
                // Systemsubtype keeps Action.Visible true even though search, filter and display
                // are off.
                Action = new ComponentAction(
                    search: false,
                    systemsubtype: true,
                    options: new ComponentAction.ActionOptions(
                        filter: false,
                        display: false
                    )
                );

                // No status argument, so Status is false. SavePrice is the only option that can be
                // on, for Administration in Full mode.
                Grid = new ComponentGrid(
                    options: new ComponentGrid.GridOptions(
                        update: false,
                        savePrice: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full
                    )
                );
                break;
            
            case Component.CutToSizePrices:
                // Search, filter and display are off and nothing else is set, so Action.Visible is
                // false. The grid adds the Administration status flag and the Administration-only
                // save price.
                Action = new ComponentAction(
                    search: false,
                    options: new ComponentAction.ActionOptions(
                        filter: false,
                        display: false
                    )
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        update: false,
                        savePrice: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full
                    )
                );
                break;
            
            case Component.FrostedGlassPrices:
                // Same settings as CutToSizePrices: an action group that is not visible and a grid
                // where only status and save price can be on.
                Action = new ComponentAction(
                    search: false,
                    options: new ComponentAction.ActionOptions(
                        filter: false,
                        display: false
                    )
                );

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        update: false,
                        savePrice: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full
                    )
                );
                break;
            
            case Component.MaquilaPrices:
                // A default action, visible through its default options. The grid's only possible
                // option is SavePrice, for Administration in Full mode.
                Action = new ComponentAction();

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        update: false,
                        savePrice: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full
                    )
                );
                break;
            
            case Component.FinishesPrices:
                break;
            
            case Component.Measure:
                break;
            
            case Component.ExtraPrices:
                // Same settings as MaquilaPrices.
                Action = new ComponentAction();

                Grid = new ComponentGrid(
                    status: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full,
                    options: new ComponentGrid.GridOptions(
                        update: false,
                        savePrice: userRole is UserRole.Administration && displayMode == ComponentDisplayMode.Full
                    )
                );
                break;
            
            case Component.SignIn:
                break;

            case Component.SalesControl:
                break;

            // Any component without a case, including a value outside the enum's named members,
            // throws here. A new Component member therefore needs its own case.
            default:
                throw new ArgumentOutOfRangeException(nameof(component), component, null);
        }
    }
    
    /// <summary>
    /// Defaults give search on and every other flag off, with ActionOptions defaulting to filter
    /// and display on. Add, Info, Barcode and Systemsubtype can be changed after construction; the
    /// rest cannot.
    /// </summary>
    public class ComponentAction
    {
        public bool Search { get; }
        public bool PriceType { get; }
        public bool Print { get; }
        public bool Add { get; set; }
        public bool Info { get; set; }
        public bool Barcode { get; set; }
        public bool Systemsubtype { get; set; }
        public ActionOptions Options { get; }

        /// <summary>
        /// Search and Info are not in this OR. Because the property is expression-bodied, it is
        /// recomputed on each read, so later changes through the Add, Barcode and Systemsubtype
        /// setters show up here.
        /// </summary>
        public bool Visible => PriceType || Print || Add || Barcode || Options.Visible || Systemsubtype;

        public ComponentAction(bool search = true, bool priceType = false, bool print = false, bool add = false,
            bool info = false, bool barcode = false, bool systemsubtype = false, ActionOptions options = null)
        {
            Search = search;
            PriceType = priceType;
            Print = print;
            Add = add;
            Info = info;
            Barcode = barcode;
            Systemsubtype = systemsubtype;
            // A null options argument becomes ActionOptions with filter and display true, so
            // Options is never null and Visible is true unless options are passed with both off.
            Options = options ?? new ActionOptions();
        }
        
        public class ActionOptions
        {
            public bool Filter { get; }
            public bool Display { get; }

            /// <summary>
            /// False only when both are off, as several components pass explicitly.
            /// </summary>
            public bool Visible => Filter || Display;

            public ActionOptions(bool filter = true, bool display = true)
            {
                Filter = filter;
                Display = display;
            }
        }
    }
    
    public class ComponentGrid
    {
        /// <summary>
        /// No case in the constructor passes id or sortById, so both are true for every grid built
        /// there.
        /// </summary>
        public bool Id { get; }
        public bool SortById { get; }
        public bool Status { get; }
        public GridOptions Options { get; }

        public ComponentGrid(bool id = true, bool sortById = true, bool status = false, GridOptions options = null)
        {
            Id = id;
            SortById = sortById;
            Status = status;
            // A null options argument becomes GridOptions with update and savePrice true, so
            // Options is never null.
            Options = options ?? new GridOptions();
        }
        
        public class GridOptions
        {
            public bool Print { get; }
            public bool Restore { get; }
            public bool Update { get; }
            public bool Delete { get; }
            public bool SavePrice { get; set; }

            /// <summary>
            /// Print is part of this OR, but no case passes print, so for these grids Visible rests
            /// on restore/delete, update and savePrice. SavePrice has a setter, and a later change
            /// is reflected on the next read.
            /// </summary>
            public bool Visible => Print || Restore || Update || Delete || SavePrice;

            /// <summary>
            /// Defaults: print and restore/delete off, update and savePrice on. A caller that wants
            /// update or savePrice off must pass false.
            /// </summary>
            public GridOptions(bool print = false, bool restoreDelete = false, bool update = true, bool savePrice = true)
            {
                Print = print;
                // Chained assignment sets Restore and Delete from one flag, so they always match.
                Restore = Delete = restoreDelete;
                Update = update;
                SavePrice = savePrice;
            }
        }
    }
}
