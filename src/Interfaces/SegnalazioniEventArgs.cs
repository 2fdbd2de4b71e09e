/*
 * Event payload for report subscribers: the constructor stores the given SListaSegnalazioni as is,
 * and the getter-only _listaSegnalazioni exposes it without allowing replacement.
 */
using FenneMex.DravofenSupport;
using System;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the approved service reports.
    /// </summary>
    public class SegnalazioniEventArgs : EventArgs
    {
        public SListaSegnalazioni _listaSegnalazioni { get; }

        public SegnalazioniEventArgs(SListaSegnalazioni listaSegnalazioni)
        {
            _listaSegnalazioni = listaSegnalazioni;
        }
    }
}
