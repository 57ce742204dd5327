using System;
using System.Runtime.Serialization;

namespace Selvadex.Core.Caching.Exceptions
{
	/// <summary>
	/// Represents a generic entity cache exception.
	/// </summary>
	[Serializable]
	public class EntityCacheException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EntityCacheException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		public EntityCacheException(String message)
			: base(message)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="EntityCacheException"/> class.
		/// </summary>
		/// <param name="message">The message.</param>
		/// <param name="innerException">The inner exception.</param>
		public EntityCacheException(string message, Exception innerException)
			: base(message, innerException)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="EntityCacheException"/> class.
		/// </summary>
		/// <param name="info">The info.</param>
		/// <param name="context">The context.</param>
		public EntityCacheException(SerializationInfo info, StreamingContext context) : 
			base(info, context)
		{

		}
	}
}
