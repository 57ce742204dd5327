/*
 * Exception type for UI metadata errors, derived from ApplicationException. It is marked
 * serializable and keeps the serialization constructor, so it can be serialized with its state.
 */
using System;
using System.Runtime.Serialization;

namespace Selvadex.Core.UI.Metadata
{
    [Serializable]
    public class MemberUIMetadataException : ApplicationException
    {
        #region Constructors

        public MemberUIMetadataException(string message)
            : base(message)
        {
        }

        public MemberUIMetadataException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        protected MemberUIMetadataException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
        #endregion
    }
}
