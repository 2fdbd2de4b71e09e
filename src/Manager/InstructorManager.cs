/*
 * Turns instructors into schedule resources and maps selected instructor ids back to those
 * resources. BuildCurrentInstructors builds the resource collection, and UpdateSelectedInstructor
 * searches that collection by id. GetInstructorItem reads an id back from a collection of
 * resources.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using FenneMex.Utils;
using Syncfusion.SfSchedule.XForms;
using Xamarin.Forms;

namespace FenneMex.Manager
{
	public class InstructorManager
	{
		


		public InstructorManager()
		{
		}

		/// <summary>
		/// Values are taken in the SortedList's key order. A null list gives an empty collection
		/// rather than null.
		/// </summary>
		internal ObservableCollection<object> BuildCurrentInstructors(SortedList<int, SyncFusionInstructor> instructors)
		{
            var instructorCollection = new ObservableCollection<object>();
            if (instructors != null)
            {
			    foreach (var item in instructors)
			    {
				    ScheduleResource currentInstructor = item.Value.AsScheduleResource();
                    instructorCollection.Add(currentInstructor);
			    }
            }
			return instructorCollection;
		}

		/// <summary>
		/// Every item in instructors must be a ScheduleResource whose Id unboxes to int, or the
		/// lookup throws. Selected ids with no matching resource are skipped, and the result
		/// follows the HashSet's enumeration order.
		/// </summary>
		internal ObservableCollection<object> UpdateSelectedInstructor(ObservableCollection<object> instructors, HashSet<int> currentSelectedInstructor)
		{
            var newSelected = new ObservableCollection<object>();
            foreach (var instructorId in currentSelectedInstructor)
            {
                var currentInstructor = instructors.FirstOrDefault(result => (int)((result as ScheduleResource).Id)  == instructorId);
                if (currentInstructor != null)
                {
                    newSelected.Add(currentInstructor);
                }
            }
            return newSelected;
		}

		internal int GetInstructorItem(System.Collections.ICollection collection)
		{
			ScheduleResource[] instructorList = new ScheduleResource[collection.Count];
			collection.CopyTo(instructorList, 0);
			// Returns the Id of the first copied element, or -1 when the collection is empty or
			// that element is null. CopyTo needs every element to be a ScheduleResource.
			return instructorList.Length == 0 || instructorList[0] == null ? -1 : (int)instructorList[0].Id;

		}


	}
}
