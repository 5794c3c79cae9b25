/*
 * Builds the option cards for the tempered tab, one for each TemperedOption value. TabChanged lets
 * a chosen card tell the parent which tab and system type to show.
 */
using Data.Support.Enums;
using Havit.Blazor.Components.Web.Bootstrap;
using Microsoft.AspNetCore.Components;
using WebApp.Localization.Di;
using WebApp.Support.Enums;
using WebApp.Support.Extensions;

namespace WebApp.Components.Sales.Control.Tabs
{
	public partial class Tempered
	{
        [Inject]
		private ILocalizer Localizer { get; set; } = null!;

        /// <summary>
        /// Every property is required and init-only, so each card is complete and fixed once it is
        /// created.
        /// </summary>
        internal class CardModel
		{
			public required string Title { get; init; }

			public required string Picture { get; init; }

			public required TabType TabType { get; init; }

			public required SystemType SystemType { get; init; }
		}

		[Parameter]
		public EventCallback<(TabType tab, SystemType system)> TabChanged { get; set; }

		private List<CardModel> _cards = new();

		/// <summary>
		/// Each card takes its localized title, a picture path built from the lowercased enum name
		/// (an option named X maps to /v/img/tempered/x.png), and the tab and system type that its
		/// option maps to.
		/// </summary>
		protected override void OnInitialized() => Enum.GetValues<TemperedOption>()
			.ToList()
			.ForEach(i =>
			{
				_cards.Add(new CardModel
				{
					Title = i.ToString(Localizer, true),
					Picture = $"/v/img/tempered/{i.ToString().ToLower()}.png",
					TabType = i.ToTabType(),
					SystemType = i.ToSystemType(),
				});
			});
	}
}
