/*
 * Adds an IsReadOnly switch to the standard WPF date picker that disables the calendar drop-down
 * button and makes the typed-date text box read-only. The property can be set before the template
 * exists, so OnApplyTemplate applies the current value again once the parts are found.
 */
using System.Windows.Controls.Primitives;


namespace Selvadex.Core.UI.Wpf.Controls;

using System.Windows;
using System.Windows.Controls;

public class DatePicker : System.Windows.Controls.DatePicker
{
	public static readonly DependencyProperty IsReadOnlyProperty = DependencyProperty.Register("IsReadOnly", typeof (bool), typeof (DatePicker), new FrameworkPropertyMetadata(((DependencyObject d, DependencyPropertyChangedEventArgs e) => ((DatePicker) d).IsReadOnlyChanged((bool) e.NewValue))));
	/// <summary>
	/// Both parts stay null until OnApplyTemplate runs, and either one is null if the template
	/// lacks that named part or it has a different type. IsReadOnlyChanged checks for null and
	/// skips a missing part.
	/// </summary>
	private Button dropDownButton;
	private DatePickerTextBox textBox;

	public bool IsReadOnly
	{
		get { return (bool) GetValue(IsReadOnlyProperty); }
		set { SetValue(IsReadOnlyProperty, value); }
	}

	public override void OnApplyTemplate()
	{
		base.OnApplyTemplate();
		dropDownButton = GetTemplateChild("PART_Button") as Button;
		textBox = GetTemplateChild("PART_TextBox") as DatePickerTextBox;
		IsReadOnlyChanged(IsReadOnly);
	}

	private void IsReadOnlyChanged(bool value)
	{
		if(dropDownButton != null)
			dropDownButton.IsEnabled = !value;

		if(textBox != null)
			textBox.IsReadOnly = value;
	}
}
