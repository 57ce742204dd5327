using System;
using System.Linq;
using System.Web;
using Selvadex.Core.UI.Metadata.Validators;
using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.Mvvm.Web
{
    /// <summary>
    /// Kontrolér aplikace.
    /// </summary>
    public interface IPageController : IInputController
    {
        /// <summary>
        /// Provading of properties to session, cache... at the common place
        /// </summary>
        new IPageControllerContext Context { get; }
    }

    /// <summary>
    /// Page controller context
    /// </summary>
    public interface IPageControllerContext : IControllerContext
    {
        /// <summary>
        /// Gets the HTTP context.
        /// </summary>
        /// <value>The HTTP context.</value>
        HttpContext HttpContext { get; }

        /// <summary>
        /// Gets the cached item.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns>Value from cache.</returns>
        T GetViewStateItem<T>(string key);

        /// <summary>
        /// Stores the cache item.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void StoreViewStateItem(string key, object value);

        /// <summary>
        /// Gets the query string item.
        /// </summary>
        /// <typeparam name="T">Query string value type.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns>Queery string value.</returns>
        T GetQueryStringItem<T>(string key);

        /// <summary>
        /// Gets the session state item.
        /// </summary>
        /// <typeparam name="T">Type of session state value.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns>Session state value.</returns>
        T GetSessionStateItem<T>(string key);

        /// <summary>
        /// Stores the session state item.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void StoreSessionStateItem(string key, object value);

        /// <summary>
        /// Gets the local session state item.It is stored and restored in same time as page state.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns>Value from state.</returns>
        T GetLocalSessionStateItem<T>(string key);

        /// <summary>
        /// Stores the local session state item. It is stored and restored in same time as page state.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void StoreLocalSessionStateItem(string key, object value);

        /// <summary>
        /// Gets the application state item.
        /// </summary>
        /// <typeparam name="T">Value type.</typeparam>
        /// <param name="key">The key.</param>
        /// <returns></returns>
        T GetApplicationStateItem<T>(string key);

        /// <summary>
        /// Stores the cache item.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void StoreApplicationStateItem(string key, object value);

        /// <summary>
        /// Gets the cache item.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>Data item from cache</returns>
        T GetCacheItem<T>(string key);

        /// <summary>
        /// Stores the cache item.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        void StoreCacheItem(string key, object value);
    }
}
