/*
 * EventArgs that carries one CrossDataSnapshot to handlers; the get-only property is set in the
 * constructor.
 */
using System;
namespace FenneMex.Utils
{
    public class CrossDataSnapshotEventArgs : EventArgs
    {
        public CrossDataSnapshot CrossDataSnapshot { get; }

        public CrossDataSnapshotEventArgs(CrossDataSnapshot crossDataSnapshot)
        {
            this.CrossDataSnapshot = crossDataSnapshot;
        }
    }
}
