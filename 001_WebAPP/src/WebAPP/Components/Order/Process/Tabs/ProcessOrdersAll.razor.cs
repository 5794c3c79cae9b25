/*
 * Marks every order tied to a chosen process order's note as delivered. All statuses are set in
 * memory first, then each order is saved through the data service one at a time, awaiting each
 * save. Only after every save does the group leave Orders and a success notification show.
 */
using Data.Models;
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Components;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using ProcessOrder = WebApp.Models.ProcessOrder;

namespace WebApp.Components.Order.Process.Tabs
{
    public partial class ProcessOrdersAll : BaseComponent<(Note note, List<Data.Models.Base.IOrderModel> orders), (Note note, List<Data.Models.Base.IOrderModel> orders)>
    {
        [Parameter] public List<ProcessOrder>? Orders { get; set; }
        [Parameter] public EventCallback<int> SelectedProcessOrderChanged { get; set; }

        private async Task SetDelivered(ProcessOrder value)
        {
            if (Orders == null) return;
            // Searches the orders of all groups, not only value's own, so any order whose NoteId
            // matches the chosen note is updated.
            foreach (Data.Models.Base.IOrderModel order in Orders.SelectMany(i => i.Orders ?? new List<Data.Models.Base.IOrderModel>()).Where(i => i.NoteId == value.Note?.Id)) order["Status"] = (int)AppState.Delivered;
            foreach (Data.Models.Base.IOrderModel order in Orders.SelectMany(i => i.Orders ?? new List<Data.Models.Base.IOrderModel>()).Where(i => i.NoteId == value.Note?.Id)) await DataService.PutStatus(Settings.Component, order);
            Orders.Remove(value);
            NotificationService.Show(NotificationMessage.Add, NotificationType.Success);
        }
    }
}
