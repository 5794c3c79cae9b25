using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using WebApp.Shared.DialogTemplates;
using Data.Views;
using Data.Models.Virtual;
using WebApp.Support.Components.Base;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Settings;

namespace WebApp.Components.Report
{
    public partial class GlassFittingReport : GridComponent<GlassFittingReportView, Data.Models.Virtual.Report>
    {
        
    }
}
