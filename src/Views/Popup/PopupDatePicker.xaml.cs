using System;
using FenneMex.Utils;
using Xamarin.Forms;

namespace FenneMex.Views.Popup
{
	/// <summary>
	/// Popup that lets the user pick a date; the same handler is raised for OK and Cancel, so the
	/// owner tells them apart by SelectedDate.
	/// </summary>
	public class PopupGoToDateView : ContentView
	{
		public DatePicker GoToDatePicker;

		public EventHandler GoToDateEventHandler { get; set; }
		CustomButton OkButton, CancelButton;
		public DateTime SelectedDate { get; set; }
		public PopupGoToDateView()
		{
			// Seeded with the sentinel from StarterDate so a cancelled popup leaves a value no
			// real pick replaces; only OK overwrites it.
			SelectedDate = StarterDate();
			CancelButton = new CustomButton();
			CancelButton.AsCancelButton();
			CancelButton.Clicked += CancelButton_Clicked;
			OkButton = new CustomButton();
			OkButton.AsOkButton();
			OkButton.Clicked += OkButton_Clicked;
			// Fixed widths are set on iOS only; the OK button copies Cancel's 100 so both match.
			if(Device.RuntimePlatform == Device.iOS)
            {
				CancelButton.WidthRequest = 100;
				OkButton.WidthRequest = CancelButton.WidthRequest;
			}
			GoToDatePicker = new DatePicker
			{
				Date = DateTime.Now
			};
			// One RowDefinition instance is added three times, so all rows share the same Auto
			// height object.
			var rowdefinition = new RowDefinition { Height = GridLength.Auto };
			var grid = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Margin = new Thickness(16,0),
				VerticalOptions = LayoutOptions.Center,
				RowDefinitions =
				{
					// Row 0 is an Auto row
					rowdefinition,

					// Row 1 is an Auto row
					rowdefinition,

					// Row 2 is an Auto row
					rowdefinition
				},
				Children =
				{
					// first row
					{
						new Label
						{
							Text = "Vai al",
							FontSize = 24,
							BackgroundColor = Color.Transparent,
							TextColor = SColor.BlueDravofenColor,
							FontAttributes = FontAttributes.Italic,
						}, 0, 0
					},
					{ GoToDatePicker,0,1},

					// third row
					{
						new StackLayout {Margin = new Thickness(0,8,0,0),HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.EndAndExpand,
							Orientation = StackOrientation.Horizontal,
							Spacing = 16,
							Children =
							{
								CancelButton,
								OkButton
							},
						}, 0,2
					},
				}
			};
			Content = new Frame
			{
				CornerRadius = 10,
				HeightRequest = 180,
				BackgroundColor = Color.White,
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				Margin = new Thickness(15,0),
				Content = grid
			};
		}
		/// <summary>
		/// Sentinel date, 1 January 1900 at 12:00, used as the "nothing chosen" value.
		/// </summary>
		internal DateTime StarterDate()
		{
			return Config.StarterDateTime;
		}

		private void CancelButton_Clicked(object sender, EventArgs e)
		{
			// Raises the shared handler without touching SelectedDate; throws if no handler was
			// assigned.
			GoToDateEventHandler.Invoke(this, e);
		}

		private void OkButton_Clicked(object sender, EventArgs e)
		{
			// The picker's date is copied only here, so SelectedDate changes only on OK.
			SelectedDate = GoToDatePicker.Date;
			GoToDateEventHandler.Invoke(this, e);
		}
	}
}
