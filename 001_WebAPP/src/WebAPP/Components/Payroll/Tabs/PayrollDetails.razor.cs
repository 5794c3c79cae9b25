/*
 * Payroll grid tab over PayrollView rows and Payroll records that turns on adding once an external
 * selection is supplied.
 */
using Blazored.FluentValidation;
using Data.Models;
using Data.Views;
using Microsoft.AspNetCore.Components.Forms;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;

namespace WebApp.Components.Payroll.Tabs;

public partial class PayrollDetails : GridComponent<PayrollView, Data.Models.Payroll>
{
    #region Parameters

    protected override void OnParametersSet()
    {
        // Add is only ever set to true here and never reset, so it stays on if the selection later
        // becomes null.
        if (ExternalItemSelected != null)
            Settings.Action.Add = true;
    }

    #endregion
}
