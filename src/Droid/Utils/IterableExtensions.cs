using System.Collections.Generic;
using Firebase.Database;

namespace FenneMex.Droid.Utils
{
    /// <summary>
    /// Walks a Java iterable of snapshots (DataSnapshot.Children) with its iterator.
    /// </summary>
    public static class IterableExtensions
    {
        public static IEnumerable<DataSnapshot> ToEnumerable(this Java.Lang.IIterable iterable)
        {
            var iterator = iterable.Iterator();
            while (iterator.HasNext)
            {
                yield return (DataSnapshot)iterator.Next();
            }
        }
    }
}
