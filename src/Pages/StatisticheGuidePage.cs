/*
 * Shows a candidate's lesson agenda. The page starts with a loading layout, and when
 * StatisticheGuideViewModel reports a change to InfoGuide it replaces that with a scrolling list.
 * The list has up to two sections, booked lessons and completed lessons. Each section has a bold
 * header with its count in parentheses and a grid with one 80-unit row per appointment, each row
 * built by GetLayoutCella. A section with a count of zero is left out entirely.
 */
namespace FenneMex.Pages
{
    using FenneMex.Models;
    using FenneMex.Utils;
    using FenneMex.ViewModels;
    using FenneMex.Views.Cells;

    using Xamarin.Forms;

    public class StatisticheGuidePage : BasePage
    {

        /// <summary>
        /// Appended after the count to close the "(" that ends each header text.
        /// </summary>
        const string CloseBracket = ")";


        StatisticheGuideViewModel ViewModel => BindingContext as StatisticheGuideViewModel;

        public StatisticheGuidePage(int idDravofen)
        {

            BindingContext = new StatisticheGuideViewModel(idDravofen);
            Title = "Agenda personale del candidato";
            BackgroundColor = Color.White;
            // Adds 20 units of top padding on iOS only; other platforms get none.
            Padding = new Thickness(0, Device.RuntimePlatform == Device.iOS ? 20 : 0, 0, 0);
            Content = LoadingLayout("Sincronizzazione in corso...");
            ViewModel.PropertyChanged += (s, e) =>
            {
                // Only InfoGuide notifications rebuild the content, and DataLayout dereferences
                // InfoGuide directly, so it must be non-null when this notification is raised.
                if (e.PropertyName == nameof(ViewModel.InfoGuide))
                {
                    this.Content = DataLayout();
                }
            };

        }


        private ScrollView DataLayout()
        {
            var listLayout = new StackLayout
            {
                BackgroundColor = Color.WhiteSmoke,
                Padding = new Thickness(0, 0, 0, 48)
            };

            var scrollView = new ScrollView
            {
                BackgroundColor = Color.WhiteSmoke,
            };

            // The text ends with "(" on purpose; for three booked lessons the code below turns it
            // into "Guide prenotate (3)".
            var booked = new SLabelCell(NamedSize.Default)
            {

                Margin = new Thickness(8, 0),
                HeightRequest = 40,
                TextColor = SColor.BlueDravofenColor,
                VerticalTextAlignment = TextAlignment.End,
                FontAttributes = FontAttributes.Bold,
                Text = "Guide prenotate ("
            };

            var drove = new SLabelCell(NamedSize.Default)
            {
                Margin = new Thickness(8, 0),
                HeightRequest = 40,
                VerticalTextAlignment = TextAlignment.End,
                TextColor = SColor.BlueDravofenColor,
                FontAttributes = FontAttributes.Bold,
                Text = "Guide fatte ("
            };

			var gridBooked = new Grid()
			{
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start
            };

            var gridDrove = new Grid()
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.Start,
                Padding = new Thickness(4, 0)
            };

            // One RowDefinition instance with a fixed height of 80 is shared by every row of both
            // grids.
            var rowDef = new RowDefinition { Height = 80 };

            //Booked reservation
            int guideCount = ViewModel.InfoGuide.GetGuidePrenotate();
            // The count is used as the loop bound for indexing reservationsBooked, so it must not
            // exceed that list's length.
            if (guideCount > 0)
            {
                booked.Text += guideCount.ToString() + CloseBracket;
                listLayout.Children.Add(booked);

                for (int i = 0; i < guideCount; i++)
                {
                    gridBooked.RowDefinitions.Add(rowDef);

                    AppointmentDetails appointmentDetail = ViewModel.InfoGuide.reservationsBooked[i];

                    // Places the cell in column 0, row i; the rows were added one per iteration
                    // just above.
                    gridBooked.Children.Add(GetLayoutCella(appointmentDetail), 0, i);
                }

                listLayout.Children.Add(gridBooked);
            }

            //Done reservation
            guideCount = ViewModel.InfoGuide.GetGuideFatte();
            // The same rules apply to the completed lessons, using GetGuideFatte for the count and
            // reservationsDone for the items.
            if (guideCount > 0)
            {
                drove.Text += guideCount.ToString() + CloseBracket;
                listLayout.Children.Add(drove);

                for (int i = 0; i < guideCount; i++)
                {
                    gridDrove.RowDefinitions.Add(rowDef);

                    AppointmentDetails appointmentDetail = ViewModel.InfoGuide.reservationsDone[i];

                    gridDrove.Children.Add(GetLayoutCella(appointmentDetail), 0, i);
                }

                listLayout.Children.Add(gridDrove);
            }

            scrollView.Content = listLayout;
            return scrollView;
        }

        /// <summary>
        /// Builds one appointment row as two side-by-side blocks: a narrow date block with the day
        /// number over the short month name, and a detail block with the time, a separator line,
        /// the instructor name and the vehicle info.
        /// </summary>
        private StackLayout GetLayoutCella(AppointmentDetails appointmentDetails)
        {
            var mainLayout = new StackLayout()
            {
                BackgroundColor = Color.White,
            };

            //Coluna 1
            var guidaGiorno = new SLabelCell(appointmentDetails.DayNumber.ToString())
            {
                FontSize = 24,
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = SColor.Black,
                FontAttributes = FontAttributes.Bold
            };

            var guidaNomeMese = new SLabelCell(appointmentDetails.NameOfMonthShorted)
            {
                HorizontalTextAlignment = TextAlignment.Center,
                TextColor = SColor.Black
            };

            var guidaOra = new SLabelCell(appointmentDetails.DriveTime) { TextColor = SColor.Black };

            var infoGui = new StackLayout()
            {
                Orientation = StackOrientation.Horizontal,
                Spacing = 10,
                BackgroundColor = Color.White,
                Children =

                {
                    new StackLayout()
                    {
                        // The fixed width keeps the date column aligned across rows whether the
                        // day has one or two digits.
                        WidthRequest = 48,
                        VerticalOptions = LayoutOptions.Center,
                        HorizontalOptions = LayoutOptions.Center,

                        Children =
                        {
                            guidaGiorno,
                            guidaNomeMese
                        }
                    },

                    new StackLayout()
                    {
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Spacing = 5,
                        Children =
                        {
                            guidaOra,
                            Graphics.MakeLine(),


                            new SLabelCell(appointmentDetails.InstructorName),
                            new SLabelCell(appointmentDetails.VehicleInfo),
                        }
                    }
                }
            };

            // The white background on the outer layout stands out against the WhiteSmoke list
            // behind it.
            mainLayout.Children.Add(infoGui);

            return mainLayout;


        }
    }
}
