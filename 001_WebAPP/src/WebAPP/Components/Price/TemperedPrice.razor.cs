using Data.Models;
using Data.Views;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Web;
using System.ComponentModel.DataAnnotations;
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Shared.ModalTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Price;

public partial class TemperedPrices : GridComponent<TemperedPriceView, TemperedPrice> 
{
	#region Buttons

    /// <summary>
    /// Wired to the header's AddClicked; opens the shared modal in add mode, where the razor form
    /// shows the glass type, thickness and tempered type pickers.
    /// </summary>
    private async Task OnAddButtonClicked()
    {
		await OpenModal(ModalType.Add);
    }

    /// <summary>
    /// Wired to the header's PrintClicked; printing is delegated to the base grid component.
    /// </summary>
    private async Task OnPrintButtonClicked()
    {
		await PrintPdf();
    }

    #endregion Buttons
}
