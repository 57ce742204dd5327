/*
 * Implements a text box that accepts only text parsing to a decimal within Minimum and Maximum. It
 * mirrors the parsed number into two bindable properties, DecimalValue and DoubleValue. Every
 * keystroke is checked in OnTextChanged, and rejected text is put back to the last accepted text.
 * When a bound value changes from outside, the text is rewritten from it. The textChanging flag is
 * shared by the text path and the value path, so that each one's writes do not set off the other.
 */
using System;
using System.Windows.Data;

namespace Selvadex.Core.UI.Wpf.Controls;

using System.Windows;
using System.Windows.Controls;
using Utils;

public class DecimalTextBox : TextBox
{
	/// <summary>
	/// Binds two-way by default and pushes to the source only on LostFocus, so a binding sees the
	/// value once editing ends rather than on every keystroke.
	/// </summary>
	public static readonly DependencyProperty DecimalValueProperty = DependencyProperty.Register("DecimalValue", typeof (decimal?), typeof (DecimalTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DecimalTextBox) d).OnDecimalValuePropertyChanged(e)){DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus});

	public static readonly DependencyProperty DoubleValueProperty = DependencyProperty.Register("DoubleValue", typeof (double?), typeof (DecimalTextBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DecimalTextBox) d).OnDecimalValuePropertyChanged(e)){DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus});
	protected string lastValidText;
	protected bool textChanging;

	/// <summary>
	/// The defaults leave the whole decimal range open until a caller narrows it.
	/// </summary>
	public DecimalTextBox()
	{
		Minimum = decimal.MinValue;
		Maximum = decimal.MaxValue;
	}

	public decimal? DecimalValue
	{
		get { return (decimal?) GetValue(DecimalValueProperty); }
		set { SetValue(DecimalValueProperty, value); }
	}

	public double? DoubleValue
	{
		get { return (double?) GetValue(DoubleValueProperty); }
		set { SetValue(DoubleValueProperty, value); }
	}

	public decimal Minimum { get; set; }
	public decimal Maximum { get; set; }

	protected bool IsTextAllowed(string text)
	{
		// Empty text or a lone minus sign is allowed as a step toward a number, but it carries no
		// value.
		if(text == "" || text == "-")
		{
			DecimalValue = null;
			DoubleValue = null;
			return true;
		}

		decimal result;
		// Parsing uses the current culture. With Minimum 0, "-5" parses but is rejected; text that
		// typing may still bring into range, such as "1" with Minimum 10, is kept without a value.
		if(decimal.TryParse(text, out result) && (result >= 0 ? result <= Maximum : result >= Minimum))
		{
			DecimalValue = result >= Minimum && result <= Maximum ? result : (decimal?) null;
			DoubleValue = (double?) DecimalValue;
			return true;
		}
		DecimalValue = null;
		DoubleValue = null;
		return false;
	}

	protected override void OnTextChanged(TextChangedEventArgs e)
	{
		if(!textChanging)
		{
			try
			{
				textChanging = true;
				// This holds the caret one place left of where it ends up. Typing "x" after "12"
				// leaves the caret at 3, and after the revert to "12" it is put back at 2, where
				// the rejected character was.
				int caretIndex = Math.Max(0, CaretIndex - 1);
				if(IsTextAllowed(Text))
				{
					lastValidText = Text;
					base.OnTextChanged(e);
				}
				else
				{
					// Assigning Text raises OnTextChanged again, which returns at once because
					// textChanging is still true.
					Text = lastValidText;
					// The failed parse cleared both values, so this re-parses the restored text to
					// set them again.
					IsTextAllowed(Text);
					e.Handled = true;
					CaretIndex = caretIndex;
				}
			}
			finally
			{
				textChanging = false;
			}
		}
	}

	protected override void OnLostFocus(RoutedEventArgs e)
	{
		try
		{
			textChanging = true;
			base.OnLostFocus(e);

			// Text that never reached the range, such as "1" with Minimum 10, is blanked when
			// focus leaves. textChanging stops that change from being parsed again.
			if(!DecimalValue.HasValue)
			{
				Text = "";
			}
		}
		finally
		{
			textChanging = false;
		}
	}

	private void OnDecimalValuePropertyChanged(DependencyPropertyChangedEventArgs e)
	{
		// This also fires when IsTextAllowed sets the values while the user types. Returning here
		// keeps the user's partly typed text from being replaced by the formatted number.
		if(textChanging)
			return;

		try
		{
			textChanging = true;
			OnPropertyChanged(e);
			// The new value's ToString output becomes the text, so a double and a decimal can
			// format differently. A null value gives empty text.
			Text = e.NewValue?.ToString() ?? "";
			// The other property is copied from whichever one changed, and textChanging keeps that
			// copy from calling back into this method.
			if(e.Property == DoubleValueProperty)
				DecimalValue = (decimal?) DoubleValue;
			else
				DoubleValue = (double?) DecimalValue;
			lastValidText = Text;
		}
		finally
		{
			textChanging = false;
		}
	}
}
