/*
 * Holds an instructor's id, name, surname and image index, with a surname-first display name, plus
 * a fixed colour palette.
 */
using FenneMex.Utils;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;

namespace FenneMex.Models
{
	public class Instructor
	{
		public int Id { get; set; }
		public string Name { get; set; }
		public string Surname { get; set; }
		public int IndicePng { get; set; }
		/// <summary>
		/// Surname, a space, then Name. Example: Name "N" and Surname "S" gives "S N", and a null
		/// part becomes empty.
		/// </summary>
		public string SurnameName { get { return Surname + " " + Name; } }

		public Instructor()
		{
			// IndicePng starts at -1 until a caller sets it.
			IndicePng = -1;
		}

	}

	public static class InstructorColors
	{
		/// <summary>
		/// Forty colours with indexes 0 to 39. Anyone picking one by index must stay in that range.
		/// The array is public and mutable.
		/// </summary>
		public static Color[] colors = {
			Color.LightSalmon, Color.LightSeaGreen, Color.LightSkyBlue, Color.LimeGreen, Color.Orange, Color.OrangeRed, Color.Orchid,
			Color.PaleGoldenrod, Color.PaleGreen, Color.PaleTurquoise, Color.PaleVioletRed, Color.PapayaWhip, Color.PeachPuff, Color.Peru,
			Color.Pink, Color.Plum, Color.PowderBlue, Color.Purple, Color.Red, Color.RosyBrown, Color.RoyalBlue, Color.SaddleBrown, Color.Salmon,
			Color.SandyBrown, Color.SeaGreen, Color.SkyBlue, Color.SlateBlue, Color.SlateGray, Color.SteelBlue, Color.Tan, Color.CornflowerBlue,
			Color.DarkCyan, Color.DarkOrange, Color.DarkSeaGreen, Color.DarkSlateBlue, Color.DeepPink, Color.Gold, Color.Green, Color.HotPink, Color.Indigo };

	}

}
