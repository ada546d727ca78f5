using System;
using System.Collections.ObjectModel;

namespace PrivaNex.WPF
{
    public static class ListExtension
    {
        /// <summary>
        /// Sorts the collection in place, so bindings to it keep the same instance.
        /// </summary>
        public static void BubbleSort(this ObservableCollection<string> list)
        {
            for (var i = list.Count - 1; i > 0; i--)
                for (var j = 0; j < i; j++)
                    if (string.Compare(list[j], list[j + 1], StringComparison.CurrentCulture) > 0)
                        list.Move(j, j + 1);
        }
    }
}
