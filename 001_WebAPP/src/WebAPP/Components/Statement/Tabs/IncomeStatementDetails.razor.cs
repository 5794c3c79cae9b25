/*
 * Partial code-behind for a grid component over StatementView rows backed by the Statement model,
 * adding only a required statement-date parameter that the parent supplies.
 */
using WebApp.Shared.DialogTemplates;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Components.Settings;
using WebApp.Support.Enums;
using Microsoft.AspNetCore.Components;

using Data.Views;
using WebApp.Support.Extensions;
using Extensions = WebApp.Support.Extensions.Extensions;
using Havit.Blazor.Components.Web.Bootstrap;

// View: StatementView
// Model: Statement

namespace WebApp.Components.Statement.Tabs
{
    public partial class IncomeStatementDetails : GridComponent<StatementView, Data.Models.Statement>
    {
        /// <summary>
        /// EditorRequired only makes the Razor compiler warn when a parent omits this attribute;
        /// nothing enforces it at runtime, so it can still be null.
        /// </summary>
        [Parameter, EditorRequired] public StatementDateView StatementDate { get; set; }
    }
}
