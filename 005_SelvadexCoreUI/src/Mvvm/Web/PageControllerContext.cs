/*
 * Binds one HTTP request to the page view being processed and gives typed access to its state
 * stores. These are the view's view state and local session, plus the session, application state
 * and cache of the HttpContext. Getters cast the stored object to T and return default(T) for a
 * missing key. The session, local session, application and cache setters remove the key when given
 * null.
 */
using System.ComponentModel;
using System.Web;

namespace Selvadex.Core.UI.Mvvm.Web
{
	public class PageControllerContext : IPageControllerContext
	{
		private readonly HttpContext httpContext;

		private readonly PageView currentView;

		public PageControllerContext(HttpContext httpContext, PageView currentView)
		{
			this.httpContext = httpContext;
			this.currentView = currentView;
		}

		public IView CurrentView
		{
			get { return currentView; }
		}

		public HttpContext HttpContext
		{
			get { return httpContext; }
		}

		public T GetViewStateItem<T>(string key)
		{
			// For a value type, a missing key yields a boxed default; for example, an int read of
			// an absent key returns 0. A stored object of another type throws
			// InvalidCastException.
			return (T)(currentView.GetViewStateItem(key) ?? default(T));
		}

		/// <summary>
		/// Unlike the other stores, a null value is passed on to the view rather than removing the
		/// key.
		/// </summary>
		public void StoreViewStateItem(string key, object value)
		{
			currentView.StoreViewStateItem(key, value);
		}

		public T GetQueryStringItem<T>(string key)
		{
			string value = HttpContext.Request.QueryString[key];
			if (value == null)
			{
				return default(T);
			}
			// A string target returns the raw text. Any other type is parsed by its TypeConverter
			// with the invariant culture, so "42" becomes int 42, and text that T cannot parse
			// makes the conversion fail.
			if (value is T)
			{
				return (T)(object)value;
			}
			return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(value);
		}

		public T GetSessionStateItem<T>(string key)
		{
			return (T)(HttpContext.Session[key] ?? default(T));
		}

		public void StoreSessionStateItem(string key, object value)
		{
			if (value == null)
			{
				HttpContext.Session.Remove(key);
			}
			else
			{
				HttpContext.Session[key] = value;
			}
		}

		public T GetLocalSessionStateItem<T>(string key)
		{
			return (T)(currentView.LocalSession[key] ?? default(T));
		}

		public void StoreLocalSessionStateItem(string key, object value)
		{
			if (value == null)
			{
				currentView.LocalSession.Remove(key);
			}
			else
			{
				currentView.LocalSession[key] = value;
			}
		}

		public T GetApplicationStateItem<T>(string key)
		{
			return (T)(HttpContext.Application[key] ?? default(T));
		}

		public void StoreApplicationStateItem(string key, object value)
		{
			if (value == null)
			{
				HttpContext.Application.Remove(key);
			}
			else
			{
				HttpContext.Application[key] = value;
			}
		}

		public T GetCacheItem<T>(string key)
		{
			return (T)(HttpContext.Cache[key] ?? default(T));
		}

		public void StoreCacheItem(string key, object value)
		{
			if (value == null)
			{
				HttpContext.Cache.Remove(key);
			}
			else
			{
				HttpContext.Cache[key] = value;
			}
		}
	}
}
