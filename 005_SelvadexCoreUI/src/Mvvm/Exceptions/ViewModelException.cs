using System;

namespace Selvadex.Core.UI.Mvvm.Exceptions
{
    /// <summary>
    /// Exception thrown by ViewModel class
    /// </summary>
    [Serializable]
    public class ViewModelException : ApplicationException
    {
        #region Constructors

        /// <summary>
        /// Initialize a new instance with given parameters
        /// </summary>
        /// <param name="message"></param>
        public ViewModelException( string message ) : base( message )
        {
        }

        /// <summary>
        /// Initialize a new instance with given parameters
        /// </summary>
        /// <param name="message"></param>
        /// <param name="innerException"></param>
        public ViewModelException( string message, Exception innerException ) : base( message, innerException )
        {
        }

        #endregion
    }
}
