/*
 * Event arguments holding the instructors in a SortedList, which enumerates them in ascending key
 * order; set once in the constructor.
 */
using FenneMex.Utils;
using System;
using System.Collections.Generic;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the instructors keyed by id.
    /// </summary>
    public class InstructorEventArgs : EventArgs
    {
        public SortedList<int, SyncFusionInstructor> _instructors { get; }

        public InstructorEventArgs(SortedList<int, SyncFusionInstructor> instructors)
        {
            _instructors = instructors;
        }
    }
}
