/*
 * Blazor layout holding title and progress state that pages can set; the title and progress
 * setters re-render the layout at once, and opening the sidebar is passed to the sidebar
 * container.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using WebApp.Localization.Di;
using WebApp.Shared.SidebarTemplates;
using WebApp.Support.Enums;

namespace WebApp
{
    public partial class MainLayout : LayoutComponentBase
    {
        private bool _inProgress = false;
        private string _title = string.Empty;
        private SidebarContainer _sidebarContainer;

        [Inject]
        public ILocalizer Localizer { get; set; }

        public string PageTitle
        {
            // The getter is private, so only the layout reads it; the raw title is passed as an
            // argument to the shared "AppTitle" text.
            private get => Localizer.Shared["AppTitle", _title];
            set
            {
                _title = value;

                StateHasChanged();
            }
        }

        public bool InProgress
        {
            get => _inProgress;
            set
            {
                _inProgress = value;

                StateHasChanged();
            }
        }

        /// <summary>
        /// Unlike InProgress, setting this triggers no re-render by itself.
        /// </summary>
        public ProgressReason ProgressReason { get; set; }

        public async Task OpenSidebar()
        {
            // Throws if the container reference has not been assigned yet.
            await _sidebarContainer.OpenSidebar();
        }
    }
}
