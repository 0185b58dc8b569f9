/*
 * Swaps a list element with its neighbour or tests its position, always locating it by its first
 * occurrence.
 */
using System;
using System.Collections.Generic;

namespace Utility
{
    public static class List
    {
        public static bool IsLast<T>(System.Collections.Generic.List<T> pList, T pElement)
        {
            // A missing element gives IndexOf -1, so for an empty list this returns true.
            return pList.IndexOf(pElement) == pList.Count - 1;
        }
        public static bool IsFirst<T>(System.Collections.Generic.List<T> pList, T pElement)
        {
            return pList.IndexOf(pElement) == 0;
        }

        public static void MoveDown<T>(System.Collections.Generic.List<T> pList, T pElement)
        {
            // The element must be present and not last, or index + 1 is out of range and the
            // indexer throws.
            int index = pList.IndexOf(pElement);
            T next = pList[index + 1];
            pList[index] = next;
            pList[index + 1] = pElement;
        }
        public static void MoveUp<T>(System.Collections.Generic.List<T> pList, T pElement)
        {
            int index = pList.IndexOf(pElement);
            T prev = pList[index - 1];
            pList[index] = prev;
            pList[index - 1] = pElement;
        }
    }
}
