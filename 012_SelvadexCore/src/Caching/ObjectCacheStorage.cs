using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.Caching
{
	/// <summary>
	/// An implementation of <see cref="ICacheStorage"/> that allows data to be kept per instance.
	/// </summary>
	/// <example>
	/// <code>
	/// public class MyType
	/// {
	///     private ICacheStorage internalCache;
	///     
	///     public MyType()
	///     {
	///         internalCache = new ObjectCacheStorage(this);
	///     }
	/// }
	/// </code>
	/// </example>
	/// <remarks>The created instance of <see cref="ICacheStorage"/> will be destroyed when the original target object is destroyed.</remarks>
	public class ObjectCacheStorage : ICacheStorage
	{
		private static readonly ConditionalWeakTable<object, ICacheStorage> cacheStorageMap = new ConditionalWeakTable<object, ICacheStorage>();

		private readonly WeakReference target;

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectCacheStorage"/> class.
		/// </summary>
		/// <param name="target">The target object that owns this cache.</param>
		[Assert]
		public ObjectCacheStorage(object target)
		{
			this.target = new WeakReference(target);
		}

		/// <summary>
		/// Gets the number of elements contained in the <see cref="ICacheStorage"/>.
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
		/// Determines whether the <see cref="ICacheStorage"/> contains an element with the specified key.
		/// </summary>
		/// <param name="key">The key to locate in the <see cref="ICacheStorage"/>.</param>
		/// <returns>true if the <see cref="ICacheStorage"/> contains an element with the key; otherwise, false.</returns>
		public bool ContainsKey(object key)
		{
			return InternalStorage.ContainsKey(key);
		}

		/// <summary>
		/// Gets the element with the specified key from the <see cref="ICacheStorage"/>.
		/// </summary>
		/// <param name="key">The key of the element to get.</param>
		/// <returns>The element or null when element is not found.</returns>
		public object Get(object key)
		{
			return InternalStorage.Get(key);
		}

		/// <summary>
		/// Adds an element with the provided key and value to the <see cref="ICacheStorage"/>.
		/// </summary>
		/// <param name="key">The Object to be used as the key of the element to add.</param>
		/// <param name="value">The Object to use as the value of the element to add.</param>
		/// <param name="overwrite">If true, overwrites existing key value. Otherwise throws the <see cref="ArgumentException"/> when key already exists in the cache. </param>
		public void Store(object key, object value, bool overwrite = true)
		{
			InternalStorage.Store(key, value, overwrite);
		}

		/// <summary>
		/// Removes the element with the specified key from the <see cref="ICacheStorage"/>.
		/// </summary>
		/// <param name="key">The key of the element to remove.</param>
		public void Remove(object key)
		{
			InternalStorage.Remove(key);
		}

		/// <summary>
		/// Removes all elements stored in the <see cref="ICacheStorage"/>.
		/// </summary>
		public void Clear()
		{
			InternalStorage.Clear();
		}

		/// <summary>
		/// Gets the internal storage implementation used in the current context.
		/// </summary>
		protected ICacheStorage InternalStorage
		{
			get
			{
				// Allow only one thread at one time to initialize the cache storage
				lock (cacheStorageMap)
				{
					ICacheStorage value;

					// Try to get existing cache storage by target
					if (!cacheStorageMap.TryGetValue(target.Target, out value))
					{
						// If it doesn't exist, create new one and add to the map
						cacheStorageMap.Add(target.Target, value = new DefaultCacheStorage());
					}

					return value;
				}
			}
		}
	}
}
