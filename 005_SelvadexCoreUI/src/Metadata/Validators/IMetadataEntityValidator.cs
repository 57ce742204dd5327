using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.Metadata.Validators
{
    /// <summary>
    /// Defaultní kódy validačních chyb.
    /// </summary>
    public enum DefaultEntityValidationCodes
    {
        /// <summary>
        /// Null value is not allowed.
        /// </summary>
        CannotBeNull = 1,

        /// <summary>
        /// Invalid value type.
        /// </summary>
        InvalidValueType,

        /// <summary>
        /// Length exceeded.
        /// </summary>
        LengthExceeded,

        /// <summary>
        /// EF Total Digits exceeded.
        /// </summary>
        TotalDigitsExceeded,

        /// <summary>
        /// EF Precision exceeded.
        /// </summary>
        PrecisionExceeded,

        /// <summary>
        /// EF Scale exceeded.
        /// </summary>
        ScaleExceeded,

        /// <summary>
        /// Length value is insufficient.
        /// </summary>
        LengthInsufficient,

        /// <summary>
        /// Minimum value exceeded.
        /// </summary>
        MinValueExceeded,

        /// <summary>
        /// Maximum value exceeded.
        /// </summary>
        MaxValueExceeded,

        /// <summary>
        /// Regular expression mismatch.
        /// </summary>
        RegExMismatch,

        /// <summary>
        /// Maximum value of default error code.
        /// </summary>
        MaxDefaultErrorCode = 1000
    }

    /// <summary>
    /// Interface metadata aware validators
    /// </summary>
    public interface IMetadataEntityValidator
    {
        /// <summary>
        /// Validates the specified entity.
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="entityUIMetadata">EntityUIMetadata</param>
        /// <param name="validationResult">ValidationResult</param>
        void Validate (object entity, EntityUIMetadata entityUIMetadata, ValidationResult validationResult);

        /// <summary>
        /// Validates the specified entity.
        /// </summary>
        /// <param name="entity">Entity</param>
        /// <param name="entityUIMetadataProvider">EntityUIMetadataProvider</param>
        /// <param name="validationResult">ValidationResult</param>
        void Validate (object entity, IEntityUIMetadataProvider entityUIMetadataProvider, ValidationResult validationResult);
   }
}
