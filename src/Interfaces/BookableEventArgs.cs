using FenneMex.Models;
using System;
using System.Collections.Generic;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the bookable candidates keyed by id.
    /// </summary>
    public class BookableEventArgs : EventArgs
    {
        public SortedList<int, Bookable> _bookables { get; }

        public BookableEventArgs(SortedList<int, Bookable> bookables)
        {
            _bookables = bookables;
        }
    }
}
