/*
 * Describes a vehicle by id, description, plate and image index, and formats description and plate
 * into one display string.
 */
using System.ComponentModel;

namespace FenneMex.Models
{
	public class Vehicle
	{
		public int Id { get; set; }
		public string Description { get; set; }
		public string Plate { get; set; }
		public int IndicePng { get; set; }

		public Vehicle()
		{
			IndicePng = -1;
			Description = "Non assegnato";
		}


		/// <summary>
		/// Example: "Van" and "XY000" gives "Van - XY000". Only a plate gives the plate, only a
		/// description gives the description, and with both empty or null it returns "Non
		/// assegnato", the same text as the default description.
		/// </summary>
		public string GetFullDescription()
		{
			var isDescriptionEmpty = string.IsNullOrEmpty(Description);
			var isPlateEmpty = string.IsNullOrEmpty(Plate);

			if (!isDescriptionEmpty && !isPlateEmpty) {
				return Description + " - " + Plate;
			}
			else if (isDescriptionEmpty) {
				return isPlateEmpty == true ? "Non assegnato" : Plate;
			}
			else if (isPlateEmpty)
			{
                return Description;
            }
            return "Non assegnato";
        }
	}
}
