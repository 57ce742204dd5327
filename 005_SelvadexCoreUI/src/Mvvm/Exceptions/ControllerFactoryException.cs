using System;

namespace Selvadex.Core.UI.Mvvm.Exceptions
{
    /// <summary>
    /// Exeception thrown by controller factory.
    /// </summary>
    [Serializable]
    public class ControllerFactoryException : ApplicationException
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of <see cref="ControllerFactoryException"/> with given parameters.
        /// </summary>
        /// <param name="message">The message.</param>
        public ControllerFactoryException( string message )
            : base( message )
        {
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ControllerFactoryException"/> with given parameters.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public ControllerFactoryException( string message, Exception innerException )
            : base( message, innerException )
        {
        }
        #endregion
   
    }
}
