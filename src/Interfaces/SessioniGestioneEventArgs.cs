/*
 * Carries the SCandidate that an event refers to. It is set once in the constructor and read
 * through the getter-only _candidate property.
 */
using FenneMex.Models;
using System;

namespace FenneMex.Interfaces
{
	public class SessioniGestioneEventArgs : EventArgs
	{
        public SCandidate _candidate { get; }

		public SessioniGestioneEventArgs(SCandidate candidate)
		{
            _candidate = candidate;
		}
	}
}
