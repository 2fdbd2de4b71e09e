using FenneMex.Models;
using System;
using System.Collections.Generic;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the vehicles keyed by id.
    /// </summary>
    public class VehicleEventArgs : EventArgs
    {
        public SortedList<int, Vehicle> _vehicle { get; }

        public VehicleEventArgs(SortedList<int, Vehicle> vehicle)
        {
            _vehicle = vehicle;
        }
    }
}
