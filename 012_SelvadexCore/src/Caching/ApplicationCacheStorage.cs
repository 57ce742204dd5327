/*
 * Every operation is forwarded to one static DefaultCacheStorage. As a result, all instances read
 * and write the same entries, and so do subclasses that override the virtual members without
 * replacing the forwarding.
 */
namespace Selvadex.Core.Caching
{
    using System.Collections;

    public class ApplicationCacheStorage : ICacheStorage
    {
        /// <summary>
        /// The field is static, so it is created once and shared. A value stored through one
        /// instance is visible through every other instance, and Clear on any instance empties it
        /// for all.
        /// </summary>
        protected static readonly ICacheStorage internalStorage = new DefaultCacheStorage();

        public int Count
        {
            get
            {
                return internalStorage.Count;
            }
        }

        public IEnumerable Keys
        {
            get
            {
                return internalStorage.Keys;
            }
        }

        public virtual bool ContainsKey(object key)
        {
            return internalStorage.ContainsKey(key);
        }

        public virtual object Get(object key)
        {
            return internalStorage.Get(key);
        }

        public virtual void Store(object key, object value, bool overwrite = true)
        {
            internalStorage.Store(key, value, overwrite);
        }

        public virtual void Remove(object key)
        {
            internalStorage.Remove(key);
        }

        public virtual void Clear()
        {
            internalStorage.Clear();
        }
    }
}
