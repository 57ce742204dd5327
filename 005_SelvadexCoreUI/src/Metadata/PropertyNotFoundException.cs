/*
 * Exception thrown when a named property can't be found on a type. It carries that type and the
 * name so a handler can report which lookup failed; MemberUIMetadata throws it from GetMemberType.
 */
using System;

namespace Selvadex.Core.UI.Metadata
{
    /// <summary>
    /// Исключение, возникающее в случае, когда свойство не найдено в типе.
    /// </summary>
    [Serializable]
    public class PropertyNotFoundException : ApplicationException
    {
        private readonly Type entityType;
        private readonly string memberName;

        /// <summary>
        /// Builds a default message that names the property and the type.
        /// </summary>
        public PropertyNotFoundException(Type entityType, string memberName)
            :
                base(string.Format("Cannot find property '{0}' in type '{1}'.", memberName, entityType))
        {
            this.entityType = entityType;
            this.memberName = memberName;
        }

        /// <summary>
        /// The other constructors take a custom message, and optionally an inner exception, instead
        /// of the default text.
        /// </summary>
        public PropertyNotFoundException(string message, Type entityType, string memberName)
            : base(message)
        {
            this.entityType = entityType;
            this.memberName = memberName;
        }

        public PropertyNotFoundException(string message, Exception innerException, Type entityType, string memberName)
            : base(message, innerException)
        {
            this.entityType = entityType;
            this.memberName = memberName;
        }

        public Type EntityType
        {
            get { return entityType; }
        }

        public string MemberName
        {
            get { return memberName; }
        }
    }
}
