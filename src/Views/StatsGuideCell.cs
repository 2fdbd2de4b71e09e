/*
 * Creates the bound controls for one guide statistics entry: the date parts, the drive time, and
 * instructor and vehicle rows that each pair an image with a name. It is not itself a view; the
 * caller places the public pieces in its own layout. Every binding resolves against the
 * BindingContext of the container that receives them, so the bound item must expose the named
 * properties.
 */
using FenneMex.Views.Cells;
using Xamarin.Forms;

namespace FenneMex.Views
{
    public class StatsGuideCell
    {
        public SLabelCell nameOfMonth;
        public SLabelCell dayOfTheWeek;
        public SLabelCell dayNumber;
        public SLabelCell yearNumber;
        public SLabelCell driveTime;

        public StackLayout instructorDetails;
        /// <summary>
        /// The name and image controls are private and appear only inside instructorDetails and
        /// vehicleDetails, where the image is placed before the name.
        /// </summary>
        SLabelCell instructorName;
        SImageCell instructorImage;
        public StackLayout vehicleDetails;
        SLabelCell vehicleName;
        SImageCell vehicleImage;

        public StatsGuideCell()
        {
            yearNumber = new SLabelCell();
            yearNumber.SetBinding(Label.TextProperty, "YearNumber");

            nameOfMonth = new SLabelCell();
            nameOfMonth.SetBinding(Label.TextProperty, "NameOfMonth");

            dayOfTheWeek = new SLabelCell();
            dayOfTheWeek.SetBinding(Label.TextProperty, "DayOfTheWeek");

            dayNumber = new SLabelCell();
            dayNumber.SetBinding(Label.TextProperty, "DayNumber");
            // Only the day number gets a large bold font, so it stands out from the other date
            // parts.
            dayNumber.FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label));
            dayNumber.FontAttributes = FontAttributes.Bold;

            driveTime = new SLabelCell();
            driveTime.SetBinding(Label.TextProperty, "DriveTime");

            instructorName = new SLabelCell();
            instructorName.SetBinding(Label.TextProperty, "InstructorName");

            instructorImage = new SImageCell();
            instructorImage.SetBinding(Image.SourceProperty, "InstructorImage");

            instructorDetails = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    instructorImage,
                    instructorName
                }
            };

            vehicleName = new SLabelCell();
            vehicleName.SetBinding(Label.TextProperty, "VehicleInfo");

            vehicleImage = new SImageCell();
            vehicleImage.SetBinding(Image.SourceProperty, "VehicleImage");

            vehicleDetails = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children =
                {
                    vehicleImage,
                    vehicleName
                }
            };
        }    
    }
}
