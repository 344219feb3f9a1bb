/*
 * An observable list that adds bulk insert, in-place sorting and a merge that reshapes its
 * contents to match a new list. AddRange fills the backing list directly and then raises a single
 * Reset event instead of one Add event per item. UpdateCollection walks both lists with two
 * cursors, step by step. It keeps matching items, removes items that are gone, inserts new ones
 * and overwrites items in place where needed, so bound views see small edits rather than a full
 * rebuild.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace GalmeDor.Models.Collections
{
    public class ExtendedObservableCollection<T> : ObservableCollection<T> where T : class
    {
        /// <summary>
        /// Adding through Items skips the per-item notifications, and the Reset afterwards tells
        /// bound views to reread everything. An empty source still raises Reset.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            foreach (var i in collection) Items?.Add(i);
            NotifyChanged();
        }

        public void NotifyChanged()
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        //Attempts to steadily update the collection with the new list with consideration for hash code and object value
        public void UpdateCollection(IList<T> newList)
        {
            // i indexes this collection and j indexes the new list. Each pass compares the item
            // under each cursor, and a cursor past its end reads as null.
            var i = 0;
            var j = 0;
            var collection = this;

            // A null or empty new list simply clears the collection.
            if (newList == null || newList.Count == 0)
            {
                collection.Clear();
                return;
            }

            while (true)
            {
                var current = i >= collection.Count ? default(T) : collection[i];
                var next = j >= newList.Count ? default(T) : newList[j];

                // Both cursors past their ends means the merge is finished.
                if (current == null && next == null)
                    break;

                // This collection ran out first, so the remaining new items are appended one per
                // pass.
                if (current == null)
                {
                    collection.Add(next);
                    i++;
                    j++;
                }
                else if (next == null)
                {
                    // The new list ran out, so trailing old items are dropped. i stays put because
                    // the next item shifts down into the same slot.
                    collection.RemoveAt(i);
                }
                else // Items in valid range
                {
                    // Equal hashes keep the slot. If Equals still says the two differ, the new
                    // object replaces the old one at the same index.
                    if (current.GetHashCode() == next.GetHashCode()) // Same hash
                    {
                        if (!current.Equals(next)) //Different Objects
                        {
                            collection[i] = newList[j];
                        }
                        i++;
                        j++;
                    }
                    else // Different hashes but may be in new position
                    {
                        if (current.Equals(next))
                        {
                            i++;
                            j++;
                        }
                        else
                        {
                            // Try and see if I have already encountered the object
                            bool found = false;
                            // Scan ahead in this collection for the new item. If it is found,
                            // every item between i and the match is removed, so the match lands at
                            // i. For example, i=1 with a match at index 3 removes two items.
                            for (int collectionIndex = i + 1; collectionIndex < collection.Count; collectionIndex++)
                            {
                                if (collection[collectionIndex].Equals(next))
                                {
                                    for (int k = 0; k < (collectionIndex - i); k++)
                                    {
                                        collection.RemoveAt(i);
                                    }
                                    found = true;
                                    break;
                                }
                            }

                            // Look for the current object further on in the new list
                            if (!found)
                            {
                                // Otherwise, scan ahead in the new list for the current item and
                                // insert the new-list items from j onward before it, advancing i
                                // until i reaches newListIndex. Then j moves to newListIndex, so
                                // the current item matches on the next pass. With i and j both 2
                                // and a match at 4, new items 2 and 3 are inserted and both
                                // cursors end at 4.
                                for (int newListIndex = j + 1; newListIndex < newList.Count; newListIndex++)
                                {
                                    if (newList[newListIndex].Equals(current))
                                    {
                                        for (var z = 0; newListIndex > i; z++)
                                        {
                                            collection.Insert(i, newList[j + z]);
                                            i++;
                                        }
                                        j = (newListIndex - j) + j;
                                        found = true;
                                        break;
                                    }
                                }
                            }

                            // The object is in the new list but not in the current
                            if (!found)
                            {
                                // Neither item turns up further on in the other list, so the new
                                // item overwrites the old one in place.
                                collection[i] = next; //Update to new object
                                i++;
                                j++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts a copy with the comparison, then moves each item into its sorted position one at a
        /// time, so observers receive Move events rather than a Reset.
        /// </summary>
        public void Sort(Comparison<T> comparison)
        {
            var sortableList = new List<T>(this);
            sortableList.Sort(comparison);

            for (int i = 0; i < sortableList.Count; i++)
            {
                this.Move(IndexOf(sortableList[i]), i);
            }
        }
    }
}
