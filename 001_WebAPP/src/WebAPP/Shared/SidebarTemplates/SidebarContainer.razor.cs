/*
 * Code-behind for a sidebar wrapper: on initialization it reads the branch office as an integer
 * id, which later feeds a localized data-source tooltip. Open and close calls forward to the held
 * sidebar, which must be assigned before they run.
 */
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using WebApp.Localization.Di;
using WebApp.Services.Utility;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Functions;

namespace WebApp.Shared.SidebarTemplates
{
    public partial class SidebarContainer
    {
        #region Fields

        private Sidebar _sidebar;
        /// <summary>
        /// Set once in OnInitialized and passed back to GetBranchOffice when the tooltip is built.
        /// </summary>
        private int _databaseId;

        #endregion

        #region Injects

        [Inject] public IUtilityService UtilityService { get; set; }

        [Inject] public ILocalizer Localizer { get; set; }

        #endregion

        #region Lifecycle

        protected override void OnInitialized()
        {
            _databaseId = UtilityService.GetBranchOffice(true).ToInt();
        }

        #endregion

        #region Utils

        private string DataSourceTooltip()
        {
            // The localizer argument is the branch office string lowercased with a "tg_" prefix,
            // so "North" becomes "tg_north".
            return $"{Localizer.Sidebar["DataSource_Tooltip", $"tg_{UtilityService.GetBranchOffice(_databaseId).ToLower()}"]}";
        }

        #endregion

        #region Sidebar

        public async Task CloseSidebar()
        {
            await _sidebar.CloseSidebar();
        }

        public async Task OpenSidebar()
        {
            await _sidebar.OpenSidebar();
        }

        #endregion
    }
}
