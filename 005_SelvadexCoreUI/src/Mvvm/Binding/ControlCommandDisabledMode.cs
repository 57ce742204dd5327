namespace Selvadex.Core.UI.Mvvm.Binding
{
    /// <summary>
    /// Mode of command disabled state indication.
    /// </summary>
    public enum ControlCommandDisabledMode
    {
        /// <summary>
        /// Disabled
        /// </summary>
        Disabled,
        /// <summary>
        /// Hidden
        /// </summary>
        Hidden
    }
}
