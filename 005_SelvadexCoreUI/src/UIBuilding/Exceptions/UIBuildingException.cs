using System;

namespace Selvadex.Core.UI.UIBuilding.Exceptions
{
	/// <summary>
	/// UI builder exception.
	/// </summary>
	[Serializable]
	public class UIBuildingException : ApplicationException
	{

		/// <summary>
		/// Initializes a new instance of the UIBuildingException class.
		/// </summary>
		public UIBuildingException()
			: base()
		{
		}

		/// <summary>
		/// Initializes a new instance of the UIBuildingException class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the exception.</param>
		public UIBuildingException(string message)
			: base(message)
		{
		}

		/// <summary>
		/// Initializes a new instance of the UIBuildingException class with a specified error message and a reference to inner exception.
		/// </summary>
		/// <param name="message">The message that describes the exception.</param>
		/// <param name="innerException">Inner exception that cause this exception.</param>
		public UIBuildingException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of the UIBuildingException class with serialized data.
		/// </summary>
		/// <param name="info">The object that holds the serialized object data.</param>
		/// <param name="context">The contextual information about the source or destination.</param>
		protected UIBuildingException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
