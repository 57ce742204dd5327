/*
 * Holds one validation failure: its code, message, severity, exclusive mode, the member it
 * concerns and the entity, both as an object and as a key.
 */
using System;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.Validation
{
    /// <summary>
    /// Represents a validation error.
    /// </summary>
    [Serializable]
    public class ValidationError : IValidationError
    {
        #region Ctors

        public ValidationError(int code, string message, object entity, object entityKey, string memberName)
            : this(code, message, entity, entityKey, memberName, Severity.Error)
        {
        }

        [Assert]
        public ValidationError(int code, [AssertNotNullEmpty]string message, object entity, [NoAssert]object entityKey,
            [AssertNotNullEmpty]string memberName, Severity severity)
        {
            Code = code;
            MemberName = memberName;
            Severity = severity;
            Message = message;
            EntityKey = entityKey;
            this.entity = entity;
        }

        /// <summary>
        /// Lets subclasses such as LocalizableValidationError set each value through the properties
        /// instead of passing a ready message.
        /// </summary>
        protected ValidationError()
        {
        }

        #endregion

        #region IValidationError implementation

        public Severity Severity { get; set; }

        /// <summary>
        /// Only Warning counts as a warning; Error and Critical are both counted as errors by
        /// ValidationResult.
        /// </summary>
        public bool IsWarning
        {
            get
            {
                return Severity == Severity.Warning;
            }
        }

        /// <summary>
        /// Read by ValidationResult when the item is added, so it must be set before AddError is
        /// called.
        /// </summary>
        public ValidationErrorExclusiveMode Exclusive { get; set; }

        private string memberName;

        public string MemberName
        {
            get
            {
                return memberName;
            }
            [Assert]
            [param: AssertNotNullEmpty]
            set
            {
                memberName = value;
            }
        }

        public object EntityKey { get; set; }

        /// <summary>
        /// Not serialized, so Entity is null after deserialization and only EntityKey still
        /// identifies the entity.
        /// </summary>
        [NonSerialized]
        private object entity;

        public object Entity
        {
            get
            {
                return entity;
            }
            set
            {
                entity = value;
            }
        }

        public int Code { get; set; }

        public string Message { get; set; }

        #endregion

        #region IPropertyValidationError implementation

        /// <summary>
        /// IValidationError exposes MemberName under this name.
        /// </summary>
        string IValidationError.PropertyName
        {
            get
            {
                return MemberName;
            }
        }

        #endregion
    }
}
