/*
 * Handles order add, edit, restore and delete events for the note in ModelItem by changing its
 * per-type order lists and then showing a success or failure notification. Adding merges an
 * incoming glass fitting or glass sheet into a matching live line where it can, and recomputes
 * quantity and total. Restoring swaps an order for a clone of its stored entry in _data with the
 * same Guid. Deleting either removes an order, marks it Deleted, or deletes it through
 * DataService, depending on the display mode and the order's ItemStatus.
 */
using Data.Models;
using Data.Models.Base;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Sales.Control;

public partial class SalesControl : TabComponent<Note, Note>
{
    /// <summary>
    /// The tuple carries the incoming order, the line it was edited from (comparer), and whether
    /// this is an edit. Only glass fittings and glass sheets are handled; any other order type
    /// throws.
    /// </summary>
    private void OnOrderAdded((IOrderModel val, IOrderModel comparer, bool edit) model)
    {
        if (ModelItem is null) return;
        // Unknown means no notification, so a merge that SearchForModifications reports as
        // unchanged ends silently.
        NotificationMessage message = NotificationMessage.Unknown;
        switch (model.val)
        {
            case OrderGlassFitting orderGf:
                // The unit price follows PriceType. Example: with PriceWithGlass 12 and
                // PriceWithoutGlass 9, a PriceWithGlass order is priced at 12. With no
                // GlassFitting loaded the price is 0.
                float price = orderGf.PriceType == GlassFittingPriceType.PriceWithGlass.ToInt()
                    ? orderGf.GlassFitting?.PriceWithGlass ?? 0
                    : orderGf.GlassFitting?.PriceWithoutGlass ?? 0;
                // Candidate lines share fitting, fitting type and supply type and are not marked
                // Deleted. Lines that differ only in glass type or price type are kept as separate
                // lines.
                List<OrderGlassFitting> orders = ModelItem.GlassFittingOrders.Where(order =>
                    order.GlassFittingId == orderGf.GlassFittingId
                    && order.GlassFitting!.FittingTypeId == orderGf.GlassFitting!.FittingTypeId
                    && order.GlassSupplyTypeId == orderGf.GlassSupplyTypeId
                    && order.ItemStatus != ItemStatus.Deleted.ToInt()).ToList();
                if (orders.Any())
                {
                    // Only a candidate with the same glass type and price type can absorb the
                    // incoming quantity.
                    OrderGlassFitting? first = orders.FirstOrDefault(order =>
                        order.GlassTypeId == orderGf.GlassTypeId
                        && order.PriceType == orderGf.PriceType);
                    bool editType = false;
                    // editType is true only when an edit changed the price type or glass type. The
                    // edited values then go to a different line, and the original comparer line is
                    // removed below.
                    if (model.edit)
                        if (model.comparer?.GetType() == typeof(OrderGlassFitting))
                            editType = ((OrderGlassFitting)Convert.ChangeType(model.comparer,
                                typeof(OrderGlassFitting))).PriceType != orderGf.PriceType
                                       || ((OrderGlassFitting)model.comparer).GlassTypeId != orderGf.GlassTypeId;

                    if (first is not null)
                    {
                        // A plain add sums quantities (3 + 2 = 5). An edit that kept the same line
                        // overwrites the quantity with the edited value (5 becomes 2).
                        if (model.edit && !editType)
                            first.Quantity = orderGf.Quantity;
                        else
                            first.Quantity = first.Quantity + orderGf.Quantity;
                        // Total keeps the line's existing Price rather than the freshly looked-up
                        // price. A null quantity gives -1 × Price.
                        first.Total = (first.Quantity ?? -1) * first.Price;
                        if (SearchForModifications(first))
                        {
                            message = NotificationMessage.UpdateOrder;
                            ChangeRenderStatus(first);
                        }
                    }
                    else
                    {
                        // No exact match, so the order becomes its own line at the current price.
                        // The list gets the result of CloneItem, not the incoming instance.
                        orderGf.Price = price;
                        orderGf.Total = (orderGf.Quantity ?? -1) * price;
                        ChangeRenderStatus(orderGf);
                        ModelItem.GlassFittingOrders.Add(orderGf.CloneItem());
                        message = NotificationMessage.AddOrder;
                    }

                    // When the edit moved the order to another line, the line it came from is
                    // removed after the new quantity is placed. A comparer that is not an
                    // OrderGlassFitting throws.
                    if (editType)
                        ModelItem.GlassFittingOrders.Remove(model.comparer as OrderGlassFitting ??
                                                            throw new ArgumentOutOfRangeException(
                                                                "source", model.comparer, null));
                    break;
                }

                // No candidate line exists, so the order is added as a new line, just as in the
                // no-exact-match case above.
                orderGf.Price = price;
                orderGf.Total = (orderGf.Quantity ?? -1) * price;
                ChangeRenderStatus(orderGf);
                ModelItem.GlassFittingOrders.Add(orderGf.CloneItem());
                message = NotificationMessage.AddOrder;

                break;
            case OrderGlassSheet orderGs:
            {
                // Glass sheets merge by GlassSheetId alone, into the first line that is not
                // deleted.
                OrderGlassSheet? first = ModelItem.GlassSheetOrders.FirstOrDefault(order =>
                    order.GlassSheetId == orderGs.GlassSheetId && order.ItemStatus != ItemStatus.Deleted.ToInt());
                if (first is not null)
                {
                    // An add sums quantities and an edit overwrites them, as for glass fittings.
                    first.Quantity = !model.edit
                        ? first.Quantity + orderGs.Quantity
                        : orderGs.Quantity;
                    first.Total = (first.Quantity ?? -1) * first.Price;
                    if (SearchForModifications(first))
                    {
                        message = NotificationMessage.UpdateOrder;
                        ChangeRenderStatus(first);
                    }

                    break;
                }

                // A new sheet line takes its price from GlassSheet, or 0 if GlassSheet is not
                // loaded.
                orderGs.Price = orderGs.GlassSheet?.Price ?? 0;
                orderGs.Total = (orderGs.Quantity ?? -1) * orderGs.Price;
                ChangeRenderStatus(orderGs);
                ModelItem.GlassSheetOrders.Add(orderGs.CloneItem());
                message = NotificationMessage.AddOrder;

                break;
            }
            default:
                throw new ArgumentOutOfRangeException("order", model.val, null);
        }

        // The notification names the order through its Concept text, wrapped in a strong element.
        if (message != NotificationMessage.Unknown)
            NotificationService.Show(message, NotificationType.Success, null, model.val.Concept(Loc).WrapIn("strong"));
    }

    /// <summary>
    /// Restores an order to its stored state by replacing the list entry with a clone of the
    /// matching _data entry.
    /// </summary>
    private void OnOrderRestored(IOrderModel model)
    {
        if (ModelItem is null) return;
        // No stored entry with this Guid reaches the discard arm and throws, just as an unknown
        // order type does.
        IOrderModel source = _data!.FirstOrDefault(i => i.Guid == model.Guid) switch
        {
            OrderCutToSize o => o.CloneItem(),
            OrderGlassFitting o => o.CloneItem(),
            OrderGlassSheet o => o.CloneItem(),
            OrderMeasure o => o.CloneItem(),
            _ => throw new ArgumentOutOfRangeException(nameof(model), model, null)
        };

        NotificationMessage message;
        // An order that is both marked Deleted and inactive is revived as Modified and active. Any
        // other order only gets its stored values back, reported as RestoreOrderMark.
        if (model.ItemStatus == ItemStatus.Deleted.ToInt() && !model.IsActive)
        {
            source.ItemStatus = ItemStatus.Modified.ToInt();
            source.IsActive = true;
            message = NotificationMessage.RestoreOrder;
        }
        else
        {
            message = NotificationMessage.RestoreOrderMark;
        }

        ChangeRenderStatus(source);
        switch (source)
        {
            case OrderCutToSize o:
                // The list must already hold an order with this Guid. The clone replaces it at the
                // same position, so list order is kept.
                ModelItem.CutToSizeOrders[ModelItem.CutToSizeOrders.FindIndex(i => i.Guid == o.Guid)] = o;
                break;
            case OrderGlassFitting o:
                ModelItem.GlassFittingOrders[ModelItem.GlassFittingOrders.FindIndex(i => i.Guid == o.Guid)] = o;
                break;
            case OrderGlassSheet o:
                ModelItem.GlassSheetOrders[ModelItem.GlassSheetOrders.FindIndex(i => i.Guid == o.Guid)] = o;
                break;
            case OrderMeasure o:
                ModelItem.MeasureOrders[ModelItem.MeasureOrders.FindIndex(i => i.Guid == o.Guid)] = o;
                break;
        }

        NotificationService.Show(message, NotificationType.Success, null, model.Concept(Loc).WrapIn("strong"));
    }

    /// <summary>
    /// How a delete is handled depends on the display mode. Full mode always removes the order from
    /// its list. Minimal mode acts on the order's ItemStatus.
    /// </summary>
    private async Task OnOrderDeleted(IOrderModel model)
    {
        if (ModelItem is null) return;
        NotificationType type = NotificationType.Success;
        NotificationMessage message;
        switch (Settings.DisplayMode)
        {
            // Full mode removes the instance from its list without any status bookkeeping.
            case ComponentDisplayMode.Full:
                switch (model)
                {
                    case OrderCutToSize o:
                        ModelItem.CutToSizeOrders.Remove(o);
                        break;
                    case OrderGlassFitting o:
                        ModelItem.GlassFittingOrders.Remove(o);
                        break;
                    case OrderGlassSheet o:
                        ModelItem.GlassSheetOrders.Remove(o);
                        break;
                    case OrderMeasure o:
                        ModelItem.MeasureOrders.Remove(o);
                        break;
                }

                message = NotificationMessage.DeleteOrder;
                break;
            case ComponentDisplayMode.Minimal:
                switch (model.ItemStatus.To<ItemStatus>())
                {
                    // An order that is unchanged is only marked Deleted, so it stays visible and
                    // can still be restored.
                    case ItemStatus.Unchanged:
                        model.ItemStatus = ItemStatus.Deleted.ToInt();
                        ChangeRenderStatus(model);
                        message = NotificationMessage.DeleteOrderMark;
                        break;
                    // An order that was added in this session is simply dropped from its list.
                    case ItemStatus.Added:
                        switch (model)
                        {
                            case OrderCutToSize o:
                                ModelItem.CutToSizeOrders.Remove(o);
                                break;
                            case OrderGlassFitting o:
                                ModelItem.GlassFittingOrders.Remove(o);
                                break;
                            case OrderGlassSheet o:
                                ModelItem.GlassSheetOrders.Remove(o);
                                break;
                            case OrderMeasure o:
                                ModelItem.MeasureOrders.Remove(o);
                                break;
                        }

                        message = NotificationMessage.DeleteOrder;
                        break;
                    // A second delete of an order already marked Deleted removes it through
                    // DataService. A false result turns the notification into Danger.
                    case ItemStatus.Deleted:
                        type = model switch
                        {
                            OrderCutToSize o => await DataService.Delete<OrderCutToSize>(o.Id)
                                ? NotificationType.Success
                                : NotificationType.Danger,
                            OrderGlassFitting o => await DataService.Delete<OrderGlassFitting>(o.Id)
                                ? NotificationType.Success
                                : NotificationType.Danger,
                            OrderGlassSheet o => await DataService.Delete<OrderGlassSheet>(o.Id)
                                ? NotificationType.Success
                                : NotificationType.Danger,
                            OrderMeasure o => await DataService.Delete<OrderMeasure>(o.Id)
                                ? NotificationType.Success
                                : NotificationType.Danger,
                            _ => type
                        };
                        message = NotificationMessage.DeleteOrder;
                        // After the delete call, the note is updated through OnNoteUpdated with
                        // the order's NoteId, whatever DataService returned.
                        await OnNoteUpdated(model.NoteId!);
                        break;
                    default:
                        // Any other status, such as Modified, is rejected with an exception.
                        throw new ArgumentOutOfRangeException(nameof(model), model.ItemStatus, null);
                }

                break;
            default:
                throw new ArgumentOutOfRangeException(nameof(Settings.DisplayMode), Settings.DisplayMode, null);
        }

        // The notification type stays Success except when a DataService delete returns false.
        NotificationService.Show(message, type, null, model.Concept(Loc).WrapIn("strong"));
    }
}
