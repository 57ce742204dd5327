namespace Selvadex.Core.UI.Metadata
{
    /// <summary>
    /// Codes of the validation errors that member metadata reports.
    /// </summary>
    public static class ValidationResultType
    {
        public const int ValueIsNull = 1;
        public const int LengthExceed = 2;
        public const int LengthInsufficient = 3;
        public const int BelowMinValue = 4;
        public const int AboveMaxValue = 5;
    }
}
