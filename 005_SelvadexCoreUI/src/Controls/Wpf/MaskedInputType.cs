namespace Selvadex.Core.UI.Controls.Wpf
{
    /// <summary>
    /// Defines mode of masked input.
    /// </summary>
    public enum MaskedInputType
    {
        /// <summary>
        /// No masking.
        /// </summary>
        None = 0,

        /// <summary>
        /// Number masking
        /// </summary>
        Number,

        /// <summary>
        /// Date/time masking
        /// </summary>
        DateTime
    }
}
