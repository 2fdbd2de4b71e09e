/*
 * Builds the visual for one schedule appointment on a background of the appointment's color. The
 * day view gets a row with the subject in bold, the notes in micro-sized text and a vehicle image
 * at the right end. Every other view gets only the bold subject. Each constructor call adds a
 * single child row, and nothing updates this layout afterwards.
 */
using FenneMex.Models;
using FenneMex.Utils;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;

namespace FenneMex.Views
{
    internal class DayAppointmentLayout : StackLayout
    {
        public DataTemplate AppointmentTemplate { get; set; }

        public DayAppointmentLayout(CustomScheduleAppointment scheduleAppointment, ScheduleView scheduleView)
        {
            BackgroundColor = scheduleAppointment.Color;
            // Any ScheduleView value other than DayView takes the compact subject-only layout.
            if (scheduleView == ScheduleView.DayView)
            {
                SetCustomDayView(scheduleAppointment);
            }
            else
            {
                SetCustomWeekView(scheduleAppointment);
            }
        }

        private void SetCustomWeekView(CustomScheduleAppointment scheduleAppointment)
        {
            // IsClippedToBounds keeps a long subject from drawing outside the appointment's area.
            StackLayout layout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(2, 0, 2, 0),
                IsClippedToBounds = true
            };
            StackLayout layoutSubject = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 5,
                Children =
                {
                    new Label
                    {
                        Text = scheduleAppointment.Subject,
                        TextColor = Color.WhiteSmoke,
                        FontAttributes = FontAttributes.Bold,
                        FontSize = 12
                    }
                }
            };
            layout.Children.Add(layoutSubject);
            this.Children.Add(layout);
        }
        private void SetCustomDayView(CustomScheduleAppointment scheduleAppointment)
        {
            // HeightRequest fixes the icon at 24 units high; AspectFit scales its width to match
            // without cropping, and EndAndExpand pushes it to the end of the row.
            Image vehicleImage = new Image()
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Aspect = Aspect.AspectFit,
                HeightRequest = 24
            };

            // The image name is chosen from the appointment's vehicle id, then turned into a
            // platform-specific path before use.
            vehicleImage.Source = MediaService.ResolveOSImagePath(ImageManager.GetImageVehicle(scheduleAppointment.PngVehicleId));

            var formattedText = new Xamarin.Forms.FormattedString();
            formattedText.Spans.Add(new Span { Text = scheduleAppointment.Subject,
                                                                     FontAttributes = FontAttributes.Bold,
                                                                     FontSize = 12
            });
            // The leading space separates the notes from the subject inside the same label; a null
            // Notes interpolates as empty, leaving only that space.
            formattedText.Spans.Add(new Span
            {
                Text = $" {scheduleAppointment.Notes}",
                FontSize = Device.GetNamedSize(NamedSize.Micro, typeof(Label))
            });

            var dayAppointmentCustomLayoutView = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(2, 0, 2, 0),
                Spacing = 6,
                Children =
                {
                    new Label
                    {
                        // The label's TextColor applies to both spans, since neither span sets a
                        // color of its own.
                        FormattedText = formattedText,
                        TextColor = Color.WhiteSmoke

                    },
                    vehicleImage
                }
            };

            this.Children.Add(dayAppointmentCustomLayoutView);

        }
    }
}
