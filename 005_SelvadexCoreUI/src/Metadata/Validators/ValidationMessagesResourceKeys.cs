namespace Selvadex.Core.UI.Metadata.Validators
{
    /// <summary>
    /// Class providing resource keys of validation rule messages.
    /// </summary>
    public static class ValidationMessagesResourceKeys
    {
        /// <summary>
        /// Value shall not be null.
        /// </summary>
        public const string CANNOT_BE_NULL = "VAL_CANNOT_BE_NULL";

        /// <summary>
        /// Unexpected value type set to target member
        /// </summary>
        public const string INVALID_VALUE_TYPE = "VAL_INVALID_VALUE_TYPE";

        /// <summary>
        /// Value length exceeded defined limits.
        /// </summary>
        public const string LENGTH_EXCEEDED = "VAL_LENGTH_EXCEEDED";

        /// <summary>
        /// Text length insufficient.
        /// </summary>
        public const string LENGTH_INSUFFICIENT = "VAL_LENGTH_INSUFFICIENT";

        /// <summary>
        /// Precision exceeded.
        /// </summary>
        public const string TOTAL_DIGITS_EXCEEDED = "VAL_TOTAL_DIGITS_EXCEEDED";

        /// <summary>
        /// Precision exceeded.
        /// </summary>
        public const string PRECISION_EXCEEDED = "VAL_PRECISION_EXCEEDED";

        /// <summary>
        /// Scale exceeded.
        /// </summary>
        public const string SCALE_EXCEEDED = "VAL_SCALE_EXCEEDED";

        /// <summary>
        /// Time not allowed.
        /// </summary>
        public const string TIME_NOT_ALLOWED = "VAL_TIME_NOT_ALLOWED";

        /// <summary>
        /// Value must be greater than minimum.
        /// </summary>
        public const string MINIMUM_EXCEEDED = "VAL_MINIMUM_EXCEEDED";

        /// <summary>
        /// Value must be less than maximum.
        /// </summary>
        public const string MAXIMUM_EXCEEDED = "VAL_MAXIMUM_EXCEEDED";

        /// <summary>
        /// Regular expression mismatch.
        /// </summary>
        public const string REG_EX_MISMATCH = "VAL_REG_EX_MISMATCH";
    }
}
