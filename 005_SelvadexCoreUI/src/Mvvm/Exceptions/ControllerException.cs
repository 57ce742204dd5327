using System;

namespace Selvadex.Core.UI.Mvvm.Exceptions
{
    /// <summary>
    /// Exception thrown by Controller class
    /// </summary>
    [Serializable]
    public class ControllerException : ApplicationException
    {
        #region Constructors

        /// <summary>
        /// Initialize a new instance with given parameters
        /// </summary>
        /// <param name="message"></param>
        public ControllerException( string message )
            : base( message )
        {
        }

        /// <summary>
        /// Initialize a new instance with given parameters
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public ControllerException( string message, Exception innerException )
            : base( message, innerException )
        {
        }
        #endregion
    }
}
