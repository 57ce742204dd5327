using System;
using System.Runtime.Serialization;

namespace Selvadex.Core.Caching.Exceptions
{
	/// <summary>
	/// Represents an exception when trying to use existing cache key.
	/// </summary>
	[Serializable]
	public class ExistingKeyCacheException : EntityCacheException
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ExistingKeyCacheException"/> class.
		/// </summary>
		/// <param name="key">The key.</param>
		public ExistingKeyCacheException(object key)
			: base(String.Format("Entity with given key '{0}' already exists in the cache.", key))
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ExistingKeyCacheException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		public ExistingKeyCacheException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
