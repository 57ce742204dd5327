namespace Selvadex.Core.Caching
{
  #region Usings
  using System.Collections;
  #endregion

  /// <summary>
	/// Represents a storage for the data gathered from a storage source
	/// </summary>
	public interface ICacheStorage
	{
		#region Properties

		/// <summary>
		/// Gets the number of cached object
		/// </summary>
		int Count { get; }

		/// <summary>
		/// Gets the keys
		/// </summary>
		IEnumerable Keys { get; }

		#endregion

		#region Interface

    /// <summary>
		/// Returns whether storage contains an object associated with a given key or not
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>true if object is cached, false in opposite case</returns>
		bool ContainsKey(object key);

    /// <summary>
    /// Gets the object associated with a given key
    /// </summary>
    /// <param name="key">Key</param>
    /// <returns>Cached object or null if object does not exist</returns>
		object Get(object key);

		/// <summary>
		/// Stores object into cache for a given key
		/// </summary>
		/// <param name="key">Key</param>
		/// <param name="value">Value</param>
		/// <param name="overwrite">True means that an existing object should be overwritten</param>
		void Store(object key, object value, bool overwrite = true);

		/// <summary>
		/// Removes an object from a cache specified by a key
		/// </summary>
		/// <param name="key">Key</param>
		void Remove(object key);

		/// <summary>
		/// Clears cache
		/// </summary>
		void Clear();

		#endregion
	}
}
