namespace Selvadex.Core.UI.Controls.Wpf
{
    /// <summary>
    /// Validation Error Filter Mode switch.
    /// </summary>
    public enum ValidationErrorFilterMode
    {
        /// <summary>
        /// No filtering of validation errors.
        /// </summary>
        None = 0,

        /// <summary>
        /// Data Context filtering of validation errors.
        /// </summary>
        DataContext
    }
}
