using Havit;
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Localization.Di;
using WebApp.Support.Extensions;

namespace WebApp.Support.Functions;

#region PredefinedDate

public static partial class Functions
{
    /// <summary>
    /// Provides date ranges for payroll periods.
    /// </summary>
    public static class PredefinedDate
    {
        #region Methods

        /// <summary>
        /// Retrieves the predefined payroll period dates based on the specified localizer.
        /// </summary>
        /// <param name="localizer">The localizer used to retrieve localized strings.</param>
        /// <returns>An enumerable collection of predefined date ranges for the payroll period.</returns>
        public static IEnumerable<InputDateRangePredefinedRangesItem> PayrollPeriodDates(ILocalizer localizer)
        {
            #region Result

            // The start date is one day after FirstDayOfPeriod, so the range begins the day after
            // the date that method returns and ends on LastDayOfPeriod of the same period. Both
            // are taken from DateTime.Today at the moment the item is enumerated, so
            // re-enumerating on another day gives a different range.
            yield return new InputDateRangePredefinedRangesItem { Label = localizer.Form["Label_AutoPeriod"], DateRange = new DateTimeRange { StartDate = DateTime.Today.FirstDayOfPeriod().AddDays(1), EndDate = DateTime.Today.LastDayOfPeriod() } };

            #endregion
        }
        #endregion
    }
}
#endregion
