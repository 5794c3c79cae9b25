/*
 * Keeps the sales component's per-instance state, an order list and a system type string that both
 * start empty, and records the selected tab when a tab change is handled.
 */
using BlazorDownloadFile;
using Data.Enums;
using Data.Models;
using Data.Models.Base;
using Data.Support;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.JSInterop;
using System.Collections.Generic;
using WebApp.Support;
using WebApp.Support.Components.Base;

namespace WebApp.Components.Sales.Control
{
    public partial class SalesControl : TabComponent<Note, Note>
    {
        private List<IOrderModel> _data = new List<IOrderModel>();
        private string _systemType = string.Empty;

        public SalesControl()
        {
        }

        /// <summary>
        /// Stores the given tab key in ActiveTab as is, without checking it, so an empty or unknown
        /// value is kept too.
        /// </summary>
        private void OnActiveTabChanged(string value)
        {
            ActiveTab = value;
        }
    }
}
