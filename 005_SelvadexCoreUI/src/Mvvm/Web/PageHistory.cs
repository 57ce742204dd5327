/*
 * Keeps a bounded list of history items for page navigation, with the newest item last. Unless the
 * protected constructor is given a list, the list lives in the session under SESSION_KEY and is
 * created there on first access. Every such PageHistory in one session therefore shares the same
 * list. PutHistoryItem appends and drops the oldest item once the size limit is reached;
 * PopHistoryItem removes and returns the newest.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Selvadex.Core.UI.Mvvm.Web
{
	public class PageHistory
	{
		public const String SESSION_KEY = "PageHistoryItems";

		private readonly IPageView pageView;
		private readonly Int32 historySize;

		private readonly LinkedList<HistoryItem> items = null;

		public PageHistory(IPageView pageView, Int32 historySize = 15)
		{
			this.pageView = pageView;
			this.historySize = historySize;
		}

		protected PageHistory(IPageView pageView, LinkedList<HistoryItem> items, Int32 historySize = 15)
		{
			this.pageView = pageView;
			this.items = items;
			this.historySize = historySize;
		}

		public IPageView PageView { get { return pageView; } }
		public Int32 HistorySize { get { return historySize; } }

		public Int32 Count
		{
			get { return Items.Count; }
		}

		public void PutHistoryItem(HistoryItem item)
		{
			// A null item, or a history size of zero or less, is ignored.
			if (item != null && HistorySize > 0)
			{
				var last = Items.Last;

				//Remove last item if is a post back
				if (PageView.IsPostBack && last != null && item.ReplaceOnPostback)
				{
					Items.RemoveLast();
				}

				//Remove first item before add if actual size is great or equale as history size.
				if (Items.Count >= HistorySize)
				{
					Items.RemoveFirst();
				}

				Items.AddLast(item);
			}
		}

		public HistoryItem PopHistoryItem()
		{
			// An empty history returns null rather than throwing.
			if (Items.Count > 0)
			{
				var item = Items.Last;
				Items.RemoveLast();
				return item.Value;
			}
			else
			{
				return null;
			}
		}

		protected LinkedList<HistoryItem> Items
		{
			get
			{
				if (items != null)
				{
					return items;
				}
				else
				{
					LinkedList<HistoryItem> sessionItems = pageView.Context.GetSessionStateItem<LinkedList<HistoryItem>>(SESSION_KEY);
					if (sessionItems == null)
					{
						// The new list is stored immediately, so later reads in the same session
						// return this same list object.
						pageView.Context.StoreSessionStateItem(SESSION_KEY, sessionItems = new LinkedList<HistoryItem>());
					}
					return sessionItems;
				}
			}
		}
	}

	[Serializable]
	public class PageHistoryException : ApplicationException
	{
		public PageHistoryException() { }
		public PageHistoryException(string message) : base(message) { }
		public PageHistoryException(string message, Exception innerException) : base(message, innerException) { }
		protected PageHistoryException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
