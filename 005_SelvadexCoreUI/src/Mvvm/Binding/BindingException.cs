using System;
using System.Runtime.Serialization;

namespace Selvadex.Core.UI.Mvvm.Binding
{
    /// <summary>
    /// Exception thrown by infrastructure of view and model
    /// </summary>
    [Serializable]
    public class BindingException : ApplicationException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="BindingException"/> with given parameters.
        /// </summary>
        /// <param name="message"></param>
        public BindingException( string message )
            : base( message )
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="BindingException"/> with given parameters.
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public BindingException( string message, Exception innerException )
            : base( message, innerException )
        {
        }
        /// <summary>
        /// Initializes a new instance of <see cref="BindingException"/> with given parameters.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        /// <remarks>
        /// This constructor is called during deserialization to reconstitute the exception object transmitted over a stream.
        /// </remarks>
        protected BindingException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {
        }
        #endregion
    }
}
