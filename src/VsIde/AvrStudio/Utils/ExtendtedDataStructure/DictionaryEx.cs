/*
 * Abstract multi-key lookup that maps each key to the list of items that produced it. Subclasses
 * supply GetKeyForItem, which may return several keys per item. Add passes the item to InsertItem,
 * which files it under each non-null key through AddKey. Both constructors create the backing
 * Dictionary at once with the given comparer or the default one.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Teltarex.VsIde.AvrStudio.Utils.ExtendtedDataStructure
{
    public abstract class DictionaryEx<K, T>
    {
        private readonly IEqualityComparer<K> comparer;
        private readonly int threshold;
        private Dictionary<K, List<T> > dictionary;
        protected IDictionary<K, List<T>> Dictionary
        {
            [System.Runtime.TargetedPatchingOptOut("Performance critical to inline this type of method across NGen image boundaries")]
            get { return dictionary; }
        }
        private int keyCount;

        /// <summary>
        /// Throws ArgumentNullException for a null key, and the Dictionary indexer throws
        /// KeyNotFoundException when no item produced the key. The list returned is the stored list
        /// itself, so changing it changes the lookup.
        /// </summary>
        public List<T> this[K key]
        {
            get
            {
                if (key == null)
                {
                    throw new ArgumentNullException("key");
                }

                if (dictionary != null)
                {
                    return dictionary[key];
                }

                throw new KeyNotFoundException();
            }
        }

        /// <summary>
        /// May return several keys for one item; InsertItem skips null entries.
        /// </summary>
        protected abstract IList<K> GetKeyForItem(T item);

        protected DictionaryEx()
        {
            comparer = EqualityComparer<K>.Default;
            CreateDictionary();
            threshold = Int32.MaxValue;
        }

        protected DictionaryEx(IEqualityComparer<K> equalityComparer)
        {
            this.comparer = equalityComparer;
            CreateDictionary();
            threshold = Int32.MaxValue;
        }

        /// <summary>
        /// With the dictionary present, the item is appended to the key's list or a new one-item
        /// list is created. An item with keys A and B therefore appears in both lists, and adding
        /// it twice lists it twice under each key.
        /// </summary>
        private void AddKey(K key, T item)
        {
            if (dictionary != null)
            {
                if (dictionary.ContainsKey(key))
                {
                    IList<T> itemList = dictionary[key];
                    itemList.Add(item);
                }
                else
                {
                    List<T> items = new List<T> { item };
                    dictionary.Add(key, items);
                }
            }
            else if (keyCount == threshold)
            {
                CreateDictionary();
                if (dictionary.ContainsKey(key))
                {
                    IList<T> itemList = dictionary[key];
                    itemList.Add(item);
                }
                else
                {
                    List<T> items = new List<T> { item };
                    dictionary.Add(key, items);
                }
            }
            else
            {
                ++keyCount;
            }
        }          

        /// <summary>
        /// Empties the lookup but keeps the same dictionary instance and its comparer.
        /// </summary>
        protected void ClearItems()
        {
            if (dictionary != null)
            {
                dictionary.Clear();
            }
            keyCount = 0;
        }     

        /// <summary>
        /// Uses the comparer given at construction, so with a case-insensitive string comparer
        /// Contains("A") is true after an item produced key "a".
        /// </summary>
        public bool Contains(K key)
        {
            if (key == null)
            {
                throw new ArgumentNullException("key");
            }
            return dictionary != null && dictionary.ContainsKey(key);
        }
      
        private void CreateDictionary()
        {
            dictionary = new Dictionary<K, List<T>>(comparer);
        }
     
        public void Add(T item)
        {
            InsertItem(item);
        }

        /// <summary>
        /// GetKeyForItem must not return null, because the foreach over a null list throws
        /// NullReferenceException.
        /// </summary>
        protected void InsertItem(T item)
        {
            var itemKeys=GetKeyForItem(item);

            foreach (K key in itemKeys)
            {
                if (key != null)
                {
                    AddKey(key, item);
                }
            }
        }
    }
}
