namespace Selvadex.Core.UI.Controls.Web
{
    /// <summary>
    /// Required children mode - modus modus, který kontroluje, zda je bude kontrolovat, či nikoliv.
    /// </summary>
    public enum SecuredPanelChildrenMode
    {
        /// <summary>
        /// All controls
        /// </summary>
        All,

        /// <summary>
        /// Only postback handlers (ie. buttons).
        /// </summary>
        PostBackHandlers
    }
}
