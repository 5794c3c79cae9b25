/*
 * Grid component for ExtraPrice records that keeps the selected row as its model item and opens
 * one of two modals chosen by a numeric option.
 */
using Data.Models;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using WebApp.Services;
using WebApp.Support.Components.Base;
using WebApp.Support.Components.Settings;
using WebApp.Support.Extensions;

namespace WebApp.Components.Price.Tabs
{
    public partial class ExtraPrices : GridComponent<ExtraPrice, ExtraPrice>
    {
        private HxModal _modal1 = default!;
        private HxModal _modal2 = default!;

        /// <summary>
        /// Option 0 shows _modal2 and option 1 shows _modal1; any other value does nothing.
        /// </summary>
        private async Task Redirect(int option)
        {
            switch (option)
            {
                case 0:
                    await _modal2.ShowAsync();
                    break;
                case 1:
                    await _modal1.ShowAsync();
                    break;
            }
        }

        private void OnSelectedDataItemChanged(ExtraPrice extraPrice)
        {
            if (extraPrice is null)
            {
                ModelItem = default;
            }
            // ModelItem takes the argument in every case, so a null selection clears it.
            ModelItem = extraPrice;
        }
    }
}
