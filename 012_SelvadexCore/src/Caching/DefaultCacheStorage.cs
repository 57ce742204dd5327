/*
 * Entries live in a ConcurrentDictionary keyed by object, so concurrent calls from several threads
 * can share one instance. Keys are compared with the default comparer or a supplied
 * IEqualityComparer.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Selvadex.Core.Caching
{
    /// <summary>
    /// Represents inmemory cache storage.
    /// </summary>
    [Serializable]
    public class DefaultCacheStorage : ICacheStorage
    {
        private readonly ConcurrentDictionary<object, object> data;

        public DefaultCacheStorage()
        {
            this.data = new ConcurrentDictionary<object, object>();
        }

        public DefaultCacheStorage(IEqualityComparer<object> equalityComparer)
        {
            this.data = new ConcurrentDictionary<object, object>(equalityComparer);
        }

        public int Count
        {
            get
            {
                return this.data.Count;
            }
        }

        public IEnumerable Keys
        {
            get
            {
                // ConcurrentDictionary.Keys returns a snapshot, so later additions or removals are
                // not reflected in an enumeration already obtained.
                return this.data.Keys;
            }
        }

        public bool ContainsKey(object key)
        {
            return this.data.ContainsKey(key);
        }

        public object Get(object key)
        {
            object tmp;
            // A missing key leaves tmp at null, so Get returns null both for absent keys and for
            // stored null values.
            this.data.TryGetValue(key, out tmp);
            return tmp;
        }

        public void Store(object key, object value, bool overwrite = true)
        {
            // With overwrite false, TryAdd keeps any existing value and the caller is not told
            // whether the add happened.
            if (overwrite)
            {
                this.data[key] = value;
            }
            else
            {
                this.data.TryAdd(key, value);
            }
        }

        public void Remove(object key)
        {
            object tmp;
            // Removing a key that is not present is a silent no-op.
            this.data.TryRemove(key, out tmp);
        }

        public void Clear()
        {
            this.data.Clear();
        }
    }
}
