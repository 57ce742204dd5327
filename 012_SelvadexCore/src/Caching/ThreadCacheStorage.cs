using System;
using System.Collections;
using System.Collections.Generic;

namespace Selvadex.Core.Caching
{
	/// <summary>
	/// An implementation of ICacheStorage that allows data to be kept per thread scope.
	/// </summary>
	public class ThreadCacheStorage : ICacheStorage
	{
		// initializing to null, see #InternalStorage property for detailed explanation
		[ThreadStatic]
		protected static ICacheStorage internalStorage = null;

		/// <summary>
		/// Gets the number of elements contained in the ICacheStorage.
		/// </summary>
		public int Count
		{
			get { return InternalStorage.Count; }
		}

		/// <summary>
		/// Gets an <see cref="IEnumerable"/> containing all keys in the <see cref="ICacheStorage"/>.
		/// </summary>
		public IEnumerable Keys
		{
			get { return InternalStorage.Keys; }
		}

		/// <summary>
		/// Determines whether the ICacheStorage contains an element with the specified key.
		/// </summary>
		/// <param name="key">The key to locate in the ICacheStorage.</param>
		/// <returns>true if the ICacheStorage contains an element with the key; otherwise, false.</returns>
		public bool ContainsKey(object key)
		{
			return InternalStorage.ContainsKey(key);
		}

		/// <summary>
		/// Gets the element with the specified key from the ICacheStorage.
		/// </summary>
		/// <param name="key">The key of the element to get.</param>
		/// <returns>The element or null when element is not found.</returns>
		public object Get(object key)
		{
			return InternalStorage.Get(key);
		}

		/// <summary>
		/// Adds an element with the provided key and value to the ICacheStorage.
		/// </summary>
		/// <param name="key">The Object to be used as the key of the element to add.</param>
		/// <param name="value">The Object to use as the value of the element to add.</param>
		/// <param name="overwrite">If true, overwrites existing key value. Otherwise throws the EntityCacheException when key already exists in the cache. </param>
		public void Store(object key, object value, bool overwrite = true)
		{
			InternalStorage.Store(key, value, overwrite);
		}

		/// <summary>
		/// Removes the element with the specified key from the ICacheStorage.
		/// </summary>
		/// <param name="key">The key of the element to remove.</param>
		public void Remove(object key)
		{
			InternalStorage.Remove(key);
		}

		/// <summary>
		/// Removes all elements stored in the ICacheStorage.
		/// </summary>
		public void Clear()
		{
			InternalStorage.Clear();
		}

		/// <summary>
		/// Gets the internal storage implementation used in the current context.
		/// </summary>
		/// <remarks>
		/// <para>Implementation is not thread-synchronized. However! Note how the consistency is guaranteed with ThreadStatic attribute.</para>
		/// <para>Performance-wise this approach has marginal costs. Namely at first access with given data. The storage is created once per thread and the rest of the time it costs zero in addition to simple inlined property access method.</para>
		/// </remarks>
		protected static ICacheStorage InternalStorage
		{
			get
			{
				if (internalStorage == null)
				{
					internalStorage = new DefaultCacheStorage();
				}

				return internalStorage;
			}
		}
	}
}
