using System;
using System.Web;

namespace Selvadex.Core.UI.Mvvm.Web.Attributes
{
    /// <summary>
    /// Specifies the state storage type.
    /// </summary>
    public enum StateStorage
    {
        /// <summary>
        /// Instance is stored in encrypted form in page (serialized).
        /// </summary>
        ViewState,

        /// <summary>
        /// Instance is temporarily stored (deserialized, GC can remove it) in http session to be used across postbacks at the same format.
        /// </summary>
        LocalSessionState,

        /// <summary>
        /// Stores state permanently in session state.
        /// </summary>
        SessionState,

        /// <summary>
        /// Stores state permanently in application state.
        /// </summary>
        ApplicationState,

        /// <summary>
        /// Stores state permanently in cache.
        /// </summary>
        WebCache
    }
}
