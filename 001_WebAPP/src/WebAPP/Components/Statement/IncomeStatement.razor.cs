/*
 * Switches an income statement view between a date list and a details tab; picking a date stores
 * it and shows the details tab while disabling the list.
 */
using Data.Views;
using Havit.Blazor.Components.Web;
using Microsoft.AspNetCore.Components;
using WebApp.Shared.TabTemplates;
using WebApp.Support.Components.Base;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Statement
{
    public partial class IncomeStatement : TabComponent<Data.Models.Statement, Data.Models.Statement>
    {
        private StatementDateView? _statementDate;

        private void OnItemSelectedChanged(StatementDateView value)
        {
            _statementDate = value;
            TabVisible = true;
            TabEnabled = false;
            OnTabChanged(TabType.IncomeStatementDetails);
        }

        private void GoBack1()
        {
            // Clearing the date together with both flags returns the view to the list state it had
            // before selection.
            _statementDate = null;
            TabVisible = false;
            TabEnabled = true;
        }
    }
}
