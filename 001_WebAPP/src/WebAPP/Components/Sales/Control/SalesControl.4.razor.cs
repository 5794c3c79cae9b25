using Microsoft.AspNetCore.Components;
using WebApp.Shared.TabTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using MODELS = Data.Models;
using Data.Support.Systems;
using Data.Support.Enums;
using Data.Models;

namespace WebApp.Components.Sales.Control
{
    public partial class SalesControl : TabComponent<MODELS::Note, MODELS::Note>
    {
    }
}
