using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace Selvadex.Core.Caching
{
	/// <summary>
	/// An implementation of <see cref="ICacheStorage"/> that wraps the <see cref="HttpContext.Cache"/> object.
	/// </summary>
	/// <example>
	/// By using <see cref="WebCacheStorage"/> class directly:
	/// <code>
	/// WebCacheStorage cache = new WebCacheStorage();
	/// cache.Store(CacheKey.ForMethod(methodInfo, context), context.ReturnValue, true);
	/// </code>
	/// By using <see cref="WebCacheAttribute"/>:
	/// <code>
	/// [WebCache()]
	/// public void OnRequest(object sender, EventArgs args, HttpContext context)
	/// {
	/// }
	/// </code>
	/// </example>
	public class WebCacheStorage : ICacheStorage
	{
		public static readonly string CACHE_KEY_PREFX = typeof(WebCacheStorage).Name;

		private readonly HttpContext httpContext;

		/// <summary>
		/// Initializes a new instance of the <see cref="WebCacheStorage"/> class.
		/// </summary>
		/// <remarks>
		/// This constructor uses default values for <see cref="AbsoluteExpiration"/> and <see cref="SlidingExpiration"/>
		/// properties. This means that the cache will not expire its content automatically and will stay valid throughout
		/// the whole request lifetime.
		/// </remarks>
		public WebCacheStorage()
			: this(System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="WebCacheStorage"/> class.
		/// </summary>
		/// <param name="absoluteExpiration">Time of day at which cached data exceeds.</param>
		/// <param name="slidingExpiration">Time interval between each access of the cached item to prevent it from being expired.</param>
		/// <param name="httpContext">Optional context object that should be used by the cache. If object is not provided, HttpContext.Current is used instead.</param>
		public WebCacheStorage(DateTime absoluteExpiration, TimeSpan slidingExpiration, HttpContext httpContext = null)
		{
			AbsoluteExpiration = absoluteExpiration;
			SlidingExpiration = slidingExpiration;
			this.httpContext = httpContext;
		}

		public DateTime AbsoluteExpiration { get; set; }
		public TimeSpan SlidingExpiration { get; set; }

		/// <summary>
		/// Gets the number of elements contained in the ICacheStorage.
		/// </summary>
		public int Count
		{
			get
			{
				int count = 0;

				IDictionaryEnumerator enumerator = GetCacheEnumerator();

				while (enumerator.MoveNext())
				{
					// Only count items explicitly marked as Selvadex Cache data
					if (enumerator.Key.ToString().StartsWith(CACHE_KEY_PREFX)) count++;
				}

				return count;
			}
		}

		/// <summary>
		/// Gets an <see cref="IEnumerable"/> containing all keys in the <see cref="ICacheStorage"/>.
		/// </summary>
		public IEnumerable Keys
		{
			get
			{
				IDictionaryEnumerator enumerator = GetCacheEnumerator();

				while (enumerator.MoveNext())
				{
					if (enumerator.Key.ToString().StartsWith(CACHE_KEY_PREFX)) yield return enumerator.Key;
				}
			}
		}

		/// <summary>
		/// Determines whether the ICacheStorage contains an element with the specified key.
		/// </summary>
		/// <param name="key">The key to locate in the ICacheStorage.</param>
		/// <returns>true if the ICacheStorage contains an element with the key; otherwise, false.</returns>
		public bool ContainsKey(object key)
		{
			IDictionaryEnumerator enumerator = GetCacheEnumerator();

			while (enumerator.MoveNext())
			{
				if (object.Equals(GetCacheKey(key), enumerator.Key)) return true;
			}

			return false;
		}

		/// <summary>
		/// Gets the element with the specified key from the ICacheStorage.
		/// </summary>
		/// <param name="key">The key of the element to get.</param>
		/// <returns>The element or null when element is not found.</returns>
		public object Get(object key)
		{
			return GetFromCache(GetCacheKey(key));
		}

		/// <summary>
		/// Adds an element with the provided key and value to the ICacheStorage.
		/// </summary>
		/// <param name="key">The Object to be used as the key of the element to add.</param>
		/// <param name="value">The Object to use as the value of the element to add.</param>
		/// <param name="overwrite">When true, an item already stored under the key is replaced; otherwise it is kept.</param>
		public void Store(object key, object value, bool overwrite)
		{
			if (overwrite) RemoveFromCache(GetCacheKey(key));
			AddToCache(GetCacheKey(key), value, null, AbsoluteExpiration, SlidingExpiration, CacheItemPriority.Normal, (key1, value1, reason) => { });
		}

		/// <summary>
		/// Removes the element with the specified key from the ICacheStorage.
		/// </summary>
		/// <param name="key">The key of the element to remove.</param>
		public void Remove(object key)
		{
			RemoveFromCache(GetCacheKey(key));
		}

		/// <summary>
		/// Removes all elements stored in the ICacheStorage.
		/// </summary>
		public virtual void Clear()
		{
			List<string> keysToRemove = new List<string>();

			string tempKey = GetCacheKey("__TempKey__").Replace("__TempKey__", "");

			IDictionaryEnumerator enumerator = GetCacheEnumerator();

			while (enumerator.MoveNext())
			{
				if (enumerator.Key.ToString().StartsWith(tempKey)) keysToRemove.Add(enumerator.Key.ToString());
			}

			foreach (string key in keysToRemove)
			{
				RemoveFromCache(key);
			}

		}

		public void RemoveEntities(Type entityType)
		{
			List<string> keysToRemove = new List<string>();

			IDictionaryEnumerator enumerator = GetCacheEnumerator();

			while (enumerator.MoveNext())
			{
				string key = enumerator.Key.ToString();
				if (key.StartsWith(CACHE_KEY_PREFX) && ParseEntityTypeFromCacheKey(key) == entityType.FullName)
					keysToRemove.Add(key);
			}

			foreach (string key in keysToRemove)
			{
				RemoveFromCache(key);
			}
		}

		/// <summary>
		/// Gets a conjugated cache key from key.
		/// </summary>
		/// <param name="key">Entity given key.</param>
		/// <returns>Conjugated cache key.</returns>
		protected virtual string GetCacheKey(object key)
		{
			return String.Format("{0}{1}", CACHE_KEY_PREFX, key);
		}

		protected string ParseEntityTypeFromCacheKey(string cacheKey)
		{
			var spatedKeyParts = cacheKey.Split(';');
			return spatedKeyParts.Length > 1 ? spatedKeyParts[1] : null;
		}

		/// <summary>
		/// Gets dictionary enumerator which can iterate through all keys stored in the cache.
		/// </summary>
		/// <returns>Instance of <see cref="IDictionaryEnumerator"/>.</returns>
		protected virtual IDictionaryEnumerator GetCacheEnumerator()
		{
			HttpContext context = httpContext ?? HttpContext.Current;

			return context.Cache.GetEnumerator();
		}

		/// <summary>
		/// Gets a cached value from the cache.
		/// </summary>
		/// <param name="cacheKey">Conjugated cache key.</param>
		/// <returns>Cached item, returns <c>null</c> if no value found.</returns>
		protected virtual object GetFromCache(string cacheKey)
		{
			HttpContext context = httpContext ?? HttpContext.Current;

			return context.Cache[cacheKey];
		}

		/// <summary>
		/// Adds item to the cache.
		/// </summary>
		/// <param name="cacheKey">Conjugated cache key.</param>
		/// <param name="value">Data value.</param>
		/// <param name="dependencies">File or key dependencies.</param>
		/// <param name="absoluteExpiration">Exact time of expiry.</param>
		/// <param name="slidingExpiration">Time interval between each check to verify if data is expired.</param>
		/// <param name="cacheItemPriority">Removing priority.</param>
		/// <param name="onRemoveCallback">Called on Remove event.</param>
		protected virtual void AddToCache(string cacheKey, object value, CacheDependency dependencies, DateTime absoluteExpiration, TimeSpan slidingExpiration, CacheItemPriority cacheItemPriority, CacheItemRemovedCallback onRemoveCallback)
		{
			HttpContext context = httpContext ?? HttpContext.Current;

			context.Cache.Add(cacheKey, value, dependencies, absoluteExpiration, slidingExpiration, cacheItemPriority, onRemoveCallback);
		}

		/// <summary>
		/// Removes an item with given key from the cache.
		/// </summary>
		/// <param name="cacheKey">Conjugated cache key.</param>
		protected virtual void RemoveFromCache(string cacheKey)
		{
			HttpContext context = httpContext ?? HttpContext.Current;

			context.Cache.Remove(cacheKey);
		}
	}
}
