using FenneMex.Models;
using System;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the candidate whose record changed on the device's session.
    /// </summary>
    public class CurrentAnagraficaEventArgs : EventArgs
    {
        public SCandidate _candidate { get; }

        public CurrentAnagraficaEventArgs(SCandidate candidate)
        {
            _candidate = candidate;
        }
    }
}
