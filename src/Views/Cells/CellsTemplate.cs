/*
 * Provides two small presets for table cells: an aspect-fit image 40 units high, and a label
 * aligned to the start and centered vertically. The label's font defaults to the Small named size.
 */
using Xamarin.Forms;

namespace FenneMex.Views.Cells
{
    public class SImageCell : Image
    {
        public SImageCell() {
            HeightRequest = 40;
            Aspect = Aspect.AspectFit;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the height and aspect are set before
        /// the source; the string converts implicitly to an ImageSource.
        /// </summary>
        public SImageCell(string instructorImage) : this() 
        {
            Source = instructorImage;
        }
    }

    public class SLabelCell : Label
    {
        public SLabelCell(string text) : this()
        {
            Text = text;
        }

        public SLabelCell()
        {
            HorizontalTextAlignment = TextAlignment.Start;
            VerticalTextAlignment = TextAlignment.Center;
            FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
        }

        /// <summary>
        /// This constructor does not chain to the parameterless one, so it repeats the alignments
        /// and applies the given named size instead of Small.
        /// </summary>
        public SLabelCell(NamedSize textSize)
        {
            HorizontalTextAlignment = TextAlignment.Start;
            VerticalTextAlignment = TextAlignment.Center;
            FontSize = Device.GetNamedSize(textSize, typeof(Label));
        }
    }
}
