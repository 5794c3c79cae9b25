/*
 * Turns one order measure into up to four labelled width/height rows, each with a piece count, and
 * shows them either in a card with an edit button or as plain rows. Every time parameters are set,
 * the component clones the incoming measure and remaps its door, fixed, plain and extra dimensions
 * into the clone according to the system Uid and sale concept. It then picks a localized label for
 * each row. If the measure validates, Disaggregate adds either a flat 0.3 or a looked-up offset
 * row to the clone's dimensions and formats the results. It stores them in private fields read by
 * BuildRenderTree and also writes them back to MeasureModel.Disaggregated. Changing the overlap
 * select re-runs Disaggregate on the current clone.
 */
using System.Linq.Expressions;
using Data.Models;
using Data.Support.Systems;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Localization;
using WebApp.Localization.Di;
using WebApp.Services;
using WebApp.Services.List;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Validation;

namespace WebApp.Shared.Measure;

/// <summary>
/// Razor component whose markup is built in code through BuildRenderTree, so all layout logic lives
/// in this class.
/// </summary>
public class DisaggregatedMeasures : ComponentBase
{
    /// <summary>
    /// Used only to hand the data source to ListService.Setup in OnInitialized.
    /// </summary>
    [Inject]
    public IDataService DataService { get; set; } = null!;

    /// <summary>
    /// Holds the Disaggregated offset rows that Disaggregate searches; it must be set up and loaded
    /// before that search runs.
    /// </summary>
    [Inject]
    public IListService ListService { get; set; } = null!;

    /// <summary>
    /// Supplies every row label (System resources) and the card texts (Form resources), and is also
    /// handed to the measure validator.
    /// </summary>
    [Inject]
    public ILocalizer Localizer { get; set; } = null!;

    /// <summary>
    /// Its Uid selects every branch below: the dimension remapping, the labels, the row flags and
    /// the quantity doubling. It is dereferenced without a null check in several places.
    /// </summary>
    [Parameter]
    public SystemModelC SystemModel { get; set; } = null!;

    /// <summary>
    /// The measure as entered by the parent. Remapping reads only from this object, while
    /// OverlapType and Disaggregated are written back into it.
    /// </summary>
    [Parameter]
    public OrderMeasure MeasureModel { get; set; } = new();

    /// <summary>
    /// Replaced with a fresh CloneItem of MeasureModel on every parameter set, so a value the
    /// parent passes in does not survive. It is the working copy that the switch statements rewrite
    /// and Disaggregate reads.
    /// </summary>
    [Parameter]
    public OrderMeasure CloneMeasureModel { get; set; } = new();

    /// <summary>
    /// GapMeasure selects the switch that splits an overall opening into parts, plus table-driven
    /// offsets. FinishedMeasure selects the switch that swaps field pairs, plus a flat 0.3 added to
    /// each value.
    /// </summary>
    [Parameter]
    public SaleConcept SaleConcept { get; set; }

    /// <summary>
    /// True renders an HxCard with a header, edit button and visibility-gated rows; false renders
    /// the bare rows, and the first row is always shown.
    /// </summary>
    [Parameter]
    public bool IsSalesControl { get; set; }

    /// <summary>
    /// Read only for system 20, where it decides which source pair lands in Width/Height versus
    /// FixedWidth/FixedHeight, and swaps breakdown rows 2 and 3.
    /// </summary>
    [Parameter]
    public bool IsChecked { get; set; }

    /// <summary>
    /// Raised only from OnOverlapTypeChanged, the card-mode overlap handler, after the breakdown
    /// has been recomputed.
    /// </summary>
    [Parameter]
    public EventCallback<OrderMeasure> MeasureModelChanged { get; set; }

    /// <summary>
    /// Wired to the pencil button in the card header; the component itself does nothing else on
    /// that click.
    /// </summary>
    [Parameter]
    public EventCallback EditClicked { get; set; }

    /// <summary>
    /// Visibility flags for rows 1 to 4, set at the start of Disaggregate's flag step. _two gates
    /// row 1 only in card mode; the plain layout always draws row 1.
    /// </summary>
    private bool _two;
    private bool _four;
    private bool _six;
    private bool _eight;

    /// <summary>
    /// Piece counts for rows 1 to 4, taken from MeasureModel.Quantity. A null quantity becomes -1,
    /// and some systems double rows 1 or 2.
    /// </summary>
    private int _quantity1;
    private int _quantity2;
    private int _quantity3;
    private int _quantity4;

    /// <summary>
    /// Row labels, A for the width half and H for the height half of rows 1 to 5. They are never
    /// reset, so a label not assigned for the current system keeps the value from an earlier pass,
    /// or stays empty.
    /// </summary>
    private string _titleValidatorA1 = string.Empty;
    private string _titleValidatorH1 = string.Empty;
    private string _titleValidatorA2 = string.Empty;
    private string _titleValidatorH2 = string.Empty;
    private string _titleValidatorA3 = string.Empty;
    private string _titleValidatorH3 = string.Empty;
    private string _titleValidatorA4 = string.Empty;
    private string _titleValidatorH4 = string.Empty;
    private string _titleValidatorA5 = string.Empty;
    private string _titleValidatorH5 = string.Empty;
    /// <summary>
    /// Formatted width and height text for rows 1 to 4. Some systems fold two values into one
    /// string such as "extra/door".
    /// </summary>
    private string _widthBreakdown1 = string.Empty;
    private string _heightBreakdown1 = string.Empty;
    private string _widthBreakdown2 = string.Empty;
    private string _heightBreakdown2 = string.Empty;
    private string _widthBreakdown3 = string.Empty;
    private string _heightBreakdown3 = string.Empty;
    private string _widthBreakdown4 = string.Empty;
    private string _heightBreakdown4 = string.Empty;

    private int _type;
    private int _classification;

    /// <summary>
    /// Shows the overlap select only for GapMeasure with system 54, 57, 59, 60 or 61.
    /// </summary>
    private bool _isOverlapVisible;
    /// <summary>
    /// Set only in the system 20 GapMeasure branch. It records whether DoorHeight, Width and Height
    /// were all null, which selects the simpler remapping there.
    /// </summary>
    private bool _isNulorNot;

    private MeasureValidator? _validatorMeasures;
    private Disaggregated? _disaggregated;

    #region Components Settings
    #region OnInitialized
    /// <summary>
    /// Runs once before the first parameter set. It prepares ListService and builds the validator
    /// that MeasureModelIsValid relies on through a null-forgiving access.
    /// </summary>
    protected override void OnInitialized()
    {
        // Must come before GetDisaggregated in OnParametersSetAsync, because the list service is
        // given its data source here.
        ListService.Setup(DataService, Component.Customers);

        _validatorMeasures = new(Localizer, MeasureValidatorType.Measures);
    }
    #endregion

    #region OnParametersSetAsync
    /// <summary>
    /// Runs on every parameter change in this order: load offsets, clone, remap dimensions, choose
    /// labels, and finally disaggregate if the input is valid. Reordering breaks Disaggregate,
    /// which expects the remapped clone, the labels and the loaded offsets to be in place.
    /// </summary>
    protected override async Task OnParametersSetAsync()
    {
        // Refreshes ListService.Disaggregated, which the GapMeasure path of Disaggregate queries.
        await ListService.GetDisaggregated(true, false);

        // Starting from a fresh clone makes the remapping below idempotent: each pass rewrites
        // values derived from MeasureModel instead of compounding earlier edits.
        CloneMeasureModel = MeasureModel.CloneItem();

        // The is-pattern binds tighter than &&, so this reads as GapMeasure and Uid in {61, 54,
        // 57, 59, 60}.
        _isOverlapVisible = SaleConcept == SaleConcept.GapMeasure && SystemModel.Uid is 61 or 54 or 57 or 59 or 60;

        // GapMeasure remapping. The source values are always read from MeasureModel, so
        // overwriting clone fields cannot feed later lines, except in the 40 group. Uids with no
        // case keep the clone's copied values. Arithmetic is nullable, so any null operand yields
        // null.
        if (SystemModel != null && SaleConcept == SaleConcept.GapMeasure)
        {
            switch (SystemModel.Uid)
            {
                case 6:
                case 7:
                case 8:
                case 21:
                case 22:
                case 23:
                case 32:
                case 65:
                case 66:
                case 67:
                case 69:
                    // For 65, 66 and 67 the fixed pair is kept and the door pair cleared; every
                    // other Uid in this group moves the fixed values into the door pair and clears
                    // the fixed pair.
                    CloneMeasureModel.DoorWidth = SystemModel.Uid is 67 or 66 or 65 ? null : MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = SystemModel.Uid is 67 or 66 or 65 ? null : MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = SystemModel.Uid is 67 or 66 or 65 ? MeasureModel.FixedWidth : null;
                    CloneMeasureModel.FixedHeight = SystemModel.Uid is 67 or 66 or 65 ? MeasureModel.FixedHeight : null;
                    // ExtraWidth is DoorWidth when DoorWidth is set. It is FixedWidth when only
                    // DoorHeight is set, and null when both door values are null.
                    CloneMeasureModel.ExtraWidth =
                        MeasureModel.DoorWidth != null && MeasureModel.DoorHeight != null ? MeasureModel.DoorWidth :
                        MeasureModel.DoorWidth == null && MeasureModel.DoorHeight == null ? null :
                        MeasureModel.DoorWidth == null && MeasureModel.DoorHeight != null ? MeasureModel.FixedWidth :
                        MeasureModel.DoorWidth != null && MeasureModel.DoorHeight == null ? MeasureModel.DoorWidth : MeasureModel.DoorWidth;
                    // ExtraHeight is DoorHeight when DoorHeight is set. It is FixedHeight when
                    // only DoorWidth is set, and null when both are null.
                    CloneMeasureModel.ExtraHeight =
                        MeasureModel.DoorWidth != null && MeasureModel.DoorHeight != null ? MeasureModel.DoorHeight :
                        MeasureModel.DoorWidth == null && MeasureModel.DoorHeight == null ? null :
                        MeasureModel.DoorWidth == null && MeasureModel.DoorHeight != null ? MeasureModel.DoorHeight :
                        MeasureModel.DoorWidth != null && MeasureModel.DoorHeight == null ? MeasureModel.FixedHeight : MeasureModel.DoorHeight;
                    break;
                case 9:
                case 10:
                case 11:
                case 24:
                case 25:
                case 27:
                case 28:
                case 34:
                case 70:
                    // The fixed part is whatever the door leaves over. With FixedWidth 200 and
                    // DoorWidth 80 that gives 120, or 60 for 27 and 28, which halve it. Only 28
                    // also halves the door, to 40.
                    CloneMeasureModel.FixedWidth = SystemModel.Uid is 28 or 27 ? (MeasureModel.FixedWidth - MeasureModel.DoorWidth) / 2 : MeasureModel.FixedWidth - MeasureModel.DoorWidth;
                    CloneMeasureModel.FixedHeight = CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.DoorWidth = SystemModel.Uid is not 28 ? MeasureModel.DoorWidth : MeasureModel.DoorWidth / 2;
                    break;
                case 12:
                case 13:
                case 14:
                case 26:
                case 35:
                    // A set DoorHeight is used as a second width here. With FixedWidth 300 and
                    // DoorWidth 100 and no DoorHeight, FixedWidth and ExtraWidth each get 100.
                    // With DoorHeight 60, FixedWidth becomes 140 and ExtraWidth becomes 60.
                    CloneMeasureModel.FixedWidth = MeasureModel.DoorHeight != null ? MeasureModel.FixedWidth - MeasureModel.DoorWidth - MeasureModel.DoorHeight : (MeasureModel.FixedWidth - MeasureModel.DoorWidth) / 2;

                    CloneMeasureModel.ExtraHeight = CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.ExtraWidth = MeasureModel.DoorHeight == null ? (MeasureModel.FixedWidth - MeasureModel.DoorWidth) / 2 : MeasureModel.DoorHeight;
                    break;
                case 18:
                case 19:
                case 64:
                    // Every height equals the overall height, and Width receives
                    // MeasureModel.DoorHeight as its width.
                    CloneMeasureModel.Height = CloneMeasureModel.DoorHeight = CloneMeasureModel.FixedHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = MeasureModel.FixedWidth - MeasureModel.DoorWidth;
                    CloneMeasureModel.Width = MeasureModel.DoorHeight;
                    break;
                case 37:
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = MeasureModel.FixedWidth - MeasureModel.DoorWidth;
                    break;
                case 50:
                    // Door and fixed widths each get half the overall width; for example 240 gives
                    // 120 each.
                    CloneMeasureModel.DoorWidth = CloneMeasureModel.FixedWidth = MeasureModel.FixedWidth / 2;
                    CloneMeasureModel.DoorHeight = CloneMeasureModel.Height = CloneMeasureModel.FixedHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.Width = MeasureModel.DoorWidth;
                    break;
                case 15:
                case 16:
                case 17:
                    // The source fields are crossed: DoorHeight feeds all three height fields, and
                    // FixedHeight feeds DoorWidth.
                    CloneMeasureModel.ExtraHeight = CloneMeasureModel.DoorHeight = CloneMeasureModel.FixedHeight = MeasureModel.DoorHeight;
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedHeight;
                    CloneMeasureModel.ExtraWidth = MeasureModel.DoorWidth;
                    break;
                case 20:
                    // When DoorHeight, Width and Height are all null, the measure is split into a
                    // door and its remainder. Otherwise IsChecked decides whether Width minus
                    // DoorHeight lands in FixedWidth or in Width.
                    if (MeasureModel.DoorHeight is null && MeasureModel.Width is null && MeasureModel.Height is null)
                    {
                        _isNulorNot = true;
                        CloneMeasureModel.FixedWidth = CloneMeasureModel.Width = MeasureModel.FixedWidth - MeasureModel.DoorWidth;
                        CloneMeasureModel.Height = CloneMeasureModel.DoorHeight = CloneMeasureModel.ExtraHeight = CloneMeasureModel.FixedHeight = MeasureModel.FixedHeight;
                        CloneMeasureModel.ExtraWidth = CloneMeasureModel.DoorWidth = MeasureModel.DoorWidth;
                    }
                    else
                    {
                        _isNulorNot = false;
                        // With IsChecked, Width 150, DoorHeight 50, FixedWidth 300 and DoorWidth
                        // 100: FixedWidth becomes 100 and Width becomes 200. Without IsChecked
                        // those two results swap places.
                        CloneMeasureModel.FixedWidth = IsChecked ? MeasureModel.Width - MeasureModel.DoorHeight : MeasureModel.FixedWidth - MeasureModel.DoorWidth;
                        CloneMeasureModel.FixedHeight = IsChecked ? MeasureModel.Height : MeasureModel.FixedHeight;
                        CloneMeasureModel.Width = IsChecked ? MeasureModel.FixedWidth - MeasureModel.DoorWidth : MeasureModel.Width - MeasureModel.DoorHeight;
                        CloneMeasureModel.Height = IsChecked ? MeasureModel.FixedHeight : MeasureModel.Height;
                        CloneMeasureModel.ExtraWidth = MeasureModel.DoorHeight;
                        CloneMeasureModel.ExtraHeight = MeasureModel.Height;
                        CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    }
                    break;
                case 29:
                case 30:
                case 36:
                case 62:
                case 63:
                    // Example with FixedWidth 300 and DoorWidth 100. For 30, 63 and 36, DoorWidth
                    // becomes 50 and FixedWidth 100. For 29, DoorWidth stays 100 and FixedWidth is
                    // 100. For 62, FixedWidth is 200. Width always keeps the full door width.
                    CloneMeasureModel.DoorWidth = SystemModel.Uid is 30 or 63 or 36 ? MeasureModel.DoorWidth / 2 : MeasureModel.DoorWidth;
                    CloneMeasureModel.FixedWidth = SystemModel.Uid is 30 or 63 or 29 or 36 ? (MeasureModel.FixedWidth - MeasureModel.DoorWidth) / 2 : MeasureModel.FixedWidth - MeasureModel.DoorWidth;
                    CloneMeasureModel.Width = MeasureModel.DoorWidth;
                    CloneMeasureModel.Height = MeasureModel.FixedHeight - MeasureModel.DoorHeight;
                    // Only 30, 63 and 29 get an extra side part equal to the halved remainder at
                    // full height.
                    if (SystemModel.Uid is 30 or 63 or 29)
                    {
                        CloneMeasureModel.ExtraWidth = (MeasureModel.FixedWidth - MeasureModel.DoorWidth) / 2;
                        CloneMeasureModel.ExtraHeight = MeasureModel.FixedHeight;
                    }
                    break;
                case 31:
                case 33:
                    // 33 halves the overall width into the door and 31 uses all of it.
                    // MeasureModel.DoorWidth becomes both DoorHeight and the amount subtracted
                    // from the overall height.
                    CloneMeasureModel.DoorWidth = SystemModel.Uid is 33 ? MeasureModel.FixedWidth / 2 : MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.DoorWidth;
                    CloneMeasureModel.Height = MeasureModel.FixedHeight - MeasureModel.DoorWidth;
                    CloneMeasureModel.FixedWidth = CloneMeasureModel.FixedHeight = null;
                    CloneMeasureModel.Width = MeasureModel.FixedWidth;
                    break;
                case 38:
                case 39:
                case 54:
                case 57:
                case 59:
                case 60:
                case 61:
                    // These systems move the overall size into the door pair and drop the fixed
                    // pair. They are also the systems that show the overlap select.
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = CloneMeasureModel.FixedHeight = null;
                    break;
                case 40:
                case 42:
                case 44:
                case 45:
                case 47:
                case 48:
                case 51:
                case 52:
                case 53:
                case 55:
                case 58:
                    // Reads the clone's own FixedWidth and FixedHeight, not MeasureModel's. System
                    // 40 clears both, and the rest halve the width. This must stay before the door
                    // assignments below, which read MeasureModel.
                    CloneMeasureModel.FixedWidth = (SystemModel.Uid == 40 ? null : CloneMeasureModel.FixedWidth / 2) as float?;
                    CloneMeasureModel.FixedHeight = (SystemModel.Uid == 40 ? null : CloneMeasureModel.FixedHeight) as float?;
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth / 2;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    break;
                case 56:
                    // Three equal parts; for example 300 gives 100 each for door, fixed and extra.
                    CloneMeasureModel.DoorWidth = CloneMeasureModel.FixedWidth = CloneMeasureModel.ExtraWidth = MeasureModel.FixedWidth / 3;
                    CloneMeasureModel.DoorHeight = CloneMeasureModel.ExtraHeight = MeasureModel.FixedHeight;
                    break;
                case 41:
                case 43:
                case 46:
                case 49:
                    // Door and fixed each get half the overall width, and the plain and extra pair
                    // each get half the door width at door height.
                    CloneMeasureModel.DoorWidth = CloneMeasureModel.FixedWidth = MeasureModel.FixedWidth / 2;
                    CloneMeasureModel.DoorHeight = CloneMeasureModel.FixedHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.Width = CloneMeasureModel.ExtraWidth = MeasureModel.DoorWidth / 2;
                    CloneMeasureModel.Height = CloneMeasureModel.ExtraHeight = MeasureModel.DoorHeight;
                    break;
            }
        }
        // FinishedMeasure remapping. Most cases swap the door and fixed pairs, so the door fields
        // end up holding the overall size. Uids with no case keep the cloned values.
        if (SystemModel != null && SaleConcept == SaleConcept.FinishedMeasure)
        {
            switch (SystemModel.Uid)
            {
                case 6:
                case 7:
                case 8:
                case 21:
                case 22:
                case 23:
                case 32:
                case 65:
                case 66:
                case 67:
                case 69:
                    CloneMeasureModel.DoorWidth = SystemModel.Uid is 67 or 66 or 65 ? null : MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = SystemModel.Uid is 67 or 66 or 65 ? null : MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = SystemModel.Uid is 67 or 66 or 65 ? MeasureModel.FixedWidth : null;
                    CloneMeasureModel.FixedHeight = SystemModel.Uid is 67 or 66 or 65 ? MeasureModel.FixedHeight : null;
                    // Same selection as the GapMeasure version, written with a shorter final
                    // fallback to DoorWidth.
                    CloneMeasureModel.ExtraWidth =
                        MeasureModel.DoorWidth != null && MeasureModel.DoorHeight != null ? MeasureModel.DoorWidth :
                        MeasureModel.DoorWidth == null && MeasureModel.DoorHeight == null ? null :
                        MeasureModel.DoorWidth == null && MeasureModel.DoorHeight != null ? MeasureModel.FixedWidth :
                        MeasureModel.DoorWidth;
                    // Same selection as the GapMeasure version: FixedHeight is used only when
                    // DoorWidth is set and DoorHeight is null.
                    CloneMeasureModel.ExtraHeight =
                        MeasureModel.DoorWidth != null && MeasureModel.DoorHeight != null ? MeasureModel.DoorHeight :
                        MeasureModel.DoorWidth == null && MeasureModel.DoorHeight == null ? null :
                        MeasureModel.DoorWidth == null && MeasureModel.DoorHeight != null ? MeasureModel.DoorHeight :
                        MeasureModel.FixedHeight;
                    break;
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 26:
                case 27:
                case 35:
                case 48:
                case 55:
                case 56:
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = MeasureModel.DoorWidth;
                    CloneMeasureModel.FixedHeight = MeasureModel.DoorHeight;
                    break;
                case 18:
                case 19:
                case 50:
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = MeasureModel.DoorWidth;
                    CloneMeasureModel.FixedHeight = MeasureModel.DoorHeight;
                    break;
                case 41:
                case 51:
                    // Writes back the same fields the clone already copied, so these two systems
                    // pass through unchanged.
                    CloneMeasureModel.DoorWidth = MeasureModel.DoorWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.DoorHeight;
                    CloneMeasureModel.FixedWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.FixedHeight = MeasureModel.FixedHeight;
                    break;
                case 29:
                    // Swaps the plain Width/Height pair with the Extra pair.
                    CloneMeasureModel.Width = MeasureModel.ExtraWidth;
                    CloneMeasureModel.Height = MeasureModel.ExtraHeight;
                    CloneMeasureModel.ExtraWidth = MeasureModel.Width;
                    CloneMeasureModel.ExtraHeight = MeasureModel.Height;
                    break;
                case 31:
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    // The overall size goes to the door pair, the entered door goes to
                    // Width/Height, and the fixed pair is cleared.
                    CloneMeasureModel.FixedWidth = CloneMeasureModel.FixedHeight = null;
                    CloneMeasureModel.Width = MeasureModel.DoorWidth;
                    CloneMeasureModel.Height = MeasureModel.DoorHeight;
                    break;
                case 33:
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    // Like 31, except the entered door is moved into the Extra pair instead of
                    // Width/Height.
                    CloneMeasureModel.ExtraWidth = MeasureModel.DoorWidth;
                    CloneMeasureModel.ExtraHeight = MeasureModel.DoorHeight;
                    CloneMeasureModel.FixedWidth = CloneMeasureModel.FixedHeight = null;
                    break;
                case 30:
                case 36:
                case 63:
                    // Swaps both the door/fixed pair and the plain/extra pair.
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = MeasureModel.DoorWidth;
                    CloneMeasureModel.FixedHeight = MeasureModel.DoorHeight;
                    CloneMeasureModel.Width = MeasureModel.ExtraWidth;
                    CloneMeasureModel.Height = MeasureModel.ExtraHeight;
                    CloneMeasureModel.ExtraWidth = MeasureModel.Width;
                    CloneMeasureModel.ExtraHeight = MeasureModel.Height;
                    break;
                case 38:
                case 39:
                case 54:
                case 57:
                case 59:
                case 60:
                case 61:
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = CloneMeasureModel.FixedHeight = null;
                    break;
                case 62:
                case 64:
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = MeasureModel.DoorWidth;
                    CloneMeasureModel.FixedHeight = MeasureModel.DoorHeight;
                    break;
                case 40:
                case 42:
                case 44:
                case 45:
                case 47:
                case 53:
                    CloneMeasureModel.DoorWidth = MeasureModel.FixedWidth;
                    CloneMeasureModel.DoorHeight = MeasureModel.FixedHeight;
                    CloneMeasureModel.FixedWidth = CloneMeasureModel.FixedHeight = null;
                    CloneMeasureModel.ExtraWidth = MeasureModel.DoorWidth;
                    CloneMeasureModel.ExtraHeight = MeasureModel.DoorHeight;
                    break;
            }
        }
        // Label selection. FinishedMeasure uses a chain of type lists, and anything else uses the
        // switch in the else branch. Rows left unassigned keep stale or empty labels, which are
        // hidden only if their row flag turns out false.
        if (SaleConcept == SaleConcept.FinishedMeasure)
        {
            // Not null-checked here, unlike the remapping blocks above.
            var type = SystemModel.Uid;
            // 34 and 70 reverse the order, so the fixed labels come first and the door labels go
            // to row 2.
            _titleValidatorA1 = (type is (34 or 70) ? Localizer.System["Label_WidthFixed"] : Localizer.System["Label_WidthDoor"]).ToString()!;
            _titleValidatorH1 = (type is (34 or 70) ? Localizer.System["Label_HeightFixed"] : Localizer.System["Label_HeightDoor"]).ToString()!;
            if (type is 9 or 10 or 11 or 12 or 13 or 14 or 15 or 16 or 17 or 18 or 19 or 20 or 26 or 27 or 28 or 29 or 30 or 35 or 36 or 37 or 49
                or 50 or 55 or 56 or 62 or 63 or 41 or 58 or 51 or 52 or 46 or 43 or 24 or 25 or 48 or 64 or 34 or 70 or 65 or 66 or 67)
            {
                _titleValidatorA2 = (type is (34 or 70) ? Localizer.System["Label_WidthDoor"] : Localizer.System["Label_WidthFixed"]).ToString()!;
                _titleValidatorH2 = (type is (34 or 70) ? Localizer.System["Label_HeightDoor"] : Localizer.System["Label_HeightFixed"]).ToString()!;
            }

            // The parenthesised list combined with == false selects the types NOT listed, so row 3
            // gets a label only for systems outside the list.
            if (type is (6 or 7 or 8 or 21 or 22 or 23 or 32 or 38 or 39 or 65 or 67 or 66 or 61 or 57 or 59 or 60 or 54 or 9 or 10 or 11 or 24 or 25 or 34 or 37 or 48 or 55 or 40
                or 58 or 51 or 52 or 53 or 45 or 47 or 42 or 44) == false)
            {
                // Priority order: fixed for the 12 group, door for the 20 group, top for 18, 19
                // and 50, and ledge for everything else that reaches here.
                _titleValidatorA3 = (type is 12 or 13 or 14 or 15 or 16 or 17 or 26 or 27 or 35 or 56 ? Localizer.System["Label_WidthFixed"] :
                                     type is 20 or 28 or 41 or 43 or 46 or 49 ? Localizer.System["Label_WidthDoor"] :
                                     type is 18 or 19 or 50 ? Localizer.System["Label_WidthTop"] : Localizer.System["Label_LedgeWidth"]).ToString()!;
                _titleValidatorH3 = (type is 12 or 13 or 14 or 15 or 16 or 17 or 26 or 27 or 35 or 56 ? Localizer.System["Label_HeightFixed"] :
                                     type is 20 or 28 or 41 or 43 or 46 or 49 ? Localizer.System["Label_HeightDoor"] :
                                     type is 18 or 19 or 50 ? Localizer.System["Label_HeightTop"] : Localizer.System["Label_LedgeHeight"]).ToString()!;
            }

            // Again a negated list: row 4 is labelled only for systems not named.
            if (type is (6 or 7 or 8 or 9 or 10 or 11 or 24 or 25 or 31 or 34 or 37 or 48 or 55 or 58 or 51 or 52 or 26 or 27 or 35 or 64 or 50 or 56 or 62) == false)
            {
                // Extra labels go to the single-opening systems, door labels to 33 and the 40
                // group, and fixed labels to the rest.
                _titleValidatorA4 = (type is (21 or 22 or 23 or 32 or 38 or 39 or 54 or 57 or 59 or 60 or 61 or 65 or 66 or 67)
                                     ? Localizer.System["Label_ExtraWidth"] : type is 33 or 40 or 42 or 44 or 45 or 47 or 53 ? Localizer.System["Label_WidthDoor"] : Localizer.System["Label_WidthFixed"]).ToString()!;
                _titleValidatorH4 = (type is (21 or 22 or 23 or 32 or 38 or 39 or 54 or 57 or 59 or 60 or 61 or 65 or 66 or 67)
                                     ? Localizer.System["Label_ExtraHeight"] : type is 33 or 40 or 42 or 44 or 45 or 47 or 53 ? Localizer.System["Label_HeightDoor"] : Localizer.System["Label_HeightFixed"]).ToString()!;
            }
        }
        else
        {
            // Every non-finished measure labels row 1 as door, whatever the system.
            _titleValidatorA1 = Localizer.System["Label_WidthDoor"].ToString()!;
            _titleValidatorH1 = Localizer.System["Label_HeightDoor"].ToString()!;
            switch (SystemModel.Uid)
            {
                case 6:
                case 7:
                case 8:
                case 21:
                case 22:
                case 23:
                case 32:
                case 38:
                case 39:
                case 54:
                case 57:
                case 59:
                case 60:
                case 61:
                case 69:
                    _titleValidatorA4 = Localizer.System["Label_ExtraWidth"].ToString()!;
                    _titleValidatorH4 = Localizer.System["Label_ExtraHeight"].ToString()!;
                    break;
                case 9:
                case 10:
                case 11:
                case 24:
                case 25:
                case 28:
                case 34:
                case 37:
                case 42:
                case 44:
                case 45:
                case 47:
                case 48:
                case 51:
                case 52:
                case 53:
                case 55:
                case 58:
                case 65:
                case 66:
                case 67:
                case 70:
                    // The 40-series doors in this group use door labels on row 2; all other listed
                    // systems use fixed labels.
                    _titleValidatorA2 = (SystemModel.Uid is 53 or 45 or 47 or 42 or 44 ? Localizer.System["Label_WidthDoor"] : Localizer.System["Label_WidthFixed"]).ToString()!;
                    _titleValidatorH2 = (SystemModel.Uid is 53 or 45 or 47 or 42 or 44 ? Localizer.System["Label_HeightDoor"] : Localizer.System["Label_HeightFixed"]).ToString()!;
                    break;
                case 12:
                case 13:
                case 14:
                case 15:
                case 16:
                case 17:
                case 26:
                case 27:
                case 35:
                case 56:
                    _titleValidatorA2 = _titleValidatorA3 = _titleValidatorA4 = Localizer.System["Label_WidthFixed"].ToString()!;
                    _titleValidatorH2 = _titleValidatorH3 = _titleValidatorH4 = Localizer.System["Label_HeightFixed"].ToString()!;
                    break;
                case 18:
                case 19:
                case 50:
                    _titleValidatorA2 = Localizer.System["Label_WidthFixed"].ToString()!;
                    _titleValidatorH2 = Localizer.System["Label_HeightFixed"].ToString()!;
                    _titleValidatorA3 = Localizer.System["Label_WidthTop"].ToString()!;
                    _titleValidatorH3 = Localizer.System["Label_HeightTop"].ToString()!;
                    break;
                case 20:
                case 41:
                case 46:
                    _titleValidatorA2 = Localizer.System["Label_WidthFixed"].ToString()!;
                    _titleValidatorH2 = Localizer.System["Label_HeightFixed"].ToString()!;
                    _titleValidatorA3 = Localizer.System["Label_WidthFixed"].ToString()!;
                    _titleValidatorH3 = Localizer.System["Label_HeightFixed"].ToString()!;
                    _titleValidatorA4 = Localizer.System["Label_WidthDoor"].ToString()!;
                    _titleValidatorH4 = Localizer.System["Label_HeightDoor"].ToString()!;
                    break;
                case 43:
                case 49:
                    _titleValidatorA2 = Localizer.System["Label_WidthFixed"].ToString()!;
                    _titleValidatorH2 = Localizer.System["Label_HeightFixed"].ToString()!;
                    _titleValidatorA3 = Localizer.System["Label_WidthDoor"].ToString()!;
                    _titleValidatorH3 = Localizer.System["Label_HeightDoor"].ToString()!;
                    _titleValidatorA4 = Localizer.System["Label_WidthFixed"].ToString()!;
                    _titleValidatorH4 = Localizer.System["Label_HeightFixed"].ToString()!;
                    break;
                case 29:
                case 30:
                case 36:
                case 62:
                case 64:
                    _titleValidatorA2 = _titleValidatorA4 = Localizer.System["Label_WidthFixed"].ToString()!;
                    _titleValidatorH2 = _titleValidatorH4 = Localizer.System["Label_HeightFixed"].ToString()!;
                    _titleValidatorA3 = Localizer.System["Label_LedgeWidth"].ToString()!;
                    _titleValidatorH3 = Localizer.System["Label_LedgeHeight"].ToString()!;
                    break;
                case 31:
                case 33:
                    _titleValidatorA2 = Localizer.System["Label_LedgeWidth"].ToString()!;
                    _titleValidatorH2 = Localizer.System["Label_LedgeHeight"].ToString()!;
                    _titleValidatorA3 = Localizer.System["Label_LedgeWidth"].ToString()!;
                    _titleValidatorH3 = Localizer.System["Label_LedgeHeight"].ToString()!;
                    break;
                case 63:
                    _titleValidatorA3 = Localizer.System["Label_LedgeWidth"].ToString()!;
                    _titleValidatorH3 = Localizer.System["Label_LedgeHeight"].ToString()!;
                    _titleValidatorA2 = _titleValidatorA4 = Localizer.System["Label_WidthFixed"].ToString()!;
                    _titleValidatorH2 = _titleValidatorH4 = Localizer.System["Label_HeightFixed"].ToString()!;
                    break;
            }
        }
    
        // Disaggregate runs only with an overall width present and a measure that passes the
        // validator. Otherwise the breakdown fields and MeasureModel.Disaggregated keep their
        // previous contents.
        if (MeasureModel.FixedWidth is not null && MeasureModelIsValid())
        {
            Disaggregate();
            StateHasChanged();
        }
    }
    #endregion
    #endregion

    #region Methods
    /// <summary>
    /// Card-mode handler for the overlap select. It stores the choice on MeasureModel, recomputes,
    /// then notifies the parent, so the parent receives the refreshed Disaggregated list.
    /// </summary>
    private async Task OnOverlapTypeChanged(int? i)
    {
        // Disaggregate maps 1 to overlap 1 and anything else, including null, to overlap 2 when it
        // chooses an offset row.
        MeasureModel.OverlapType = i;
        Disaggregate();
        StateHasChanged();
        await MeasureModelChanged.InvokeAsync(MeasureModel);
    }

    /// <summary>
    /// Requires OnInitialized to have created the validator; calling it earlier throws.
    /// </summary>
    private bool MeasureModelIsValid()
    {
        return _validatorMeasures!.Validate(MeasureModel).IsValid;
    }

    #region Disaggregate
    /// <summary>
    /// Computes final row values from the already remapped clone, so it must follow
    /// OnParametersSetAsync's remapping and label steps. It sets the row flags, breakdown strings
    /// and quantities, then replaces MeasureModel.Disaggregated with eight (quantity, label, value)
    /// entries.
    /// </summary>
    public void Disaggregate()
    {
        float one;
        float two;
        float three;
        float four;
        float a;
        float b;
        float fiveOne;
        float fiveTwo;
        if (SaleConcept == SaleConcept.FinishedMeasure)
        {
            var type = SystemModel.Uid;
            if (type is 30 or 36 or 63)
            {
                // ?? binds looser than +, so a null dimension yields 0 rather than 0.3. For 30, 36
                // and 63 the door is split: a DoorWidth of 100 gives 100.3 / 2 + 0.3 = 50.45.
                one = (CloneMeasureModel.DoorWidth + 0.3f) / 2 + 0.3f ?? 0;
            }
            else
            {
                // Every other system adds a flat 0.3, so 100 becomes 100.3.
                one = CloneMeasureModel.DoorWidth + 0.3f ?? 0;
            }

            two = CloneMeasureModel.DoorHeight + 0.3f ?? 0;
            three = CloneMeasureModel.FixedWidth + 0.3f ?? 0;
            four = CloneMeasureModel.FixedHeight + 0.3f ?? 0;
            a = CloneMeasureModel.Width + 0.3f ?? 0;
            b = CloneMeasureModel.Height + 0.3f ?? 0;
            fiveOne = CloneMeasureModel.ExtraWidth + 0.3f ?? 0;
            fiveTwo = CloneMeasureModel.ExtraHeight + 0.3f ?? 0;
        }
        else
        {
            // Inside this branch SaleConcept is never FinishedMeasure, so this always evaluates to
            // 1.
            var measureType = (SaleConcept == SaleConcept.FinishedMeasure ? 0 : 1)!;
            // Any MeasureType other than 0, including null, maps to height type 1.
            int? heightType = MeasureModel.MeasureType == 0 ? 0 : 1;
            int? overlapType = MeasureModel.OverlapType == 1 ? 1 : 2;
            // Takes the first offset row that matches measure, height and overlap type and whose
            // SystemId, a comma-separated integer list, contains the Uid. int.Parse throws on any
            // empty or non-numeric entry.
            var disaggregated = ListService.Disaggregated.FirstOrDefault(i =>
            {
                return i.MeasureType == measureType && i.HeightType == heightType && i.Overlap == overlapType && i.SystemId.Split(",", StringSplitOptions.None).Select(int.Parse).Any(uid => uid == SystemModel.Uid);
            });
            // If no row matches, the sum is null and becomes 0, even when the clone has a value.
            // With a match, DoorWidth 80 and an offset d gives 80 + d.
            one = CloneMeasureModel.DoorWidth + disaggregated?.DoorWidth ?? 0;
            two = CloneMeasureModel.DoorHeight + disaggregated?.DoorHeight ?? 0;
            three = CloneMeasureModel.FixedWidth + disaggregated?.FixedWidth ?? 0;
            four = CloneMeasureModel.FixedHeight + disaggregated?.FixedHeight ?? 0;
            a = CloneMeasureModel.Width + disaggregated?.Width ?? 0;
            b = CloneMeasureModel.Height + disaggregated?.Height ?? 0;
            fiveOne = CloneMeasureModel.ExtraWidth + disaggregated?.ExtraWidth ?? 0;
            fiveTwo = CloneMeasureModel.ExtraHeight + disaggregated?.ExtraHeight ?? 0;
        }

        // Row 1 is hidden in card mode only for 65, 66 and 67, whose fixed values are shown on row
        // 2.
        _two = !(SystemModel?.Uid is 65 or 66 or 67);
        // A row appears when either of its two dimensions is non-null and non-zero.
        _four = CloneMeasureModel.FixedWidth is not (null or 0) || CloneMeasureModel.FixedHeight is not (null or 0);
        _six = CloneMeasureModel.Width is not (null or 0) || CloneMeasureModel.Height is not (null or 0);
        // The extra row is suppressed for the single-opening systems even with extra values,
        // because their extras are folded into rows 1 or 2 as "x/y" text.
        bool flag5 = CloneMeasureModel.ExtraWidth is not (null or 0) || CloneMeasureModel.ExtraHeight is not (null or 0);
        if (flag5)
        {
            bool flag6;
            switch (SystemModel?.Uid)
            {
                case 6:
                case 7:
                case 8:
                case 21:
                case 22:
                case 23:
                case 32:
                case 65:
                case 66:
                case 67:
                case 69:
                    flag6 = true;
                    break;
                default:
                    flag6 = false;
                    break;
            }

            flag5 = !flag6;
        }

        _eight = flag5;

        // For these systems a non-zero extra width is shown before the door width, as in
        // "100.3/80.3", while the height below puts the extra after the door value.
        _widthBreakdown1 = SystemModel?.Uid is 6 or 7 or 8 or 21 or 22 or 23 or 32 or 69
                               ? (CloneMeasureModel.ExtraWidth is null or 0 ? one.Formatted() : $"{fiveOne.Formatted()}/{one.Formatted()}")
                               : one.Formatted();

        _heightBreakdown1 = SystemModel?.Uid is 6 or 7 or 8 or 21 or 22 or 23 or 32 or 69
                                ? (CloneMeasureModel.ExtraHeight is null or 0 ? two.Formatted() : $"{two.Formatted()}/{fiveTwo.Formatted()}")
                                : two.Formatted();

        // Both halves of this || reduce to IsChecked and Uid 20, so _isNulorNot makes no
        // difference. In that case row 2 shows the plain pair and row 3 the fixed pair; otherwise
        // row 2 shows the fixed pair.
        _widthBreakdown2 = IsChecked && SystemModel.Uid == 20 && !_isNulorNot ||
                           (IsChecked && SystemModel.Uid == 20 && _isNulorNot)
                               ? a.Formatted()
                               : (SystemModel?.Uid is 65 or 66 or 67
                                      ? (CloneMeasureModel.ExtraWidth is null or 0 ? three.Formatted() : $"{fiveOne.Formatted()}/{three.Formatted()}")
                                      : three.Formatted());

        // For 65, 66 and 67 the height text appends the extra height, gated on ExtraWidth rather
        // than ExtraHeight being non-zero.
        _heightBreakdown2 = IsChecked && SystemModel.Uid == 20 && !_isNulorNot ||
                            (IsChecked && SystemModel.Uid == 20 && _isNulorNot)
                                ? b.Formatted()
                                : (SystemModel?.Uid is 65 or 66 or 67
                                       ? (CloneMeasureModel.ExtraWidth is null or 0 ? four.Formatted() : $"{four.Formatted()}/{fiveTwo.Formatted()}")
                                       : four.Formatted());

        // Mirror of row 2: a checked system 20 puts the fixed pair here, and everything else uses
        // the plain pair.
        _widthBreakdown3 = IsChecked && SystemModel!.Uid == 20 && !_isNulorNot || (IsChecked && SystemModel.Uid == 20 && _isNulorNot) ? three.Formatted() : a.Formatted();
        _heightBreakdown3 = IsChecked && SystemModel.Uid == 20 && !_isNulorNot || (IsChecked && SystemModel.Uid == 20 && _isNulorNot) ? four.Formatted() : b.Formatted();

        // && binds after the is-pattern, so row 4 is blanked only for the listed systems when
        // ExtraWidth is non-zero; otherwise it shows the extra value.
        _widthBreakdown4 = SystemModel?.Uid is 6 or 7 or 8 or 21 or 22 or 23 or 32 or 65 or 66 or 67 or 69 && CloneMeasureModel.ExtraWidth is not (null or 0) ? string.Empty : fiveOne.Formatted();
        _heightBreakdown4 = SystemModel?.Uid is 6 or 7 or 8 or 21 or 22 or 23 or 32 or 65 or 66 or 67 or 69 && CloneMeasureModel.ExtraWidth is not (null or 0)
                                ? string.Empty
                                : fiveTwo.Formatted();

        // The whole ||-expression is the condition. Gap measures of 28, 33, 40, 63, 30 and 36
        // double row 1, as do 41, 46, 49 and 43 when both entered door values are null. A quantity
        // of 3 gives 6, and null gives -1.
        _quantity1 = SaleConcept == SaleConcept.GapMeasure &&
                     SystemModel.Uid is 28 or 33 or 40 or 63 or 30 or 36 ||
                     SaleConcept == SaleConcept.GapMeasure
                     && MeasureModel is { DoorWidth: null, DoorHeight: null } && SystemModel.Uid is 41 or 46 or 49 or 43
                         ? (MeasureModel.Quantity * 2 ?? -1)
                         : MeasureModel.Quantity ?? -1;
        // Row 2 doubles for gap measures of 27, 28 and 36, and under the same null-door rule for
        // the 41 group.
        _quantity2 = SaleConcept == SaleConcept.GapMeasure && SystemModel.Uid is 27 or 28 or 36 ||
                     SaleConcept == SaleConcept.GapMeasure && MeasureModel is
                         { DoorWidth: null, DoorHeight: null } && SystemModel.Uid is 41 or 46 or 49 or 43
                         ? (MeasureModel.Quantity * 2 ?? -1)
                         : MeasureModel.Quantity ?? -1;
        _quantity3 = _quantity4 = MeasureModel.Quantity ?? -1;

        // A new list replaces the old one on every call. Width and height entries alternate for
        // rows 1 to 4 and share that row's quantity and label fields.
        MeasureModel.Disaggregated = new()
            {
                (_quantity1, _titleValidatorA1, _widthBreakdown1),
                (_quantity1, _titleValidatorH1, _heightBreakdown1),
                (_quantity2, _titleValidatorA2, _widthBreakdown2),
                (_quantity2, _titleValidatorH2, _heightBreakdown2),
                (_quantity3, _titleValidatorA3, _widthBreakdown3),
                (_quantity3, _titleValidatorH3, _heightBreakdown3),
                (_quantity4, _titleValidatorA4, _widthBreakdown4),
                (_quantity4, _titleValidatorH4, _heightBreakdown4)
            };
    }
    #endregion
    #endregion

    #region Render
    /// <summary>
    /// Draws from the fields Disaggregate filled, so before the first successful disaggregation it
    /// shows empty text and zero quantities.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Card layout: a header with the title and an edit button, and a body whose rows are each
        // gated by their flag.
        if (IsSalesControl)
        {
            builder.OpenComponent<HxCard>(0);
            builder.AddAttribute(1, "HeaderCssClass", "d-flex justify-content-between");
            builder.AddAttribute(2, "HeaderTemplate", (RenderFragment)(header =>
            {
                header.OpenElement(0, "div");
                header.AddAttribute(1, "class", "my-auto");
                header.AddContent(2, Localizer.Form["Header_DisaggregatedMeasures"].ToString());
                header.CloseElement();
                header.OpenComponent<HxButton>(3);
                header.AddAttribute(4, "Tooltip", Localizer.Form["ButtonEditMeasures_Tooltip"].ToString());
                header.AddAttribute(5, "Color", (ThemeColor?)ThemeColor.Primary);
                header.AddAttribute(6, "Icon", BootstrapIcon.Pencil);
                header.AddAttribute(7, "Outline", (bool?)true);
                // Forwards the click to the parent's EditClicked without any local handling.
                header.AddAttribute(8, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, EditClicked));
                header.CloseComponent();
            }));
            builder.AddAttribute(3, "BodyTemplate", (RenderFragment)(body =>
            {
                // Sequence numbers 0 to 4 are fixed per call site and scoped to this body
                // fragment, which keeps Blazor's diffing stable when rows appear or disappear.
                if (_two)
                    RenderRow(body, 0, _quantity1, _titleValidatorA1, _widthBreakdown1, _titleValidatorH1, _heightBreakdown1, null);
                if (_four)
                    RenderRow(body, 1, _quantity2, _titleValidatorA2, _widthBreakdown2, _titleValidatorH2, _heightBreakdown2, "mt-3");
                if (_six)
                    RenderRow(body, 2, _quantity3, _titleValidatorA3, _widthBreakdown3, _titleValidatorH3, _heightBreakdown3, "mt-3");
                if (_eight)
                    RenderRow(body, 3, _quantity4, _titleValidatorA4, _widthBreakdown4, _titleValidatorH4, _heightBreakdown4, "mt-3");
                // Uses the async handler, which also raises MeasureModelChanged.
                if (_isOverlapVisible)
                    RenderOverlapSelect(body, 4, EventCallback.Factory.Create<int?>(this, new Func<int?, Task>(OnOverlapTypeChanged)));
            }));
            builder.CloseComponent();
            return;
        }

        // Plain layout: row 1 is always drawn, ignoring _two, and the other rows keep their flags.
        RenderRow(builder, 4, _quantity1, _titleValidatorA1, _widthBreakdown1, _titleValidatorH1, _heightBreakdown1, null);
        if (_four)
            RenderRow(builder, 5, _quantity2, _titleValidatorA2, _widthBreakdown2, _titleValidatorH2, _heightBreakdown2, "mt-3");
        if (_six)
            RenderRow(builder, 6, _quantity3, _titleValidatorA3, _widthBreakdown3, _titleValidatorH3, _heightBreakdown3, "mt-3");
        if (_eight)
            RenderRow(builder, 7, _quantity4, _titleValidatorA4, _widthBreakdown4, _titleValidatorH4, _heightBreakdown4, "mt-3");
        if (_isOverlapVisible)
        {
            // This inline handler recomputes and re-renders but, unlike the card version, does not
            // raise MeasureModelChanged.
            RenderOverlapSelect(builder, 8, EventCallback.Factory.Create<int?>(this, new Action<int?>(i =>
            {
                MeasureModel.OverlapType = i;
                Disaggregate();
                StateHasChanged();
            })));
        }
    }

    /// <summary>
    /// Static helper that wraps one DisaggregatedRow in a region, so the caller's single sequence
    /// number scopes the inner 0 to 6 numbers. ContainerCssClass is passed only when non-null,
    /// leaving the row's own default otherwise.
    /// </summary>
    private static void RenderRow(RenderTreeBuilder builder, int sequence, int quantity, string firstLabel, string firstValue, string secondLabel, string secondValue, string? containerCssClass)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<DisaggregatedRow>(0);
        builder.AddAttribute(1, "Quantity", quantity);
        builder.AddAttribute(2, "FirstLabel", firstLabel);
        builder.AddAttribute(3, "FirstValue", firstValue);
        builder.AddAttribute(4, "SecondLabel", secondLabel);
        builder.AddAttribute(5, "SecondValue", secondValue);
        if (containerCssClass != null)
            builder.AddAttribute(6, "ContainerCssClass", containerCssClass);
        builder.CloseComponent();
        builder.CloseRegion();
    }

    /// <summary>
    /// Renders an HxSelect offering overlap 1 or 2, bound to MeasureModel.OverlapType; selection
    /// changes go to the supplied callback.
    /// </summary>
    private void RenderOverlapSelect(RenderTreeBuilder builder, int sequence, EventCallback<int?> valueChanged)
    {
        builder.OpenRegion(sequence);
        builder.OpenComponent<HxSelect<int?, int>>(0);
        builder.AddAttribute(1, "Label", Localizer.Form["Label_Overlap"].ToString());
        builder.AddAttribute(2, "Data", (IEnumerable<int>)new List<int> { 1, 2 });
        builder.AddAttribute(3, "Value", MeasureModel.OverlapType);
        // Blazor input components use this expression to identify the bound field, for example for
        // validation.
        builder.AddAttribute(4, "ValueExpression", (Expression<Func<int?>>)(() => MeasureModel.OverlapType));
        builder.AddAttribute(5, "ValueSelector", (Func<int, int?>)(i => i));
        builder.AddAttribute(6, "ValueChanged", valueChanged);
        builder.AddAttribute(7, "TextSelector", (Func<int, string>)(i => i.ToString()));
        // Non-nullable with unsorted data, so the list shows 1 then 2 with no empty choice.
        builder.AddAttribute(8, "Nullable", (bool?)false);
        builder.AddAttribute(9, "AutoSort", false);
        builder.AddAttribute(10, "CssClass", "mt-3");
        builder.CloseComponent();
        builder.CloseRegion();
    }
    #endregion
}
