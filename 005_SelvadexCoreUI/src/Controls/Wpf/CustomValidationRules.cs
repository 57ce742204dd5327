/*
 * Attaches entity-member validation to WPF controls inside a CustomValidationRules container and
 * routes an externally supplied ValidationResult onto them. Setting the attached MemberPath on a
 * control registers it with the nearest CustomValidationRules ancestor once the control is loaded.
 * Registration gives the control's main binding an EntityMemberValidationRule and sets its error
 * template from ErrorTemplate. Assigning ValidationResult later filters the errors for each
 * control, stores them on that control's rule and refreshes the binding so the rule runs again.
 * The private collections hold the registered controls plus the binding-to-rule and
 * binding-to-control maps that link these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

using Selvadex.Core.Validation;
using ValidationResult = Selvadex.Core.Validation.ValidationResult;
using ValidationError = Selvadex.Core.Validation.ValidationError;

namespace Selvadex.Core.UI.Controls.Wpf
{
	public class CustomValidationRules: ContentControl
	{
		/// <summary>
		/// The change callback runs only when the value actually changes. It registers the control,
		/// so clearing or changing the path later does not undo the first registration.
		/// </summary>
		public static readonly DependencyProperty MemberPathProperty = DependencyProperty.RegisterAttached(
			"MemberPath",
			typeof(string),
			typeof(CustomValidationRules),
			new PropertyMetadata(OnMemberPathChanged));

		public static readonly DependencyProperty ErrorTemplateProperty = DependencyProperty.Register(
			"ErrorTemplate",
			typeof(ControlTemplate),
			typeof(CustomValidationRules),
			new PropertyMetadata(new PropertyChangedCallback((d, e) =>
			{
				((CustomValidationRules)d).OnErrorTemplateChanged();
			})));

		public static readonly DependencyProperty ValidationResultProperty = DependencyProperty.Register(
			"ValidationResult",
			typeof(ValidationResult),
			typeof(CustomValidationRules),
			new PropertyMetadata(new PropertyChangedCallback((d, e) =>
			{
				((CustomValidationRules)d).OnValidationResultChanged();
			})));

		/// <summary>
		/// This is consulted only when neither an entity nor FilterHandler is set.
		/// </summary>
		public static readonly DependencyProperty FilterModeProperty = DependencyProperty.Register(
			"FilterMode",
			typeof(ValidationErrorFilterMode),
			typeof(CustomValidationRules));

		public static string GetMemberPath(UIElement dependencyObject)
		{
			return (string)dependencyObject.GetValue(MemberPathProperty);
		}

		public static void SetMemberPath(UIElement dependencyObject, string value)
		{
			dependencyObject.SetValue(MemberPathProperty, value);
		}

		public ValidationResult ValidationResult
		{
			get
			{
				return (ValidationResult)GetValue(ValidationResultProperty);
			}
			set
			{
				SetValue(ValidationResultProperty, value);
			}
		}

		public ControlTemplate ErrorTemplate
		{
			get
			{
				return (ControlTemplate)GetValue(ErrorTemplateProperty);
			}
			set
			{
				SetValue(ErrorTemplateProperty, value);
			}
		}

		public ValidationErrorFilterMode FilterMode
		{
			get
			{
				return (ValidationErrorFilterMode)GetValue(FilterModeProperty);
			}
			set
			{
				SetValue(FilterModeProperty, value);
			}
		}

		public Func<FrameworkElement, object> FilterHandler { get; set; }

		/// <summary>
		/// The entity must be stored first, because assigning ValidationResult immediately runs
		/// OnValidationResultChanged, which filters by it. The entity then stays in force for later
		/// results.
		/// </summary>
		public void SetValidationResultForEntity(ValidationResult validationResult, object e)
		{
			entity = e;
			ValidationResult = validationResult;
		}

		protected virtual void OnMemberPathChanged(FrameworkElement d)
		{
			// Because of this guard, a control that reloads or gets a new MemberPath keeps its
			// first rule and member path.
			if (!registeredObjects.Contains(d))
			{
				registeredObjects.Add(d);
				SetUpValidationRule(d);
				Visualize(d);
			}
		}

		protected virtual void OnErrorTemplateChanged()
		{
			foreach (var element in registeredObjects)
			{
				Visualize(element);
			}
		}

		protected void OnValidationResultChanged()
		{
			foreach (var pair in validationRules)
			{
				var targetElement = validationRulesElementsMap[pair.Key];
				// A null result clears every rule's errors. Otherwise each rule gets only the
				// errors matched to its own control.
				pair.Value.ValidationResult = ValidationResult == null
					? null
					: ValidationResult
						.Where(e => IsValidationErrorForElement(e, targetElement))
						.ToArray();
				// A OneWayToSource binding is refreshed by pushing to the source. For other modes
				// the target is reloaded, and ValidatesOnTargetUpdated makes the rule run on that
				// reload as well.
				if (pair.Key.ParentBinding.Mode == BindingMode.OneWayToSource)
				{
					pair.Key.UpdateSource();
				}
				else
				{
					pair.Value.ValidatesOnTargetUpdated = true;
					pair.Key.UpdateTarget();
				}
			}
		}

		/// <summary>
		/// The filter checks in this order: the stored entity wins, then the object FilterHandler
		/// returns for the control, then FilterMode. With any FilterMode other than DataContext,
		/// every error matches. Comparisons on object use reference equality.
		/// </summary>
		protected bool IsValidationErrorForElement(ValidationError ve, FrameworkElement element)
		{
			if (entity != null)
				return ve.Entity == entity;

			if (FilterHandler != null)
				return ve.Entity == FilterHandler(element);

			return FilterMode != ValidationErrorFilterMode.DataContext || ve.Entity == element.DataContext;
		}

		protected virtual void SetUpValidationRule(FrameworkElement uiElement)
		{ 
			var expression = GetTargetBindingExpression(uiElement);
			// A control with no recognised binding is still registered and templated but gets no
			// rule, so results never reach it.
			if (expression != null && expression.ParentBinding != null)
			{
				// An existing rule on the binding is reused as-is, keeping its own member path
				// instead of this control's MemberPath.
				var rule = expression.ParentBinding.ValidationRules.OfType<EntityMemberValidationRule>().FirstOrDefault();
				if (rule == null)
				{
					rule = new EntityMemberValidationRule(GetMemberPath(uiElement));
					expression.ParentBinding.ValidationRules.Add(rule);
				}

				validationRules.Add(expression, rule);
				validationRulesElementsMap.Add(expression, uiElement);
			}
		}

		/// <summary>
		/// ListBox is tested before Selector because it derives from Selector, so a ListBox
		/// validates ItemsSource rather than SelectedValue. The method returns null for other types
		/// or an unbound property.
		/// </summary>
		protected virtual BindingExpression GetTargetBindingExpression(UIElement uiElement)
		{
			if (uiElement is TextBlock)
				return BindingOperations.GetBindingExpression(uiElement, TextBlock.TextProperty);

			if (uiElement is TextBox)
				return BindingOperations.GetBindingExpression(uiElement, TextBox.TextProperty);

			if (uiElement is ListBox)
				return BindingOperations.GetBindingExpression(uiElement, ListBox.ItemsSourceProperty);

			if (uiElement is Selector)
				return BindingOperations.GetBindingExpression(uiElement, Selector.SelectedValueProperty);

			if (uiElement is DatePicker)
				return BindingOperations.GetBindingExpression(uiElement, DatePicker.SelectedDateProperty);

			if (uiElement is HeaderedContentControl)
				return BindingOperations.GetBindingExpression(uiElement, HeaderedContentControl.HeaderProperty);

			return null;
		}

		protected virtual void Visualize(UIElement targetElement)
		{
			System.Windows.Controls.Validation.SetErrorTemplate(targetElement, ErrorTemplate);
		}

		private static CustomValidationRules FindParentCustomValidationRules(UIElement o)
		{
			// The walk starts at the control itself and returns null when no ancestor is a
			// CustomValidationRules.
			while (o != null && !(o is CustomValidationRules))
			{
				o = (UIElement)System.Windows.Media.VisualTreeHelper.GetParent(o);
			}

			return o as CustomValidationRules;
		}

		/// <summary>
		/// Non-FrameworkElement targets are ignored. An unloaded control is handled on Loaded, when
		/// its visual parent chain can be walked to find the container. The handler stays attached,
		/// so repeated Loaded events are turned away by the registration guard.
		/// </summary>
		private static void OnMemberPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var element = d as FrameworkElement;
			if (element != null)
			{
				if (element.IsLoaded)
				{
					CustomValidationRules cvr = FindParentCustomValidationRules(element);
					if (cvr != null)
					{
						cvr.OnMemberPathChanged(element);
					}
				}
				else
				{
					element.Loaded += FraweworkElement_Loaded;
				}
			}
		}

		private static void FraweworkElement_Loaded(object sender, EventArgs e)
		{
			CustomValidationRules cvr = FindParentCustomValidationRules((UIElement)sender);
			if (cvr != null)
			{
				cvr.OnMemberPathChanged((FrameworkElement)sender);
			}
		}

		private readonly HashSet<FrameworkElement> registeredObjects = new HashSet<FrameworkElement>();
		private readonly IDictionary<BindingExpression, EntityMemberValidationRule> validationRules = new Dictionary<BindingExpression, EntityMemberValidationRule>();
		private readonly IDictionary<BindingExpression, FrameworkElement> validationRulesElementsMap = new Dictionary<BindingExpression, FrameworkElement>();
		/// <summary>
		/// This is set only through SetValidationResultForEntity. When it is non-null it overrides
		/// FilterHandler and FilterMode.
		/// </summary>
		private object entity;
	}

}
