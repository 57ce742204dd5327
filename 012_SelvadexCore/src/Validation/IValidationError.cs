using Selvadex.Core.Model;

namespace Selvadex.Core.Validation
{
    /// <summary>
    /// Represents a validation error.
    /// </summary>
    public interface IValidationError
    {
        /// <summary>
        /// Gets the property name that caused this error
        /// </summary>
        string PropertyName { get; }
        /// <summary>
        /// Get the object that detected the error
        /// </summary>
        object Entity { get; }
        /// <summary>
        /// Gets the tag for this error
        /// </summary>
        int Code { get; }
        /// <summary>
        /// Gets the message for this error
        /// </summary>
        string Message { get; }
    }
}
