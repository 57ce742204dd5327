using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Web;

namespace Selvadex.Core.Caching
{
	/// <summary>
	/// An implementation of <see cref="ICacheStorage"/> that uses per request context items' collection to store data.
	/// </summary>
	public class WebRequestCacheStorage : ICacheStorage
	{
		/// <summary>
		/// The default key name used for storing the hashmap in the <see cref="HttpContext.Items"/> property.
		/// </summary>
		public const string ITEM_KEY = "WebRequestCacheStorage";

		private readonly IEqualityComparer<object> equalityComparer;
		private readonly string storageKey;

		/// <summary>
		/// Initializes a new instance of the <see cref="WebRequestCacheStorage"/> class.
		/// </summary>
		/// <param name="storageKey">The key used for storing cache item into the <see cref="HttpContext.Items"/> property. When not provided, <see cref="ITEM_KEY"/> is used.</param>
		public WebRequestCacheStorage(string storageKey = null)
		{
			this.storageKey = storageKey;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WebRequestCacheStorage"/> class.
		/// </summary>
		/// <param name="equalityComparer">An instance of <see cref="IEqualityComparer&lt;Object&gt;"/> used by dictionary.</param>
		public WebRequestCacheStorage(IEqualityComparer<object> equalityComparer)
		{
			this.equalityComparer = equalityComparer;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WebRequestCacheStorage"/> class.
		/// </summary>
		/// <param name="storageKey">The key used for storing cache item into the <see cref="HttpContext.Items"/> property.</param>
		/// <param name="equalityComparer">An instance of <see cref="IEqualityComparer&lt;Object&gt;"/> used by dictionary.</param>
		public WebRequestCacheStorage(string storageKey, IEqualityComparer<object> equalityComparer)
		{
			this.storageKey = storageKey;
			this.equalityComparer = equalityComparer;
		}

		/// <summary>
		/// Gets the storage key.
		/// </summary>
		/// <value>The storage key.</value>
		public string StorageKey
		{
			[DebuggerStepThrough]
			get { return storageKey ?? ITEM_KEY; }
		}

		/// <summary>
		/// Gets the equality comparer.
		/// </summary>
		/// <value>The equality comparer.</value>
		public IEqualityComparer<object> EqualityComparer
		{
			[DebuggerStepThrough]
			get { return equalityComparer; }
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
				ICacheStorage value = (ICacheStorage)HttpContext.Current.Items[StorageKey];

				if (value == null)
				{
					HttpContext.Current.Items[StorageKey] = value = equalityComparer == null ? new DefaultCacheStorage() : new DefaultCacheStorage(equalityComparer);
				}

				return value;
			}
		}
	}
}
