/*
 * Typed variant of the WPF view result: it passes every option to the base and exposes View cast
 * back to TPageView, so callers need no cast.
 */
using System;
using System.Windows;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.UI.Mvvm.Wpf.Actions
{
	public class ViewResult<TPageView> : ViewResult
		where TPageView : IWindowView
	{
		#region Constructors and Destructors

		public ViewResult(TPageView view, Boolean asDialog = false, Boolean forceShow = false, Boolean rebindData = false)
			: base(view, asDialog, forceShow, rebindData)
		{
		}

		#endregion Constructors and Destructors

		#region Public Properties

		public new TPageView View
		{
			get { return (TPageView)base.View; }
		}

		#endregion Public Properties
	}
}
