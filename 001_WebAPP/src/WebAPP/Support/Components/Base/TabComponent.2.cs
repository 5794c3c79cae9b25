/*
 * Base for tabbed Blazor pages that tracks the active tab by its name string. The starting tab
 * comes from the page's Component value, and every tab switch funnels into the single TabType
 * overload of OnTabChanged. The tuple overloads first store a sale concept, system model or system
 * type, which the tab's content then reads. Enable and Visibility compare a tab against ActiveTab.
 */
#nullable enable
using System;
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Models;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;
using WebApp.Support.Systems;

namespace WebApp.Support.Components.Base
{
    public abstract class TabComponent<TItem> : BaseComponent<TItem, TItem>
    {
        protected readonly CardSettings CardSettings = new()
        {
            BodyCssClass = "my-2"
        };

        protected const TabPanelRenderMode RenderMode = TabPanelRenderMode.ActiveTabOnly;

        /// <summary>
        /// Stays empty until OnParametersSet picks the starting tab, so no tab matches before then.
        /// </summary>
        protected string ActiveTab = string.Empty;

        /// <summary>
        /// Only used to detect leaving the Systems tab, so starting at Note avoids clearing
        /// MeasureModel on the first switch.
        /// </summary>
        protected TabType LastTab = TabType.Note;

        protected bool TabEnabled = true;

        protected bool TabVisible;

        protected SaleConcept SaleConcept;

        protected ProcessTime ProcessTime = new();

        protected MeasureModel? MeasureModel;

        protected SystemModel? SystemModel;

        protected SystemType? SystemType;

        protected override void OnParametersSet()
        {
            // Runs on every parameter set, so ActiveTab is reset to the page's default tab each
            // time; any Component outside these five throws.
            var tabType = Component switch
            {
                Component.GlassFittingOrders => TabType.GlassFittingOrdersAll,
                Component.ProcessOrders => TabType.ProcessOrdersAll,
                Component.Payrolls => TabType.PayrollAll,
                Component.SalesControl => TabType.Note,
                Component.IncomeStatement => TabType.IncomeStatementDate,
                _ => throw new ArgumentOutOfRangeException(nameof(Component), Component, null)
            };

            ActiveTab = tabType.Name();
        }

        protected override void OnAfterRender(bool firstRender)
        {
            // Title and stored process times are loaded once per component instance.
            if (!firstRender) return;

            Layout.PageTitle = Component.PageTitle(Loc);

            if (Component != Component.ProcessOrders) return;

            // Default minutes per process step, returned only when no "ProcessTime" entry is
            // stored.
            var processTime = new ProcessTime
            {
                Cut = 5,
                FlatEdge = 5,
                BevelEdge = 10,
                Process = 20,
                Tempered = 20,
                Laminate = 60,
                Duovent = 60,
                FrostedGlass = 20,
                Delivery = 10
            };

            ProcessTime = LocalStorage.Get("ProcessTime", processTime);
        }

        protected void OnTabChanged(TabType tabType)
        {
            switch (tabType)
            {
                case TabType.Systems:
                    ShouldCall = false;
                    break;
                case TabType.LaminateTempered:
                    SaleConcept = SaleConcept.LaminateTempered;
                    break;
            }

            // Checked before LastTab is updated, so e.g. going from Systems to Note drops
            // MeasureModel, while Note to Systems keeps it.
            if (LastTab == TabType.Systems)
            {
                MeasureModel = null;
            }

            var name = tabType.Name();

            ActiveTab = name;

            LastTab = tabType;

            StateHasChanged();
        }

        protected void OnTabChanged((TabType tabType, SystemType systemType) tuple)
        {
            // These system tabs all render through the Systems tab and differ only by the
            // SystemType stored here.
            if (tuple.tabType is TabType.Folding or TabType.Bacalar or TabType.Cozumel or TabType.Oaxaca or TabType.RioBravo or TabType.Huatulco or TabType.Chetumal or TabType.Libra or TabType.Acuario)
            {
                SystemType = tuple.systemType;

                OnTabChanged(TabType.Systems);

                return;
            }

            OnTabChanged(tuple.tabType);
        }

        protected void OnTabChanged((TabType tabType, SaleConcept saleConcept) tuple)
        {
            SaleConcept = tuple.saleConcept;

            OnTabChanged(tuple.tabType);
        }

        protected void OnTabChanged((TabType tabType, SaleConcept saleConcept, SystemModel systemModel) tuple)
        {
            SaleConcept = tuple.saleConcept;

            SystemModel = tuple.systemModel;

            OnTabChanged(tuple.tabType);
        }

        protected void OnTabClosed()
        {
            // Note pages return to the note list and skip resetting TabEnabled and TabVisible.
            if (typeof(TItem) == typeof(Data.Models.Note))
            {
                OnTabChanged(TabType.Note);
                return;
            }
            
            // Payroll falls through after switching, so the flags below are reset as well.
            if (typeof(TItem) == typeof(Data.Models.Payroll))
            {
                OnTabChanged(TabType.PayrollPeriods);
            }

            TabEnabled = true;
            TabVisible = false;
        }

        /// <summary>
        /// Matches by name string, the same form ActiveTab is stored in.
        /// </summary>
        protected bool Enable(TabType tabType)
            => ActiveTab == tabType.Name();

        protected bool Visibility(TabType tabType)
            => ActiveTab == tabType.Name();
    }
}
