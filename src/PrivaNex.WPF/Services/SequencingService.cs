using System.Collections.ObjectModel;

namespace PrivaNex.WPF.Services
{
    public static class SequencingService
    {
        /// <summary>
        /// Numbers the items from 1 in their current order, in place, and returns the same collection.
        /// </summary>
        public static ObservableCollection<T> SetCollectionSequence<T>(ObservableCollection<T> collection)
            where T : ISequencedObject
        {
            for (var i = 0; i < collection.Count; i++)
                collection[i].SequenceNumber = i + 1;
            return collection;
        }
    }
}
