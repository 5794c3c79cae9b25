/*
 * Sets app-wide defaults on the Havit Bootstrap components' static Defaults objects, so grids,
 * inputs, date ranges, modals and progress indicators read these values unless they are given
 * their own.
 */
using Havit.Blazor.Components.Web.Bootstrap;

namespace WebApp.Support.Functions;

#region Havit

public static partial class Functions
{
    /// <summary>
    /// Havit components default values
    /// </summary>
    public static class Havit
    {
        #region Methods

        /// <summary>
        /// Setup default values
        /// </summary>
        public static void SetupDefaults()
        {
            HxGrid.Defaults.Responsive = true;
            HxGrid.Defaults.TableCssClass = "text-nowrap";

            HxInputBase.Defaults.ValidationMessageMode = (ValidationMessageMode)255;

            HxInputDateRange.Defaults.ShowClearButton = false;

            // A static backdrop plus no close on Escape means neither clicking outside nor
            // pressing Escape dismisses a modal.
            HxModal.Defaults.Backdrop = ModalBackdrop.Static;
            HxModal.Defaults.CloseOnEscape = false;
            HxModal.Defaults.BodyCssClass = "pb-4";
            HxModal.Defaults.FooterCssClass = "d-flex align-items-start";

            HxProgressIndicator.Defaults.Delay = 0;
        }
        #endregion
    }
}
#endregion
