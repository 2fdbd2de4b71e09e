using FenneMex.DravofenSupport;
using System;

namespace FenneMex.Interfaces
{
    /// <summary>
    /// Carries the list of the services a report can involve.
    /// </summary>
    public class ListaServiziEventArgs : EventArgs
    {
        public SServiziImpattabili _listaServizi { get; }

        public ListaServiziEventArgs(SServiziImpattabili listaServizi)
        {
            _listaServizi = listaServizi;
        }
    }
}
