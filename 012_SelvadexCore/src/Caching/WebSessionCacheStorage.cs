using System.Collections;
using System.Web;
using System.Web.SessionState;

namespace Selvadex.Core.Caching
{
	/// <summary>
	/// Represents a per-session (<see cref="HttpSessionState"/>) cache storage.
	/// </summary>
	public class WebSessionCacheStorage : ICacheStorage
	{
		/// <summary>
		/// The key used for storing cache data in the <see cref="HttpSessionState"/>.
		/// </summary>
		public const string SESSION_KEY = "WebSessionCacheStorage";

		private readonly HttpSessionState session;

		/// <summary>
		/// Initializes a new instance of the <see cref="WebSessionCacheStorage"/> class.
		/// </summary>
		/// <param name="session">The session.</param>
		public WebSessionCacheStorage(HttpSessionState session = null)
		{
			this.session = session;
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
		/// <param name="overwrite">If true, overwrites existing key value. Otherwise throws the <see cref="System.ArgumentException"/> when key already exists in the cache. </param>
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
				ICacheStorage value = (ICacheStorage)(session ?? HttpContext.Current.Session)[SESSION_KEY];

				if (value == null)
				{
					(session ?? HttpContext.Current.Session)[SESSION_KEY] = value = new DefaultCacheStorage();
				}

				return value;
			}
		}
	}
}
