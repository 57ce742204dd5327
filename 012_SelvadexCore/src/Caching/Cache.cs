/*
 * Static helpers send get, store, remove and clear calls to ThreadScope<ICache>.Current. When no
 * cache scope is active, they return null or do nothing. Each Cache instance wraps an
 * ICacheStorage. Its CacheManagementOptions decide whether it works on its own storage, on its
 * Parent, or reads its own storage first and then falls back to the parent. The constructor checks
 * the options against Current before InitializeScope is called.
 */
using System.Collections;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Caching.Exceptions;

namespace Selvadex.Core.Caching
{
    /// <summary>
    /// Allows create caching contexts
    /// </summary>
    /// <example>
    /// To create new scope of cacher, use the following:
    /// <code>
    /// using( new Cache() )
    /// {
    ///     object currentValue = Cache.GetFromCache("key");
    /// }
    /// </code>
    /// </example>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Dispose is implemented in the ThreadScope<T> class.")]
    public class Cache : ThreadScope<ICache>, ICache
    {
        /// <summary>
        /// Gets the object in current cache.
        /// </summary>
        public static object GetFromCache(object key)
        {
            // Null is returned both when no scope is active and when the key is absent, so callers
            // cannot tell these cases apart.
            if (ThreadScope<ICache>.Current == null)
            {
                return null;
            }

            return ThreadScope<ICache>.Current.Get(key);
        }

        /// <summary>
        /// Stores object to current cache.
        /// </summary>
        public static void StoreToCache(object key, object value)
        {
            // Without an active scope the value is dropped without any error.
            if (ThreadScope<ICache>.Current != null)
            {
                ThreadScope<ICache>.Current.Store(key, value);
            }
        }

        /// <summary>
        /// Removes key from current cache.
        /// </summary>
        public static void RemoveFromCache(object key)
        {
            if (ThreadScope<ICache>.Current != null)
            {
                ThreadScope<ICache>.Current.Remove(key);
            }
        }

        /// <summary>
        /// Clear the current cache.
        /// </summary>
        public static void ClearCache()
        {
            if (ThreadScope<ICache>.Current != null)
            {
                ThreadScope<ICache>.Current.Clear();
            }
        }

        /// <summary>
        /// Validates, whether the combination of CacheManagementOptions and parent cache is allowed. When the options
        /// are CacheManagementOptions.UseParent and there is no parent cache, exception is thrown.
        /// </summary>
        /// <param name="options"></param>
        /// <param name="parent"></param>
        private static void ValidateManagementOptions(CacheManagementOptions options, ICache parent)
        {
            // Only UseParent requires a parent. UseCurrentOrParent with no parent falls back to
            // its own storage in every member.
            if (options == CacheManagementOptions.UseParent && parent == null)
            {
                throw new EntityCacheException("Parent cache must exist when CacheManagementOptions.UseParent is used.");
            }
        }

        /// <summary>
        /// This chains through the ICacheStorage constructor, so a fresh in-memory storage is used
        /// with UseCurrentOrParent.
        /// </summary>
        public Cache()
            : this(new DefaultCacheStorage())
        {
        }

        public Cache(CacheManagementOptions managementOptions)
            : this(new DefaultCacheStorage(), managementOptions)
        {
        }

        [Assert]
        public Cache(ICacheStorage storage)
            : this(storage, CacheManagementOptions.UseCurrentOrParent)
        {
        }

        [Assert]
        public Cache(ICacheStorage storage, CacheManagementOptions managementOptions)
        {
            // This runs before InitializeScope, so Current is still the cache that was active
            // before this one. If validation throws, no scope is initialized.
            ValidateManagementOptions(managementOptions, Current);

            this.storage = storage;
            this.managementOptions = managementOptions;

            // This is called last, after both readonly fields are assigned, so the instance is
            // fully set up when the scope is initialized.
            this.InitializeScope();
        }

        /// <summary>
        /// This is the storage passed to the constructor. UseCurrent uses it alone, and
        /// UseCurrentOrParent uses it when there is no parent or on the first read.
        /// </summary>
        protected readonly ICacheStorage storage;
        private readonly CacheManagementOptions managementOptions;

        public int Count
        {
            get
            {
                // Under UseParent, Count and Keys report the parent's entries. Every other option
                // reports only this instance's storage, including UseCurrentOrParent, even though
                // Get there also reads the parent.
                if (this.managementOptions == CacheManagementOptions.UseParent)
                {
                    return this.Parent.Count;
                }

                return this.storage.Count;
            }
        }

        public IEnumerable Keys
        {
            get
            {
                if (this.managementOptions == CacheManagementOptions.UseParent)
                {
                    return this.Parent.Keys;
                }

                return this.storage.Keys;
            }
        }

        public bool ContainsKey(object key)
        {
            var result = false;

            switch (this.ManagementOptions)
            {
                // Own storage is checked first, and the parent only on a miss. Nested
                // UseCurrentOrParent caches are therefore searched outward.
                case CacheManagementOptions.UseCurrentOrParent:
                    result = storage.ContainsKey(key);
                    if (!result && this.Parent != null)
                    {
                        result = this.Parent.ContainsKey(key);
                    }

                    break;

                case CacheManagementOptions.UseCurrent:
                    result = this.storage.ContainsKey(key);
                    break;

                case CacheManagementOptions.UseParent:
                    result = this.Parent.ContainsKey(key);
                    break;
            }

            return result;
        }

        [Assert]
        public object Get(object key)
        {
            object result = null;
            switch (this.ManagementOptions)
            {
                case CacheManagementOptions.UseCurrentOrParent:
                    result = this.storage.Get(key);

                    // A key stored with a null value counts as a miss here, so the parent's value
                    // is returned instead. ContainsKey still reports true for that key.
                    if (result == null && this.Parent != null)
                    {
                        result = this.Parent.Get(key);
                    }

                    break;

                case CacheManagementOptions.UseCurrent:
                    result = this.storage.Get(key);
                    break;

                case CacheManagementOptions.UseParent:
                    result = this.Parent.Get(key);
                    break;
            }

            return result;
        }

        [Assert]
        public void Store(object key, object value, bool overwrite = true)
        {
            switch (this.ManagementOptions)
            {
                case CacheManagementOptions.UseCurrentOrParent:
                    // Writes go to the parent whenever one exists, not to this storage. If the
                    // parents are also UseCurrentOrParent caches, each forwards upward, so the
                    // value lands in the storage of the outermost cache.
                    if (this.Parent != null)
                    {
                        this.Parent.Store(key, value, overwrite);
                    }
                    else
                    {
                        this.storage.Store(key, value, overwrite);
                    }

                    break;

                case CacheManagementOptions.UseCurrent:
                    this.storage.Store(key, value, overwrite);
                    break;

                case CacheManagementOptions.UseParent:
                    this.Parent.Store(key, value, overwrite);
                    break;
            }
        }

        [Assert]
        public void Remove(object key)
        {
            switch (this.ManagementOptions)
            {
                case CacheManagementOptions.UseCurrentOrParent:
                    // Removal takes the same route as Store, so it reaches the storage where
                    // UseCurrentOrParent writes end up.
                    if (this.Parent != null)
                    {
                        this.Parent.Remove(key);
                    }
                    else
                    {
                        this.storage.Remove(key);
                    }

                    break;

                case CacheManagementOptions.UseCurrent:
                    this.storage.Remove(key);
                    break;

                case CacheManagementOptions.UseParent:
                    this.Parent.Remove(key);
                    break;
            }
        }

        public void Clear()
        {
            // Unlike Store and Remove, Clear under UseCurrentOrParent empties only this instance's
            // storage and leaves the parent untouched.
            if (this.managementOptions == CacheManagementOptions.UseParent)
            {
                this.Parent.Clear();
            }
            else
            {
                this.storage.Clear();
            }
        }

        public CacheManagementOptions ManagementOptions
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.managementOptions;
            }
        }

        public ICacheStorage Storage
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.storage;
            }
        }
    }
}
