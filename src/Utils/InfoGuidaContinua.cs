/*
 * Pairs a reservation id with a note. Equals and GetHashCode both use the id and the note, so
 * equal instances hash alike.
 */
using System;

namespace FenneMex.Utils
{
    public class InfoGuidaContinua
    {
		public int Id;
		public string Note;

		public InfoGuidaContinua(int id, string note)
		{
			Id = id;
			Note = note;
		}

		public InfoGuidaContinua(int id)
		{
			// The note starts as an empty string, not null.
			Id = id;
			Note = "";
		}

		public override string ToString()
		{
			return "Id: " + Id.ToString() + " Note: " + Note;
		}

		public override bool Equals(object obj)
		{
			InfoGuidaContinua o = obj as InfoGuidaContinua;
			return o != null && Id == o.Id && Note == o.Note;
		}

		public override int GetHashCode() => HashCode.Combine(Id, Note);
	}
}
