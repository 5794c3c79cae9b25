// Stands in for the Havit tab: a tab definition that registers with the enclosing HxTabPanel.
using Microsoft.AspNetCore.Components;

namespace Havit.Blazor.Components.Web.Bootstrap
{
    public class HxTab : ComponentBase, IDisposable
    {
        [CascadingParameter] public HxTabPanel TabPanel { get; set; } = null!;

        [Parameter] public string? Id { get; set; }
        [Parameter] public string? Title { get; set; }
        [Parameter] public RenderFragment? TitleTemplate { get; set; }
        [Parameter] public string? TitleCssClass { get; set; }
        [Parameter] public RenderFragment? Content { get; set; }
        [Parameter] public bool Visible { get; set; } = true;
        [Parameter] public bool Enabled { get; set; } = true;
        [Parameter] public EventCallback OnTabActivated { get; set; }

        private (bool, bool, string?) _shown;

        protected override void OnInitialized()
        {
            _shown = (Visible, Enabled, Title);
            TabPanel.AddTab(this);
        }

        protected override void OnParametersSet()
        {
            if (_shown != (Visible, Enabled, Title))
            {
                _shown = (Visible, Enabled, Title);
                TabPanel.TabChanged();
            }
        }

        public void Dispose() => TabPanel?.RemoveTab(this);
    }
}
