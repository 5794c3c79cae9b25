/*
 * Renders one order's details as HTML fragments for the component's markup. OnParametersSetAsync
 * checks Model's runtime type, clears and then sets one of three typed fields, loads the lookup
 * lists that type needs and, for measure orders, builds measure and system-model data into
 * _wrapper. The template helpers then read whichever typed field is set. Specifications lists
 * processing steps, each marked idle, current or done by comparing its place in the order's
 * process sequence with the Process parameter. GetSpecs, GetDimensions, GetConcept and GetQuantity
 * format strings taken from the view's Selector. ListService is set up in OnInitialized, before
 * any lookup is awaited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Data.Models;
using Data.Support.Systems;
using Data.Views;
using Data.Views.Base;
using Microsoft.AspNetCore.Components;
using WebApp.Localization.Di;
using WebApp.Models;
using WebApp.Services;
using WebApp.Services.List;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using SaleConcept = WebApp.Support.Enums.SaleConcept;
using ProcessOrder = WebApp.Support.Enums.ProcessOrder;

namespace WebApp.Shared.OrderTemplates
{
    public partial class OrderDetails : ComponentBase
    {
        #region Variables

        /// <summary>
        /// At most one of these three is non-null after OnParametersSetAsync, because all three are
        /// reset before the switch. The getters below test them in this order: cut-to-size, then
        /// glass sheet, then measure.
        /// </summary>
        private OrderCutToSizeDetailsView? _orderCutToSize;
        private OrderGlassSheetDetailsView? _orderGlassSheet;
        private OrderMeasureDetailsView? _orderMeasure;

        #endregion

        #region Dependency injection

        [Inject] public ILocalizer Localizer { get; set; } = default!;
        [Inject] public IDataService DataService { get; set; } = default!;
        [Inject] public IListService ListService { get; set; } = default!;

        #endregion

        #region Parameters

        /// <summary>
        /// Must be one of the three details views handled in OnParametersSetAsync. Any other type,
        /// or null, reaches the default branch there and throws.
        /// </summary>
        [Parameter, EditorRequired] public IOrderDetailsView Model { get; set; } = default!;
        /// <summary>
        /// The step the order has reached, which ProcessValidator compares against each step. If it
        /// is null or absent from the sequence, FindIndex gives -1, so every step that is found in
        /// the sequence shows as Idle.
        /// </summary>
        [Parameter, EditorRequired] public ProcessOrder? Process { get; set; } = default!;

        #endregion

        #region References

        /// <summary>
        /// Captures four groups: the digits after GlassType, the glass-type text, the digits after
        /// Thickness and the thickness text. The lazy .*? between the tags allows other markup
        /// between them and stops at the first closing tag.
        /// </summary>
        [GeneratedRegexAttribute("<GlassType([0-9]+)>(.*?)<\\/GlassType>.*?<Thickness([0-9]+)>(.*?)<\\/Thickness>")]
        private static partial Regex SpecsRegex();

        #endregion

        // 🔽 System -----------------------------------------------------------------------------------------------
        private readonly SystemModelWrapper _wrapper = new();

        #region Lifecycles

        /// <summary>
        /// Sets up the list service once for the component. The Get* calls awaited in
        /// OnParametersSetAsync fill the lists that Spec reads later.
        /// </summary>
        protected override void OnInitialized()
        {
            // The Customers argument is passed as given. The lists used here are fetched through
            // the separate Get* calls.
            ListService.Setup(DataService, Support.Enums.Component.Customers);
        }

        /// <summary>
        /// Runs on every parameter change. The fields are cleared first so that a Model of a
        /// different type than the last render cannot leave a stale field set.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            _orderCutToSize = null;
            _orderGlassSheet = null;
            _orderMeasure = null;

            switch (Model)
            {
                case OrderCutToSizeDetailsView orderCutToSize:
                    // The lookup lists are loaded only when the order uses them. Spec looks up
                    // names by Id with ?., so when no match is found the concatenation still
                    // yields " — " followed by the side or number.
                    if (orderCutToSize.FrostedGlassType is not null)
                        await ListService.GetFrostedGlasses();

                    if (orderCutToSize.CornerType is not null)
                        await ListService.GetRoundedCorners();

                    _orderCutToSize = orderCutToSize;
                    break;
                case OrderGlassSheetDetailsView orderGlassSheet:
                    _orderGlassSheet = orderGlassSheet;
                    break;
                case OrderMeasureDetailsView orderMeasure:
                    // Measure orders always need the system models, because the order's model and
                    // its components feed _wrapper.
                    await ListService.GetSystemModels();

                    if (orderMeasure.FrostedGlassType is not null)
                        await ListService.GetFrostedGlasses();

                    // The order's SystemModelId must match a loaded model. Otherwise
                    // InvalidOperationException aborts the parameter set before _orderMeasure is
                    // assigned.
                    var systemModel = ListService.SystemModels?.FirstOrDefault((j) => j.Id == orderMeasure.SystemModelId) ??
                                      throw new InvalidOperationException();
                    // Each nullable numeric code defaults to -1 before the enum conversion. A null
                    // Components collection leaves components null rather than empty.
                    var components = systemModel.Components?.Select((j) => new SystemComponentC
                    {
                        Type = (j.Type ?? -1).ToSystemComponentType(),
                        Base = (j.Base ?? -1).ToSystemComponentBase(),
                        Position = (j.Position ?? -1).ToSystemComponentPosition(),
                        Percent = (j.Percent ?? -1).ToSystemComponentPositionPercent()
                    }).ToList();

                    // Concept falls back to GapMeasure here, as FinishedMeasure below does.
                    _wrapper.MeasureModel = new OrderMeasure
                    {
                        FixedWidth = orderMeasure.FixedWidth,
                        FixedHeight = orderMeasure.FixedHeight,
                        DoorWidth = orderMeasure.DoorWidth,
                        DoorHeight = orderMeasure.DoorHeight,
                        Width = orderMeasure.Width,
                        Height = orderMeasure.Height,
                        ExtraWidth = orderMeasure.ExtraWidth,
                        ExtraHeight = orderMeasure.ExtraHeight,
                        Concept = orderMeasure.Concept ?? (int) SaleConcept.GapMeasure,
                        Quantity = orderMeasure.Quantity,
                        MeasureType = orderMeasure.MeasureType,
                        OverlapType = orderMeasure.OverlapType
                    };

                    // Null Type, Subtype, Remark and Uid also fall back to -1, the same convention
                    // used for the components above.
                    _wrapper.SystemModel = new SystemModelC
                    {
                        Id = systemModel.Id,
                        Type = (systemModel.Type ?? -1).ToSystemType(),
                        SubType = (systemModel.Subtype ?? -1).ToSystemSubType(),
                        Remark = (systemModel.Remark ?? -1).ToSystemRemark(),
                        Uid = systemModel.Uid ?? -1,
                        Components = components
                    };

                    // Keys 0 to 7 pair with the eight measures in this fixed order: fixed width,
                    // fixed height, door width, door height, width, height, extra width, extra
                    // height. Null measures stay in the list as null values.
                    _wrapper.LabelSystemsMeasure = new List<KeyValuePair<int, float?>>
                    {
                        new KeyValuePair<int, float?>(0, orderMeasure.FixedWidth),
                        new KeyValuePair<int, float?>(1, orderMeasure.FixedHeight),
                        new KeyValuePair<int, float?>(2, orderMeasure.DoorWidth),
                        new KeyValuePair<int, float?>(3, orderMeasure.DoorHeight),
                        new KeyValuePair<int, float?>(4, orderMeasure.Width),
                        new KeyValuePair<int, float?>(5, orderMeasure.Height),
                        new KeyValuePair<int, float?>(6, orderMeasure.ExtraWidth),
                        new KeyValuePair<int, float?>(7, orderMeasure.ExtraHeight)
                    };

                    // Only the two known concepts are accepted. A null Concept is a gap measure,
                    // as MeasureModel above defaults it.
                    _wrapper.FinishedMeasure = orderMeasure.Concept switch
                    {
                        not null when orderMeasure.Concept == SaleConcept.FinishedMeasure.ToInt() => true,
                        not null when orderMeasure.Concept == SaleConcept.GapMeasure.ToInt() => false,
                        null => false,
                        _ => throw new InvalidOperationException()
                    };

                    // Assigned last, so if anything above throws, no typed field is set and the
                    // getters fall through to their empty results.
                    _orderMeasure = orderMeasure;
                    break;
                default:
                    // Also reached when Model is null, because a null value matches no type
                    // pattern.
                    throw new ArgumentOutOfRangeException(nameof(Model), Model, null);
            }
        }

        #endregion

        #region Templates

        #region Functions

        /// <summary>
        /// The leading space lets the result be appended directly after "list-group-item" in
        /// Wrapper. Disabled and Idle rows get no extra class.
        /// </summary>
        private static string CssSelector(ProcessStatus value)
        {
            return value switch
            {
                ProcessStatus.Current => " list-group-item-primary",
                ProcessStatus.Disabled or ProcessStatus.Idle => string.Empty,
                ProcessStatus.Success => " list-group-item-success",
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        /// <summary>
        /// Only Success gets the checked icon. Current is shown by CssSelector's highlight class,
        /// not by the icon.
        /// </summary>
        private static string IconSelector(ProcessStatus value)
        {
            return value switch
            {
                ProcessStatus.Current or ProcessStatus.Disabled or ProcessStatus.Idle =>
                    "<i class=\"bi bi-square me-3\"></i>",
                ProcessStatus.Success => "<i class=\"bi bi-check-square me-3\"></i>",
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        /// <summary>
        /// Only cut-to-size and measure orders have a process list. A glass-sheet Model throws
        /// here, but Spec calls this only for those two view types.
        /// </summary>
        private ProcessStatus ProcessValidator(ProcessOrder expectedProcess)
        {
            var processSequence = Model switch
            {
                OrderCutToSizeDetailsView orderCutToSize => orderCutToSize.GetProcessList().ToList(),
                OrderMeasureDetailsView orderMeasure => orderMeasure.GetProcessList().ToList(),
                _ => throw new ArgumentOutOfRangeException(nameof(Model), Model, null)
            };

            // FindIndex returns -1 when no match is found, which is the case for a null Process.
            var position = processSequence.FindIndex((i) =>
                i == Process);

            var positionExpected = processSequence.FindIndex((i) =>
                i == expectedProcess);

            // Example with sequence [A, B, C] and Process = B (index 1): expected A (0) is
            // Success, expected B is Current and expected C (2) is Idle. If expectedProcess is not
            // in the sequence, positionExpected is -1, so any found Process yields Success.
            return position switch
            {
                _ when position < positionExpected => ProcessStatus.Idle,
                _ when position == positionExpected => ProcessStatus.Current,
                _ => ProcessStatus.Success
            };
        }

        /// <summary>
        /// Builds one list-group row: the status class, the status icon, the bold header, then the
        /// value. The header is inserted as given, while the value is HTML-encoded.
        /// </summary>
        private static string Wrapper(string header, string value, ProcessStatus status = ProcessStatus.Idle)
        {
            var htmlString = new StringBuilder();
            htmlString.Append($"<div class=\"list-group-item{CssSelector(status)}\">");
            htmlString.Append(IconSelector(status));
            htmlString.Append($"<b>{header}: </b>{WebUtility.HtmlEncode(value)}</div>");
            return htmlString.ToString();
        }

        /// <summary>
        /// Returns one HTML row for the named spec, or an empty string when the order's flag is
        /// off, its field is null or spec is null. An unknown spec name or view type throws.
        /// Several specs share the Process step, and Design is tied to the FrostedGlass step.
        /// </summary>
        private string Spec(IViewModel value, string spec)
        {
            return value switch
            {
                OrderCutToSizeDetailsView orderCutToSize => spec switch
                {
                    "SeamedEdge" => orderCutToSize.SeamedEdge
                        ? Wrapper(Localizer.Grid["Header_SeamedEdge"], Localizer.Shared["Seamed_Edge"],
                            ProcessValidator(ProcessOrder.Process))
                        : null,
                    "FlatEdge" => orderCutToSize.FlatEdge
                        ? Wrapper(Localizer.Grid["Header_FlatEdge"], Localizer.Shared["Flat_Edge"],
                            ProcessValidator(ProcessOrder.FlatEdge))
                        : null,
                    "Processed" => orderCutToSize.Processed
                        ? Wrapper(Localizer.Grid["Header_Process"], Localizer.Shared["Applicable"],
                            ProcessValidator(ProcessOrder.Process))
                        : null,
                    "BevelEdgeType" => orderCutToSize.BevelEdgeType is not null
                        ? Wrapper(Localizer.Grid["Header_BevelEdge"],
                            orderCutToSize.BevelEdgeProcess.To<MaquilaProcessType>()
                                .ToString(Localizer, true) + " — " +
                            orderCutToSize.BevelEdgeType.To<BevelType>().ToString(Localizer, true),
                            ProcessValidator(ProcessOrder.BevelEdge))
                        : null,
                    "FrostedGlassType" => orderCutToSize.FrostedGlassType is not null
                        ? Wrapper(Localizer.Grid["Header_FrostedGlass"], ListService.FrostedGlasses?
                                                                              .FirstOrDefault((j) =>
                                                                                  j.Id == orderCutToSize
                                                                                      .FrostedGlassType)
                                                                              ?.Name + " — " +
                                                                          orderCutToSize.FrostedGlassSide
                                                                              .To<FrostedGlassSide>()
                                                                              .ToString(Localizer, true),
                            ProcessValidator(ProcessOrder.FrostedGlass))
                        : null,
                    "Design" => orderCutToSize.Design
                        ? Wrapper(Localizer.Modal["GlassDesign_Title"], Localizer.Shared["Applicable"],
                            ProcessValidator(ProcessOrder.FrostedGlass))
                        : null,
                    "CornerType" => orderCutToSize.CornerType is not null
                        ? Wrapper(Localizer.Modal["RoundedCorners_Title"], ListService.RoundedCorners?
                                                                                .FirstOrDefault((j) =>
                                                                                    j.Id ==
                                                                                    orderCutToSize
                                                                                        .CornerType)
                                                                                ?.Name + " — " +
                                                                        orderCutToSize.CornerNumber,
                            ProcessValidator(ProcessOrder.Process))
                        : null,
                    "DrillingType" => orderCutToSize.DrillingType is not null
                        ? Wrapper(Localizer.Modal["Drilling_Title"],
                            orderCutToSize.DrillingType.To<DrillingType>().ToString(Localizer, true) + " — " +
                            orderCutToSize.DrillingNumber, ProcessValidator(ProcessOrder.Process))
                        : null,
                    "PerforationNumber" => orderCutToSize.PerforationNumber is not null
                        ? Wrapper(Localizer.Modal["Perforation_Title"],
                            (orderCutToSize.PerforationType ?? Localizer.Shared["Not_Applicable"]) +
                            " — " +
                            orderCutToSize.PerforationNumber, ProcessValidator(ProcessOrder.Process))
                        : null,
                    null => null,
                    _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
                },
                OrderMeasureDetailsView orderMeasure => spec switch
                {
                    "FrostedGlassType" => orderMeasure.FrostedGlassType is not null
                        ? Wrapper(Localizer.Grid["Header_FrostedGlass"], ListService.FrostedGlasses?
                                                                              .FirstOrDefault((j) => j.Id ==
                                                                                  orderMeasure.FrostedGlassType)
                                                                              ?.Name + " — " +
                                                                          orderMeasure.FrostedGlassSide
                                                                              .To<FrostedGlassSide>()
                                                                              .ToString(Localizer, true),
                            ProcessValidator(ProcessOrder.FrostedGlass))
                        : null,
                    "Design" => orderMeasure.Design
                        ? Wrapper(Localizer.Modal["GlassDesign_Title"], Localizer.Shared["Applicable"],
                            ProcessValidator(ProcessOrder.FrostedGlass))
                        : null,
                    "DrillingType" => orderMeasure.DrillingType is not null
                        ? Wrapper(Localizer.Modal["Drilling_Title"],
                            orderMeasure.DrillingType.To<DrillingType>().ToString(Localizer, true) + " — " +
                            orderMeasure.DrillingNumber, ProcessValidator(ProcessOrder.Process))
                        : null,
                    "PerforationNumber" => orderMeasure.PerforationNumber is not null
                        ? Wrapper(Localizer.Modal["Perforation_Title"],
                            (orderMeasure.PerforationType ?? Localizer.Shared["Not_Applicable"]) +
                            " — " +
                            orderMeasure.PerforationNumber, ProcessValidator(ProcessOrder.Process))
                        : null,
                    null => null,
                    _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
                },
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            } ?? string.Empty;
        }

        private string Specifications()
        {
            var htmlString = new StringBuilder();

            // Rows appear in this fixed order whatever the order's process sequence is. Each Spec
            // call contributes nothing when its feature is absent.
            if (_orderCutToSize is not null)
            {
                htmlString.Append(Spec(_orderCutToSize, "SeamedEdge"));
                htmlString.Append(Spec(_orderCutToSize, "Processed"));
                htmlString.Append(Spec(_orderCutToSize, "CornerType"));
                htmlString.Append(Spec(_orderCutToSize, "DrillingType"));
                htmlString.Append(Spec(_orderCutToSize, "PerforationNumber"));
                htmlString.Append(Spec(_orderCutToSize, "FlatEdge"));
                htmlString.Append(Spec(_orderCutToSize, "BevelEdgeType"));
                htmlString.Append(Spec(_orderCutToSize, "FrostedGlassType"));
                htmlString.Append(Spec(_orderCutToSize, "Design"));
            }

            // Measure orders support only four of the specs. Asking Spec for a cut-to-size-only
            // name here would throw.
            if (_orderMeasure is not null)
            {
                htmlString.Append(Spec(_orderMeasure, "DrillingType"));
                htmlString.Append(Spec(_orderMeasure, "PerforationNumber"));
                htmlString.Append(Spec(_orderMeasure, "FrostedGlassType"));
                htmlString.Append(Spec(_orderMeasure, "Design"));
            }

            // If no spec produced a row, the list group holds the localized Not_Applicable text
            // instead of rows.
            return "<div class=\"list-group\">" +
                   (string.IsNullOrEmpty(htmlString.ToString())
                       ? Localizer.Shared["Not_Applicable"]
                       : htmlString.ToString()) + "</div>";
        }

        /// <summary>
        /// Uses the same type precedence as the other getters. With no typed field set, the regex
        /// runs on an empty string and the method returns empty.
        /// </summary>
        private string GetSpecs()
        {
            var specsGlass = _orderCutToSize is not null
                ? _orderCutToSize.Selector("Specs", Localizer)
                : _orderGlassSheet is not null
                    ? _orderGlassSheet.Selector("Specs", Localizer)
                    : _orderMeasure is not null
                        ? _orderMeasure.Selector("Specs", Localizer)
                        : string.Empty;

            // The matches are used only to check whether the pattern occurs. The values come from
            // Split below.
            var matches = SpecsRegex().Matches(specsGlass);
            var htmlString = new StringBuilder();

            if (matches.Count != 0)
            {
                // Split with capturing groups puts the text before the first match at [0] and the
                // four groups at [1] to [4]. For example,
                // "<GlassType3>Clear</GlassType><Thickness6>6mm</Thickness>" gives ["", "3",
                // "Clear", "6", "6mm", ""], so 3 colours "Clear" and 6 colours "6mm".
                var result = SpecsRegex().Split(specsGlass);
                htmlString.Append(
                    $"<span style=\"color: {int.Parse(result[1]).ToColorAsHex(true)}\">{WebUtility.HtmlEncode(result[2])}</span>");
                htmlString.Append(" — ");
                htmlString.Append(
                    $"<span style=\"color: {int.Parse(result[3]).ToColorAsHex(false)}\">{WebUtility.HtmlEncode(result[4])}</span>");
            }

            return htmlString.ToString();
        }

        /// <summary>
        /// Has no measure branch, so measure orders get an empty dimensions string.
        /// </summary>
        private string GetDimensions()
        {
            return _orderCutToSize is not null
                ? _orderCutToSize.Selector("Dimensions", Localizer)
                : _orderGlassSheet is not null
                    ? _orderGlassSheet.Selector("Dimensions", Localizer)
                    : string.Empty;
        }

        /// <summary>
        /// Same precedence chain as GetSpecs. The formatting is left to each view's Selector.
        /// </summary>
        private string GetConcept()
        {
            return _orderCutToSize is not null
                ? _orderCutToSize.Selector("Concept", Localizer)
                : _orderGlassSheet is not null
                    ? _orderGlassSheet.Selector("Concept", Localizer)
                    : _orderMeasure is not null
                        ? _orderMeasure.Selector("Concept", Localizer)
                        : string.Empty;
        }

        /// <summary>
        /// Same precedence chain. Returns empty only when no typed field was set, which cannot
        /// happen after a successful parameter set.
        /// </summary>
        private string GetQuantity()
        {
            return _orderCutToSize is not null
                ? _orderCutToSize.Selector("Quantity", Localizer)
                : _orderGlassSheet is not null
                    ? _orderGlassSheet.Selector("Quantity", Localizer)
                    : _orderMeasure is not null
                        ? _orderMeasure.Selector("Quantity", Localizer)
                        : string.Empty;
        }

        #endregion

        #endregion
    }
}
