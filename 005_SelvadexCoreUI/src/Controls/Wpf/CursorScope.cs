/*
 * Sets Mouse.OverrideCursor for the lifetime of a scope object and puts back the cursor that was
 * there before when the scope is disposed. When a framework element is known, both the change and
 * the restore run synchronously through that element's dispatcher, so they happen on its UI
 * thread. Without an element they run on the calling thread. The previous cursor is captured once
 * in the constructor, so each scope must be disposed to restore it.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Mvvm.Wpf;

namespace Selvadex.Core.UI.Controls.Wpf
{
	public class CursorScope : ThreadScope<CursorScope>
	{
		private readonly FrameworkElement frameworkElement;
		private readonly Cursor previousCursor;
		private readonly Dispatcher dispatcher;

		public CursorScope()
			: this((FrameworkElement)null, System.Windows.Input.Cursors.Wait)
		{ }

		public CursorScope(Cursor cursor)
			: this((FrameworkElement)null, cursor)
		{ }

		public CursorScope(IWindowView view)
			: this(GetFrameworkElement(view), System.Windows.Input.Cursors.Wait)
		{ }

		public CursorScope(IWindowView view, Cursor cursor)
			: this(GetFrameworkElement(view), cursor)
		{ }

		[Log]
		public CursorScope(FrameworkElement frameworkElement, Cursor cursor)
		{
			this.frameworkElement = frameworkElement;
			if (frameworkElement != null)
				dispatcher = frameworkElement.Dispatcher;

			// A local is used because a lambda cannot assign a readonly field. Invoke is
			// synchronous, so the value is filled in before it is copied into previousCursor.
			Cursor previous = null;
			if (dispatcher == null)
			{
				previous = System.Windows.Input.Mouse.OverrideCursor;
				System.Windows.Input.Mouse.OverrideCursor = cursor;
			}
			else
				dispatcher.Invoke((Action)(() =>
				{
					previous = System.Windows.Input.Mouse.OverrideCursor;
					System.Windows.Input.Mouse.OverrideCursor = cursor;
				}));
			previousCursor = previous;
			InitializeScope();
		}

		public FrameworkElement FrameworkElement
		{
			[System.Diagnostics.DebuggerStepThrough]
			get
			{
				return frameworkElement;
			}
		}

		/// <summary>
		/// This reads and writes the element's own Cursor, not the override cursor. It needs a
		/// non-null element, which the parameterless and Cursor-only constructors do not supply.
		/// </summary>
		public Cursor Cursor
		{
			get
			{
				return frameworkElement.Cursor;
			}
			set
			{
				frameworkElement.Cursor = value;
			}
		}

		[Log]
		public override void Dispose()
		{
			base.Dispose();
			if (dispatcher == null)
				System.Windows.Input.Mouse.OverrideCursor = previousCursor;
			else
				dispatcher.Invoke((Action)(() => System.Windows.Input.Mouse.OverrideCursor = previousCursor));
		}

		/// <summary>
		/// A DataTemplateView is resolved to its parent view. Any other view is used only if it is
		/// itself a FrameworkElement. A null result makes the scope work on the current thread.
		/// </summary>
		private static FrameworkElement GetFrameworkElement(IWindowView view)
		{
			if (view is DataTemplateView)
				return ((DataTemplateView)view).ParentView as FrameworkElement;
			return view as FrameworkElement;
		}
	}
}
