/*
 * Provides attached properties that let any FrameworkElement declare transition triggers. The
 * first time Triggers is set, and after the element has loaded, the element gets a new Style based
 * on its current one, with one data trigger made by each TransitionTrigger. StyleCreated records
 * that this was done, so the style is built at most once for each element.
 */
using System.Windows;

namespace Selvadex.Core.UI.Wpf.Controls.Transitioning;

public class Transitioner
{
	public static readonly DependencyProperty AnimatedVisibilityProperty = DependencyProperty.RegisterAttached("AnimatedVisibility", typeof (Visibility), typeof (Transitioner), new FrameworkPropertyMetadata(Visibility.Visible));
	public static readonly DependencyProperty TriggersProperty = DependencyProperty.RegisterAttached("Triggers", typeof (TransitionTriggersCollection), typeof (Transitioner), new FrameworkPropertyMetadata(OnTriggersChanged));
	/// <summary>
	/// Marks an element whose trigger style has already been built, so that later Triggers changes
	/// leave its Style alone.
	/// </summary>
	protected static readonly DependencyProperty StyleCreatedProperty = DependencyProperty.RegisterAttached("StyleCreated", typeof (bool), typeof (Transitioner), new PropertyMetadata(false));

	public static Visibility GetAnimatedVisibility(DependencyObject obj)
	{
		return (Visibility) obj.GetValue(AnimatedVisibilityProperty);
	}

	public static void SetAnimatedVisibility(DependencyObject obj, Visibility value)
	{
		obj.SetValue(AnimatedVisibilityProperty, value);
	}

	public static TransitionTriggersCollection GetTriggers(DependencyObject obj)
	{
		var value = (TransitionTriggersCollection) obj.GetValue(TriggersProperty);
		// The collection is created on first read and stored with SetTriggers. Storing it fires
		// OnTriggersChanged, which defers the style build until the element loads if it has not
		// loaded yet.
		if(value == null)
			SetTriggers(obj, value = new TransitionTriggersCollection());

		return value;
	}

	public static void SetTriggers(DependencyObject obj, TransitionTriggersCollection value)
	{
		obj.SetValue(TriggersProperty, value);
	}

	protected static bool GetStyleCreated(DependencyObject obj)
	{
		return (bool) obj.GetValue(StyleCreatedProperty);
	}

	protected static void SetStyleCreated(DependencyObject obj, bool value)
	{
		obj.SetValue(StyleCreatedProperty, value);
	}

	private static void OnTriggersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
	{
		var fe = d as FrameworkElement;
		if(fe != null && !GetStyleCreated(fe))
		{
			// Waits until the element is loaded so that triggers added after the collection was stored are included.
			if(!fe.IsLoaded)
			{
				// Removing the handler before adding it keeps the subscription to one, even when
				// Triggers changes several times before the element loads.
				fe.Loaded -= OnElementLoaded;
				fe.Loaded += OnElementLoaded;
				return;
			}

			var newStyle = new Style();
			// The TargetType is the element's runtime type, which also lets the element's existing
			// style serve as BasedOn.
			newStyle.TargetType = fe.GetType();
			if(fe.Style != null)
				newStyle.BasedOn = fe.Style;

			foreach(TransitionTrigger trigger in GetTriggers(d))
			{
				// The whole collection is read here, so triggers added after it was stored and
				// before loading are included.
				newStyle.Triggers.Add(trigger.CreateDataTrigger(fe));
			}

			fe.Style = newStyle;
			SetStyleCreated(fe, true);
		}
	}

	private static void OnElementLoaded(object sender, RoutedEventArgs e)
	{
		var fe = (FrameworkElement) sender;
		fe.Loaded -= OnElementLoaded;
		// The change arguments are never read, so default arguments are enough to run the build
		// now that the element is loaded.
		OnTriggersChanged(fe, default(DependencyPropertyChangedEventArgs));
	}
}
