/*
 * Configures a Syncfusion schedule as an instructor agenda: the resource view is shown with
 * multiple selection, the locale is Italian, and the day, week and work-week views get black
 * time-slot borders and HH:mm time labels. The resource view height is computed once, from the
 * screen size and the orientation passed at construction.
 */
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;
using static FenneMex.Enum.Enum;

namespace FenneMex.Views
{
    public class SAgendaIstruttore : SfSchedule
    {
        private const string _timeFormat = "HH:mm";
        private const int MinInstructorsSize = 100;

        public SAgendaIstruttore(EOrientationValue currentOrientationValue)
        {
            ShowResourceView = true;
            Locale = "it";

            FirstDayOfWeek = 2;

            ResourceViewHeight = GetResourceViewHeightByDeviceResolution(currentOrientationValue);

            ResourceViewSettings = new ResourceViewSettings()
            {
                SelectionMode = Syncfusion.SfSchedule.XForms.SelectionMode.Multiple,
                VisibleResourceCount = Device.Idiom == TargetIdiom.Phone ? 4 : -1
            };

            DayViewSettings = new DayViewSettings()
            {
                TimeSlotBorderColor = Utils.SColor.Black,
                DayLabelSettings = new DayLabelSettings()
                {
                    TimeFormat = _timeFormat
                }
            };

            WeekViewSettings = new WeekViewSettings()
            {
                TimeSlotBorderColor = Utils.SColor.Black,
                WeekLabelSettings = new WeekLabelSettings()
                {
                    TimeFormat = _timeFormat
                }
            };

            WorkWeekViewSettings = new WorkWeekViewSettings()
            {
                TimeSlotBorderColor = Utils.SColor.Black,
                WorkWeekLabelSettings = new WorkWeekLabelSettings()
                {
                    TimeFormat = _timeFormat
                }
            };
        }

        internal int GetResourceViewHeightByDeviceResolution(EOrientationValue currentOrientationValue)
        {
            // Takes one seventh of the screen height in portrait and of the width otherwise,
            // truncated to int before dividing, with a floor of 100. For example, a height of 560
            // gives 80, which is raised to 100, and a height of 1000 gives 142.
            int instructorsSize = currentOrientationValue == EOrientationValue.Portrait ? (int)App.DisplayScreenHeight / 7 : (int)App.DisplayScreenWidth / 7;

            return instructorsSize >= MinInstructorsSize ? instructorsSize : MinInstructorsSize;
        }
    }
}
