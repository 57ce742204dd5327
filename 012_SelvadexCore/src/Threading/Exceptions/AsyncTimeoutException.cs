/*
 * Exception for async invocations that run out of time. The parameterless constructor supplies a
 * default message, and the protected constructor restores an instance from serialized data.
 */
using System;

namespace Selvadex.Core.Threading.Exceptions
{
    public class AsyncTimeoutException : ApplicationException
    {
        public AsyncTimeoutException()
            : this("Async invocation timeout occured.")
        {

        }

        public AsyncTimeoutException(string message)
            : base(message)
        {
        }

        public AsyncTimeoutException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }

        protected AsyncTimeoutException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
