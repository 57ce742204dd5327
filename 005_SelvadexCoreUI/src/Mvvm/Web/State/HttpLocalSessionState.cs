using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Web;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web.State
{
	/// <summary>
	/// Provides a way to store and access the local session
	/// </summary>
	public class HttpLocalSessionState
	{
		public const string PRIVATE_SESSION_KEY = "__PRIVATE_SESSION__";
		public const string PROTECTED_PRIVATE_SESSION_KEY = "__PROTECTED_PRIVATE_SESSION__";
		public const string PRIVATE_SESSION_ID_KEY = "__PRIVATE_SESSION_ID__";

		private readonly PageView pageView;
		private readonly bool isProtected;
		private Guid id;

		public HttpLocalSessionState(PageView pageView, bool isProtected = false)
		{
			this.pageView = pageView;
			this.isProtected = isProtected;
		}

		public PageView PageView { get { return pageView; } }

		/// <summary>
		/// Gets or sets the <see cref="System.Object"/> with the specified name.
		/// </summary>
		/// <value></value>
		public object this[string name]
		{
			get
			{
				object result;
				Data.TryGetValue(name, out result);
				return result;
			}
			set { Data[name] = value; }
		}

		/// <summary>
		/// Wrapper for accessing the local session state class
		/// </summary>
		/// <remarks>
		/// This static members only manifest within the page/class context wherein they are defined
		/// </remarks>
		public static HttpLocalSessionState LocalSession
		{
			get { return ((PageView)HttpContext.Current.CurrentHandler).LocalSession; }
		}

		/// <summary>
		/// Clears the value of the specified key.
		/// </summary>
		/// <param name="name">The key to be cleared</param>
		public void Remove(string name)
		{
			Data.Remove(name);
		}

		/// <summary>
		/// Initialises the local session.
		/// </summary>
		public void Initialize()
		{
			if (!PageView.IsPostBack)
			{
				id = Guid.NewGuid();
				CleanPrivateSession();
				CleanProtectedSession(PageView.GetType());
			}
		}

		/// <summary>
		/// Checks the users current session id, this checks so that the user cannot fake a session id
		/// by minipulating the url
		/// </summary>
		public void VerifyPrivateSession()
		{
			if (PageView.IsPostBack)
			{
				var id = (Guid?)PageView.GetViewStateItem(PRIVATE_SESSION_ID_KEY);
				
				if (id == null)
					throw new InvalidLocalSessionException();

				this.id = (Guid)id;

				PrivateSessionDataMap check = GetData();

				if (check != null && check.ID != this.id)
					throw new InvalidLocalSessionException();
			}
			else
			{
				PageView.StoreViewStateItem(PRIVATE_SESSION_ID_KEY, id);
			}
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		[Log]
		public void CleanPrivateSession()
		{
			RemoveSessionValue(PRIVATE_SESSION_KEY);
		}

		/// <summary>
		/// Clears this instance.
		/// </summary>
		[Log]
		public void CleanProtectedSession(Type viewType)
		{
			var map = (IDictionary<string, PrivateSessionDataMap>)GetSessionValue(PROTECTED_PRIVATE_SESSION_KEY);
			if (map != null)
				map.Remove(viewType.FullName);
		}

		/// <summary>
		/// Gets the data.
		/// </summary>
		/// <value>The data.</value>
		protected PrivateSessionDataMap Data
		{
			get
			{
				var data = isProtected ? GetProtectedLocalSessionStateMap(pageView.GetType()) : GetLocalSessionStateMap(pageView.GetType());
				if (data == null)
				{
					if (isProtected)
						SetProtectedLocalSessionState(pageView.GetType(), data = new PrivateSessionDataMap(id));
					else
						SetLocalSessionState(pageView.GetType(), data = new PrivateSessionDataMap(id));
				}
				return data;
			}
		}

		/// <summary>
		/// Gets the data for this users current session
		/// </summary>
		/// <returns>
		/// A PrivateSessionDataMap that stores this users session data
		/// witch non presistent properties 
		/// </returns>
		protected PrivateSessionDataMap GetData()
		{
			return isProtected
				? GetProtectedLocalSessionStateMap(pageView.GetType())
				: GetLocalSessionStateMap(pageView.GetType());
		}

		/// <summary>
		/// Gets the local session state map.
		/// </summary>
		/// <param name="viewType">Type of the view.</param>
		/// <returns></returns>
		protected PrivateSessionDataMap GetLocalSessionStateMap(Type viewType)
		{
			var map = (IDictionary<string, PrivateSessionDataMap>)GetSessionValue(PRIVATE_SESSION_KEY);
			if (map == null)
				SetSessionValue(PRIVATE_SESSION_KEY, map = new Dictionary<string, PrivateSessionDataMap>());

			PrivateSessionDataMap result;
			map.TryGetValue(viewType.FullName, out result);
			return result;
		}

		/// <summary>
		/// Gets the protected local session state map.
		/// </summary>
		/// <param name="viewType">Type of the view.</param>
		/// <returns></returns>
		protected PrivateSessionDataMap GetProtectedLocalSessionStateMap(Type viewType)
		{
			var map = (IDictionary<string, PrivateSessionDataMap>)GetSessionValue(PROTECTED_PRIVATE_SESSION_KEY);
			if (map == null)
				SetSessionValue(PROTECTED_PRIVATE_SESSION_KEY, map = new Dictionary<string, PrivateSessionDataMap>());

			PrivateSessionDataMap result;
			map.TryGetValue(viewType.FullName, out result);
			return result;
		}

		/// <summary>
		/// Sets the local session state.
		/// </summary>
		/// <param name="viewType">Type of the view.</param>
		/// <param name="data">The data.</param>
		protected void SetLocalSessionState(Type viewType, PrivateSessionDataMap data)
		{
			var map = (IDictionary<string, PrivateSessionDataMap>)GetSessionValue(PRIVATE_SESSION_KEY);
			if (map == null)
				SetSessionValue(PRIVATE_SESSION_KEY, map = new Dictionary<string, PrivateSessionDataMap>());

			map[viewType.FullName] = data;
		}

		/// <summary>
		/// Sets the protected local session state.
		/// </summary>
		/// <param name="viewType">Type of the view.</param>
		/// <param name="data">The data.</param>
		protected void SetProtectedLocalSessionState(Type viewType, PrivateSessionDataMap data)
		{
			var map = (IDictionary<string, PrivateSessionDataMap>)GetSessionValue(PROTECTED_PRIVATE_SESSION_KEY);
			if (map == null)
				SetSessionValue(PROTECTED_PRIVATE_SESSION_KEY, map = new Dictionary<string, PrivateSessionDataMap>());

			map[viewType.FullName] = data;
		}

		/// <summary>
		/// Gets the session value.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <returns></returns>
		protected virtual object GetSessionValue(string name)
		{
			return HttpContext.Current.Session[name];
		}

		/// <summary>
		/// Sets the session value.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="value">The value.</param>
		protected virtual void SetSessionValue(string name, object value)
		{
			HttpContext.Current.Session[name] = value;
		}

		/// <summary>
		/// Removes the session value.
		/// </summary>
		/// <param name="name">The name.</param>
		protected virtual void RemoveSessionValue(string name)
		{
			HttpContext.Current.Session.Remove(name);
		}

		[Serializable]
		protected class PrivateSessionDataMap : Dictionary<string, object>
		{
			private readonly Guid id;

			public PrivateSessionDataMap(Guid id)
			{
				this.id = id;
			}

			protected PrivateSessionDataMap(SerializationInfo info, StreamingContext context)
				: base(info, context)
			{
				id = (Guid)info.GetValue("id", typeof(Guid));
			}

			public Guid ID
			{
				get { return id; }
			}

			public override void GetObjectData(SerializationInfo info, StreamingContext context)
			{
				base.GetObjectData(info, context);
				info.AddValue("id", id);
			}
		}
	}
}
