/*
 * Lists system models for a sales tab and reports back to the parent. When rendering completes it
 * raises SystemsLoaded. Choosing a model raises TabTypeChanged, which moves to the measure tab
 * with the chosen concept and model.
 */
using Data.Support.Enums;
using Microsoft.AspNetCore.Components;
using WebApp.Support.Enums;
using WebApp.Support.Components.Base;
using WebApp.Shared.GridTemplates;
using WebApp.Support.Components.Settings;
using WebApp.Support.Extensions;
using Data.Support.Systems;
using Data.Models;

namespace WebApp.Components.Sales.Control.Tabs;

public partial class Systems : BaseComponent<SystemModel, SystemModel>
{
        	[Parameter]
	public SystemType SystemType { get; set; }

        	private List<SystemModelC> _systemModels = new List<SystemModelC>();
	private List<SystemModelC> _allSystemModels = new List<SystemModelC>();
	private GridHeader? _gridHeader;

    protected override async Task OnInitializedAsync()
	{
		// Progress is shown before the authentication state is awaited, so the transition
		// indicator covers that wait.
		ShowProgress(progressReason: ProgressReason.Transition);

		Initialize(userRole: (await AuthenticationState).User.GetRole());
	}

        	[Parameter]
	public EventCallback<(TabType TabType, SaleConcept SaleConcept, SystemModelC SystemModel)> TabTypeChanged { get; set; }

	[Parameter]
	public EventCallback SystemsLoaded { get; set; }

    	private async Task OnQueryChanged((string Left, string Right) value)
	{
		// Empties only _systemModels, leaving _allSystemModels as received, then re-renders and
		// pauses for 200 ms.
		_systemModels = new List<SystemModelC>();

		StateHasChanged();

		await Task.Delay(200);
	}

	private void OnSystemModelChanged(List<SystemModelC> list)
	{
		_systemModels = list;
		// Both fields point to the same list instance, so a change to its contents shows through
		// either one.
		_allSystemModels = list;
	}

	private async Task OnRenderCompleted(bool completed)
	{
		// A false flag means rendering has not finished, so the parent is not notified yet.
		if (completed)
			await SystemsLoaded.InvokeAsync();
	}

	/// <summary>
	/// A selection always leads to TabType.Measure; only the concept and the model come from the
	/// child.
	/// </summary>
	private async Task OnModelSelected((SaleConcept SaleConcept, SystemModelC Model) tuple) =>
		await TabTypeChanged.InvokeAsync((TabType.Measure, tuple.SaleConcept, tuple.Model));
}
