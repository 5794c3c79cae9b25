/*
 * Picking a payroll period copies it into a period model and a pair of short-date strings, then
 * enables and shows the tab and switches to the payroll details tab.
 */
using Data.Views;
using WebApp.Components.Payroll.Tabs;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Payroll
{
  public partial class Payrolls : TabComponent<PayrollView, Data.Models.Payroll>
  {
    // The details grid reads the period as the model it inserts payrolls for.
    private Data.Models.PayrollPeriod? _selectedPayrollPeriod;
    /// <summary>
    /// Start and end dates as text; both stay empty until a period is picked.
    /// </summary>
    private (string, string) _period = (string.Empty, string.Empty);

    private void OnSelectedPayrollChanged(PayrollPeriodView payrollPeriodView)
    {
      _selectedPayrollPeriod = new() { Id = payrollPeriodView.Id, IsActive = payrollPeriodView.IsActive, StartDate = payrollPeriodView.StartDate, EndDate = payrollPeriodView.EndDate };

      // "d" formats each date with the current culture's short date pattern.
      _period = (payrollPeriodView.StartDate.ToString("d"), payrollPeriodView.EndDate.ToString("d"));
      TabEnabled = true;
      TabVisible = true;

      // Runs last, so the switch happens after the period is stored and the tab is enabled and
      // visible.
      OnTabChanged(TabType.PayrollDetails);
    }
  }
}
