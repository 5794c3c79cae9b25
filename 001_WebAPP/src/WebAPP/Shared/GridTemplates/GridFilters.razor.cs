/*
 * Restores a saved filter model from local storage when the component starts, using a key built
 * from the settings' component and user role. Each model change turns the model into a filter
 * string for the component and display mode and reports that string, with an update flag, through
 * FilterStringChanged. The model is saved back only when the string differs from the last one
 * sent. Chip removal is passed on to the filter form, and the calendar disables Sundays.
 */
using Blazored.LocalStorage;
using Havit;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.JSInterop;
using WebApp.Support.Enums;
using WebApp.Localization.Di;
using WebApp.Models;
using WebApp.Support;
using WebApp.Support.Components.Settings;
using WebApp.Support.Extensions;
using ILocalStorage = WebApp.Support.Storage.ILocalStorage;
using static WebApp.Support.Extensions.Extensions;

namespace WebApp.Shared.GridTemplates;

public partial class GridFilters : ComponentBase
{
	private HxFilterForm<FilterModel> _filterForm = null!;
	private FilterModel _filterModel = new();
	private string _filterString = string.Empty;
	/// <summary>
	/// Taken once when the component is created, so it does not move on if the page stays open past
	/// midnight.
	/// </summary>
	private readonly DateTime _currentDate = DateTime.Today;

	[Inject] public ILocalStorage LocalStorage { get; set; } = null!;
	[Inject] public ILocalizer Localizer { get; set; } = null!;
	[Parameter, EditorRequired] public ComponentSettings Settings { get; set; } = null!;
	[Parameter, EditorRequired] public ComponentDisplayMode DisplayMode { get; set; } = ComponentDisplayMode.Full;
	[Parameter] public EventCallback<ChipItem[]> ChipsUpdated { get; set; }
	[Parameter] public EventCallback<(string FilterString, bool Update)> FilterStringChanged { get; set; }

	protected override async Task OnInitializedAsync()
	{
		// On this first call _filterString is still empty, so any non-empty string counts as a
		// change and the loaded model is saved again under the same key.
		await OnModelChanged(LocalStorage.Get(Settings.Component.GridFilters(Settings.UserRole), new FilterModel()));
	}

	public async Task RemoveChipAsync(ChipItem chipItem) => await _filterForm.RemoveChipAsync(chipItem);

	private async Task OnModelChanged(FilterModel value, bool update = false)
	{
		_filterModel = value;
		var filterString = _filterModel.FilterString(Settings.Component, DisplayMode);
		
		// An unchanged filter string is sent again as it is, and the model is written to storage
		// only when the string changes.
		if (_filterString != filterString)
		{
			_filterString = filterString;
			await FilterStringChanged.InvokeAsync((filterString, update));
			LocalStorage.Set(Settings.Component.GridFilters(Settings.UserRole), value);
		}
		else
		{
			await FilterStringChanged.InvokeAsync((filterString, update));
		}
	}

	private CalendarDateCustomizationResult GetCalendarDateCustomization(CalendarDateCustomizationRequest request)
	{
		if (request.Date.DayOfWeek == DayOfWeek.Sunday)
		{
			// Sundays cannot be picked and are shown in red, while every other day gets the
			// default result.
			return new CalendarDateCustomizationResult { Enabled = false, CssClass = "text-danger" };
		}

		return new CalendarDateCustomizationResult();
	}
}
