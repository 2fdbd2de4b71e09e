/*
 * Holds a candidate's booked and done reservations as two appointment collections. It counts them
 * and returns copies sorted by start time.
 */
using FenneMex.Utils;
using System.Collections.ObjectModel;
using System.Linq;

namespace FenneMex.Models
{
	public class InfoGuideCandidato
	{

		public ObservableCollection<AppointmentDetails> reservationsBooked;
		public ObservableCollection<AppointmentDetails> reservationsDone;

		public InfoGuideCandidato()
		{
			this.reservationsBooked = new ObservableCollection<AppointmentDetails>();
			this.reservationsDone = new ObservableCollection<AppointmentDetails>();
		}

		/// <summary>
		/// Sum of the two counts. With both collections empty it is 0.
		/// </summary>
		public int GetGuideTotali()
		{
			return GetGuideFatte() + GetGuidePrenotate();
		}

		public int GetGuideFatte()
		{
			return reservationsDone.Count;
		}

		public int GetGuidePrenotate()
		{
			return reservationsBooked.Count;
		}

		/// <summary>
		/// Returns a new collection and leaves the argument's order unchanged. LINQ ordering is
		/// stable, so equal start times keep their input order in both sort methods.
		/// </summary>
		public ObservableCollection<AppointmentDetails> SortbyDateDesc(ObservableCollection<AppointmentDetails> reservations)
		{
			return new ObservableCollection<AppointmentDetails>(reservations.OrderByDescending(i => i.StartTime));
		}

		public ObservableCollection<AppointmentDetails> SortbyDate(ObservableCollection<AppointmentDetails> reservations)
		{
			return new ObservableCollection<AppointmentDetails>(reservations.OrderBy(i => i.StartTime));
		}
	}
}
