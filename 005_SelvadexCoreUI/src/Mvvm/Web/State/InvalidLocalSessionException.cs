/*
 * Exception for invalid local session state. It supplies a default message when none is given and
 * supports serialization.
 */
using System;
using System.Runtime.Serialization;

namespace Selvadex.Core.UI.Mvvm.Web.State
{
    [Serializable]
    public class InvalidLocalSessionException : Exception
    {
        public InvalidLocalSessionException()
            : base("Invalid local session state detected.")
        {
        }

        public InvalidLocalSessionException(string message) : base(message) { }
        protected InvalidLocalSessionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
