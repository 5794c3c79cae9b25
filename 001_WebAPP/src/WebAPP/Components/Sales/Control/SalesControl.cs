/*
 * Loads or starts a sales note, then tracks changes to its order lines against snapshots taken at
 * load time. On start it either fetches an existing note by id or fills a new one with defaults,
 * and both paths end in InitializeNote, which sets the display fields and publishes the note as
 * ViewItem. ValidateModels runs for the last active tab. It cleans and merges the lines, calls
 * SearchForModifications to diff each line against its snapshot in _data, and calls
 * ChangeRenderStatus to turn the resulting ItemStatus into edit and visibility flags. The
 * snapshots in _data must be filled by OnNoteUpdated before any comparison can find a match.
 */
using Data.Models;
using Data.Models.Base;
using Data.Support.Enums;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using ObjectsComparer;
using WebApp.Support.Comparers;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Validation;
using Extensions = WebApp.Support.Extensions.Extensions;

namespace WebApp.Components.Sales.Control
{
    public partial class SalesControl : TabComponent<Note, Note>
    {

        /// <summary>
        /// Route or caller value holding the note id as text; anything that does not parse as an
        /// int starts a new note.
        /// </summary>
        [Parameter]
        public string? NoteId { get; set; }

        /// <summary>
        /// Chooses between loading and creating, so "42" loads note 42, while null or "abc" builds
        /// a new note from defaults.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();
            // Gives the view an empty note to render while the async load or default fetch is
            // still running.
            ViewItem = new Note();

            if (int.TryParse(NoteId, out var noteId))
            {
                await OnNoteUpdated(noteId);
            }
            else
            {
                await InitializeNote();
            }
        }

        /// <summary>
        /// Fills defaults only for a new note; with false it assumes ModelItem is already loaded
        /// and only derives the display fields.
        /// </summary>
        private async Task InitializeNote(bool isNewNote = true)
        {
            if (isNewNote)
            {
                ModelItem = await EntityService.GetDefaults<Note>();
                ModelItem.Date = await DataService.GetDate(true);
                // Drops whole seconds from the date, so 10:15:42 becomes 10:15:00; any sub-second
                // part stays, and a null date stays null.
                ModelItem.Date = ModelItem.Date?.AddSeconds(ModelItem.Date == null ? 0 : -ModelItem.Date.Value.Second);
                // Priority date is the note date moved five business days ahead by the
                // AddBusinessDays extension.
                ModelItem.PriorityDate = ModelItem.Date?.AddBusinessDays(5);
                ModelItem.BranchOffice = UtilityService.GetBranchOffice(true).ToInt<BranchOffice>();

                // Reuses the employee last stored under "note_employee", falling back to the
                // default's employee.
                var typedEmployee = LocalStorage.Get<Employee>("note_employee", ModelItem.Employee);
                // With no stored or default employee the id becomes 0 and Employee becomes null.
                ModelItem.EmployeeId = typedEmployee?.Id ?? 0;
                ModelItem.Employee = typedEmployee;
            }

            // Stops before deriving fields when no note is available, leaving ViewItem as it was.
            if (ModelItem is null)
            {
                return;
            }

            // Builds an "HH:mm" text such as "14:05" from the priority date; a null date formats
            // both parts as empty, giving ":".
            ModelItem.PriorityHour =
                $"{ModelItem.PriorityDate:HH}:{ModelItem.PriorityDate:mm}";

            ModelItem.CustomerName = ModelItem.Selector("Customer.Name", Loc);
            ModelItem.EmployeeName = ModelItem.Selector("Employee.Name", Loc);

            // ViewItem points to the same note instance, not a copy, so later edits to ModelItem
            // show in the view.
            ViewItem = ModelItem;
        }

        /// <summary>
        /// Marks a line Unchanged or Modified by comparing it with its load-time snapshot in _data
        /// (found by Guid), stores the differences on the line, and returns true only if there are
        /// any; read-only mode, a missing note or a missing snapshot return false without touching
        /// the line.
        /// </summary>
        private bool SearchForModifications(IOrderModel orderModel)
        {
            if (DisplayMode == ComponentDisplayMode.ReadOnly || ModelItem is null)
            {
                return false;
            }

            switch (orderModel)
            {
                case OrderCutToSize thisOrder:
                    {
                        // Deleted cut-to-size lines keep their status and are never diffed.
                        if (thisOrder.ItemStatus.To<ItemStatus>() == ItemStatus.Deleted)
                        {
                            return false;
                        }

                        var thisNote = _data!.FirstOrDefault(i => i.Guid == thisOrder.Guid)
                            as OrderCutToSize;

                        if (thisNote is null)
                        {
                            return false;
                        }

                        // Status, the difference list and visibility are bookkeeping written by
                        // this method and ChangeRenderStatus, so they are left out or they would
                        // always differ from the snapshot.
                        var comparer = new ObjectsComparer.Comparer<OrderCutToSize>();
                        comparer.AddComparerOverride(() => thisOrder.Differences, DoNotCompareValueComparer.Instance);
                        comparer.IgnoreMember(nameof(OrderCutToSize.ItemStatus));
                        comparer.IgnoreMember(nameof(OrderCutToSize.Differences));
                        comparer.IgnoreMember(nameof(OrderCutToSize.Visibility));

                        // Compare returns true when no compared member differs, which maps to
                        // Unchanged.
                        thisOrder.ItemStatus = (comparer.Compare(thisNote, thisOrder, out var differences) 
                                                    ? ItemStatus.Unchanged 
                                                    : ItemStatus.Modified)
                                                    .ToInt<ItemStatus>();

                        thisOrder.Differences = differences.ToList();

                        break;
                    }
                case OrderGlassFitting thisOrder:
                    {
                        var thisNote = _data!.FirstOrDefault(i => i.Guid == thisOrder.Guid)
                            as OrderGlassFitting;

                        if (thisNote is null)
                        {
                            return false;
                        }

                        // Same diff as above but without a deleted check or a visibility
                        // exclusion, so visibility changes count here.
                        var comparer = new ObjectsComparer.Comparer<OrderGlassFitting>();
                        comparer.AddComparerOverride(() => thisOrder.Differences, DoNotCompareValueComparer.Instance);
                        comparer.IgnoreMember(nameof(OrderGlassFitting.ItemStatus));
                        comparer.IgnoreMember(nameof(OrderGlassFitting.Differences));

                        thisOrder.ItemStatus = (comparer.Compare(thisNote, thisOrder, out var differences)
                                                    ? ItemStatus.Unchanged
                                                    : ItemStatus.Modified)
                                                    .ToInt<ItemStatus>();

                        thisOrder.Differences = differences.ToList();

                        break;
                    }
                case OrderGlassSheet thisOrder:
                    {
                        var thisNote = _data!.FirstOrDefault(i => i.Guid == thisOrder.Guid)
                            as OrderGlassSheet;

                        if (thisNote is null)
                        {
                            return false;
                        }

                        var comparer = new ObjectsComparer.Comparer<OrderGlassSheet>();
                        comparer.AddComparerOverride(() => thisOrder.Differences, DoNotCompareValueComparer.Instance);
                        comparer.IgnoreMember(nameof(OrderGlassSheet.ItemStatus));
                        comparer.IgnoreMember(nameof(OrderGlassSheet.Differences));

                        thisOrder.ItemStatus = (comparer.Compare(thisNote, thisOrder, out var differences)
                                                    ? ItemStatus.Unchanged
                                                    : ItemStatus.Modified)
                                                    .ToInt<ItemStatus>();

                        thisOrder.Differences = differences.ToList();

                        break;
                    }
                case OrderMeasure thisOrder:
                    {
                        var thisNote = _data!.FirstOrDefault(i => i.Guid == thisOrder.Guid)
                            as OrderMeasure;

                        if (thisNote is null)
                        {
                            return false;
                        }

                        // Measure lines also skip derived, display and nested-order members, so
                        // only the line's own input values decide Modified.
                        var comparer = new ObjectsComparer.Comparer<OrderMeasure>();
                        comparer.AddComparerOverride(() => thisOrder.Differences, DoNotCompareValueComparer.Instance);
                        comparer.IgnoreMember(nameof(OrderMeasure.ItemStatus));
                        comparer.IgnoreMember(nameof(OrderMeasure.Differences));
                        comparer.IgnoreMember(nameof(OrderMeasure.SystemModel));
                        comparer.IgnoreMember(nameof(OrderMeasure.MeasureTypeNeeded));
                        comparer.IgnoreMember(nameof(OrderMeasure.Index));
                        comparer.IgnoreMember(nameof(OrderMeasure.SystemModelImage));
                        comparer.IgnoreMember(nameof(OrderMeasure.Disaggregated));
                        comparer.IgnoreMember(nameof(OrderMeasure.SpacerThicknessMinimum));
                        comparer.IgnoreMember(nameof(OrderMeasure.SubtotalText));
                        comparer.IgnoreMember(nameof(OrderMeasure.TotalText));
                        comparer.IgnoreMember(nameof(OrderMeasure.SystemModel));

                        comparer.IgnoreMember(nameof(OrderMeasure.CutToSizeOrders));
                        comparer.IgnoreMember(nameof(OrderMeasure.MeasureOrders));
                        comparer.IgnoreMember(nameof(OrderMeasure.FapOrders));

                        comparer.IgnoreMember(nameof(OrderMeasure.SystemLaminatedNotTempered));
                        comparer.IgnoreMember(nameof(OrderMeasure.SystemLaminatedTempered));
                        comparer.IgnoreMember(nameof(OrderMeasure.SystemLaminatedArmored));
                        comparer.IgnoreMember(nameof(OrderMeasure.SystemDuoventTempered));
                        comparer.IgnoreMember(nameof(OrderMeasure.SystemProcessTempered));

                        comparer.IgnoreMember(nameof(OrderMeasure.GlassTypeCutToSize));
                        comparer.IgnoreMember(nameof(OrderMeasure.GlassTypeCutToSizeLaminateNotTempered));
                        comparer.IgnoreMember(nameof(OrderMeasure.GlassTypeCutToSizeLaminateArmored));

                        thisOrder.ItemStatus = (comparer.Compare(thisNote, thisOrder, out var differences)
                                                    ? ItemStatus.Unchanged
                                                    : ItemStatus.Modified)
                                                    .ToInt<ItemStatus>();

                        thisOrder.Differences = differences.ToList();

                        break;
                    }

                default:
                    // Any other IOrderModel type is rejected with an exception rather than being
                    // treated as unchanged.
                    throw new ArgumentOutOfRangeException(nameof(orderModel), orderModel, null);
            }

            // A null difference list counts as no modification.
            return (orderModel.Differences ?? new List<Difference>())
                .Any();
        }

        /// <summary>
        /// Derives UI flags from ItemStatus and IsActive. For example, a Deleted line with IsActive
        /// false gets IsEditable false, IsUpdated true, IsActive true and IsNew false.
        /// </summary>
        private static void ChangeRenderStatus(IOrderModel orderModel)
        {
            // Only active, non-deleted lines can be edited.
            orderModel.IsEditable = orderModel.IsActive && orderModel.ItemStatus.To<ItemStatus>() != ItemStatus.Deleted;

            orderModel.Visibility = (
                IsUpdated: orderModel.ItemStatus.To<ItemStatus>() == ItemStatus.Modified ||
                         orderModel.ItemStatus.To<ItemStatus>() == ItemStatus.Deleted ||
                         orderModel.ItemStatus.To<ItemStatus>() == ItemStatus.Deleted && !orderModel.IsActive,
                IsActive: orderModel.ItemStatus.To<ItemStatus>() == ItemStatus.Unchanged ||
                          orderModel.ItemStatus.To<ItemStatus>() == ItemStatus.Added ||
                          orderModel.ItemStatus.To<ItemStatus>() == ItemStatus.Deleted && !orderModel.IsActive,
                IsNew: orderModel.ItemStatus.To<ItemStatus>() == ItemStatus.Added
                );
        }

        /// <summary>
        /// Ends the progress indicator once the system lists have loaded and sets ShouldCall for
        /// the base component to act on.
        /// </summary>
        private void OnSystemsLoaded()
        {
            HideProgress();
            ShouldCall = true;
        }

        private void OnTabChanged((TabType, SystemType) tuple)
        {
            // Stores the localized plural label of the new system type, looked up with the key
            // "<name>-Plural", before the base class handles the switch.
            _systemType = Loc.Enum[$"{tuple.Item2.GetName(true, false)}-Plural"];

            base.OnTabChanged(tuple);
        }

        /// <summary>
        /// Loads note noteId, snapshots its lines for change tracking, preloads the lookup lists
        /// its lines need, then derives display fields; an unknown id sends the user back to the
        /// sales control page.
        /// </summary>
        private async Task OnNoteUpdated(int noteId)
        {
            // The progress indicator is hidden on both branches below.
            ShowProgress(ProgressReason.Transition);
            ModelItem = await DataService
                .Get<Note>(noteId);

            if (ModelItem is not null)
            {
                var modelItemToList = new List<IOrderModel>();
                // Gathers the four line kinds into one list so the Guid reset reaches every line.
                modelItemToList.AddRange(ModelItem.CutToSizeOrders);
                modelItemToList.AddRange(ModelItem.GlassFittingOrders);
                modelItemToList.AddRange(ModelItem.GlassSheetOrders);
                modelItemToList.AddRange(ModelItem.MeasureOrders);

                // The Guid is reset to empty on the live lines before the snapshots are cloned, so the
                // copies in _data share the same Guid values the comparison later matches on.
                modelItemToList.ToList().ForEach(i =>
                {
                    i.Guid = Guid.Empty;
                });

                // Clones are appended, not swapped in, so _data must be empty before a note is
                // loaded for the lookups to hit the right snapshot.
                _data!.AddRange(ModelItem.CutToSizeOrders.CloneItem());
                _data!.AddRange(ModelItem.GlassFittingOrders.CloneItem());
                _data!.AddRange(ModelItem.GlassSheetOrders.CloneItem());
                _data!.AddRange(ModelItem.MeasureOrders.CloneItem());

                // The frosted glass list is needed when any cut-to-size line uses one of these
                // frosted glass types.
                var isGlassSheetNeeded = ModelItem.CutToSizeOrders
                                .Any(i => i.GlassTypeId is 
                                    GlassType.FrostedFineGrain or 
                                    GlassType.FrostedSandBlasting or
                                    GlassType.Fosco20 or GlassType.Fosco40 or GlassType.Fosco60 or
                                    GlassType.FoscoInRecessed);
                // Measure lines need the same list when their system type reports a glass sheet
                // for that line; a null SystemModel counts as not needed.
                var isMeasure = ModelItem.MeasureOrders
                                .Any(i => i.SystemModel?.SystemType.HasGlassSheet(i) is true);

                var hasRoundedCorners = ModelItem.CutToSizeOrders.Any(i => i.RoundedCornerType is not null);

                if (isGlassSheetNeeded || isMeasure)
                {
                    // Both list loads finish before InitializeNote so the lines can show their
                    // values once the note is published.
                    await ListService.GetFrostedGlasses(true, false);
                }

                if (hasRoundedCorners)
                {
                    await ListService.GetRoundedCorners(true, false);
                }

                // Passes false so the loaded note keeps its own date, branch and employee instead
                // of defaults.
                await InitializeNote(false);
                
                HideProgress();
            }
            else
            {
                HideProgress();
                // Leaves the page when the id matches no note; ModelItem stays null.
                NavigationManager.NavigateTo(NavigationPath.SaleControl.ToUrl());
            }
        }

        /// <summary>
        /// Runs the checks for the tab the user last had open; the Tempered, laminate and default
        /// tabs need no work.
        /// </summary>
        private void ValidateModels()
        {
            if (ModelItem is null)
            {
                return;
            }
            
            switch (LastTab)
            {
                case TabType.CutToSize:
                case TabType.FlatEdge:
                case TabType.SeamedEdge:
                case TabType.TemperedTemplates:
                case TabType.TemplateWithoutTempered:
                case TabType.LaminateTempered:
                case TabType.DuoventTempered:
                case TabType.ProcessTempered:
                    {
                        var validator = new CutToSizeValidator(Loc, CutToSizeValidatorType.All);

                        // Invalid cut-to-size lines are removed before merging so they never add
                        // to a quantity.
                        ModelItem.CutToSizeOrders.RemoveAll(i => !validator.Validate(i).IsValid);

                        // Distinct keeps the first line of each group of equal lines, in list
                        // order.
                        var distinctOrders = ModelItem.CutToSizeOrders.Distinct(new OrderCutToSizeEqualityComparer()).ToList();

                        // Each kept editable line takes the summed quantity of its whole group, so
                        // equal lines of 3 and 2 become one line of 5; non-editable lines keep
                        // their own quantity.
                        distinctOrders.ForEach(i =>
                        {
                            if (!i.IsEditable)
                            {
                                return;
                            }

                            var lastQuantity = i.Quantity;

                            var comparer = new OrderCutToSizeEqualityComparer();
                            i.Quantity = ModelItem.CutToSizeOrders.Where(j => comparer.Equals(i, j)).Select(k => k.Quantity).Sum();

                            // The price is recalculated only when merging changed the quantity.
                            if (lastQuantity != i.Quantity)
                            {
                                PriceService.GetPrice(i);
                            }
                        });

                        // Replacing the list drops the merged duplicates from the note.
                        ModelItem.CutToSizeOrders = distinctOrders;

                        var hasModifications = false;
                        
                        // Every line gets its render flags, even when unchanged, so the UI matches
                        // its current status.
                        ModelItem.CutToSizeOrders.ForEach(i =>
                        {
                            if (SearchForModifications(i))
                            {
                                hasModifications = true;
                            }
                            
                            ChangeRenderStatus(i);
                        });

                        if (!hasModifications)
                        {
                            break;
                        }
                        
                        // One notification covers all changes and names the first line; First is
                        // safe here because a modification implies at least one line.
                        NotificationService.Show(NotificationMessage.UpdateOrder, NotificationType.Success, null,
                            ModelItem.CutToSizeOrders.First().Concept(Loc).WrapIn("strong"));
                      
                        break;
                    }
                // Acts only on the measure line being edited, and only if it passes every measure
                // check.
                case TabType.Measure:
                    {
                        var validator = new MeasureValidator(Loc, MeasureValidatorType.All);

                        if (OrderMeasure is null || !validator.Validate(OrderMeasure).IsValid)
                        {
                            break;
                        }

                        var notificationMessage = NotificationMessage.Unknown;
                        // Matching by Guid decides whether this is an edit of an existing line or
                        // a new one.
                        var order = ModelItem.MeasureOrders.FirstOrDefault(i =>
                            i.Guid == OrderMeasure.Guid);

                        if (order is not null)
                        {
                            // The stored line is the one diffed; its flags and the notification
                            // change only if it differs from its snapshot.
                            if (SearchForModifications(order))
                            {
                                ChangeRenderStatus(order);
                                notificationMessage = NotificationMessage.UpdateOrder;
                            }
                        }
                        else
                        {
                            ChangeRenderStatus(OrderMeasure);
                            // A clone is added so later edits on the form do not change the stored
                            // line.
                            ModelItem.MeasureOrders.Add(OrderMeasure.CloneItem());
                            notificationMessage = NotificationMessage.AddOrder;
                        }

                        // Unknown means nothing changed, so no notification is shown.
                        if (notificationMessage != NotificationMessage.Unknown)
                        {
                            NotificationService.Show(notificationMessage, NotificationType.Success, null, 
                                OrderMeasure.Concept(Loc).WrapIn("strong"));
                        }

                        break;
                    }

                case TabType.Tempered:
                case TabType.LaminateNotTempered:
                case TabType.LaminateArmored:
                default:
                    break;
            }
        }
    }
}
