/*
 * A TextBox that only accepts text parsing to a whole number inside the int range and the
 * Minimum/Maximum bounds, and mirrors that number into the two-way bindable IntValue.
 * OnTextChanged checks each edit with IsTextAllowed and rolls rejected edits back to
 * lastValidText. OnDecimalValuePropertyChanged writes outside IntValue changes back into Text. The
 * shared textChanging flag keeps the Text and IntValue updates from re-entering each other.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Selvadex.Core.UI.Wpf.Controls
{
    /// <summary>
    /// Eine TextBox für ganzzahlige Eingabewerte.
    /// </summary>
    public class IntegerTextBox : TextBox
    {
        /// <summary>
        /// Der gültige Eingabewert mit int-Presition.
        /// </summary>
        public static readonly DependencyProperty IntValueProperty =
           DependencyProperty.Register(nameof(IntValue), typeof(int?), typeof(IntegerTextBox),
            new FrameworkPropertyMetadata(null,
                  FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                  (d, e) => ((IntegerTextBox)d).OnDecimalValuePropertyChanged(e))
            { DefaultUpdateSourceTrigger = UpdateSourceTrigger.LostFocus });

        public IntegerTextBox()
        {
            // These local values equal the registered defaults, so the range starts unbounded and
            // only the int check in IsTextAllowed limits it.
            Minimum = long.MinValue;
            Maximum = long.MaxValue;
        }

        /// <summary>
        /// Der gültige Eingabewert mit int-Presition.
        /// </summary>
        public int? IntValue
        {
            get { return (int?)GetValue(IntValueProperty); }
            set { SetValue(IntValueProperty, value); }
        }
        /// <summary>
        /// Der minimale Eingabewert.
        /// </summary>
        public long Minimum
        {
            get { return (long)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Der maximale Eingabewert.
        /// </summary>
        public long Maximum
        {
            get { return (long)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Der maximale Eingabewert.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register(nameof(Maximum), typeof(long), typeof(IntegerTextBox),
            new FrameworkPropertyMetadata(long.MaxValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Der minimale Eingabewert.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty =
           DependencyProperty.Register(nameof(Minimum), typeof(long), typeof(IntegerTextBox),
            new FrameworkPropertyMetadata(long.MinValue, 
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The last text that passed IsTextAllowed, which a rejected edit is restored to.
        /// </summary>
        protected string lastValidText;
        /// <summary>
        /// True while this class itself writes Text or IntValue, so the resulting change callbacks
        /// return early.
        /// </summary>
        protected bool textChanging;

        /// <summary>
        /// Testen, ob ein Text gültig ist.
        /// </summary>
        protected bool IsTextAllowed(string text)
        {
            // Partial input such as a lone minus sign is kept, but it has no value yet.
            if (text == "" || text == "-")
            {
                IntValue = null; // Alles löschen erlauben.
                return true;
            }

            if (long.TryParse(text, out long val))
            {
                // Positive numbers are checked only against Maximum and negative ones only against
                // Minimum, so typing can pass through values below the range. With Minimum 10, "1"
                // is accepted on the way to "15".
                if (val >= int.MinValue && val <= int.MaxValue && (val >= 0 ? val <= Maximum : val >= Minimum))
                {
                    // An accepted text that is outside Minimum..Maximum, like "1" above, keeps
                    // IntValue null.
                    IntValue = val >= Minimum && val <= Maximum ? (int?)val : null;
                    return true;
                }
            }

            IntValue = null;
            return false;
        }

        /// <inheritdoc/>
        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            if (!this.textChanging)
            {
                try
                {
                    textChanging = true;
                    // Steps the caret back by one, to where it was before a single typed
                    // character, so a rejected keystroke leaves it in place.
                    var caretIndex = Math.Max(0, CaretIndex - 1);
                    if (IsTextAllowed(Text))
                    {
                        this.lastValidText = Text;
                        base.OnTextChanged(e);
                    }
                    else
                    {
                        // Setting Text re-enters OnTextChanged, but textChanging makes that call
                        // skip.
                        Text = this.lastValidText;
                        // The failed check set IntValue to null, so the restored text is parsed
                        // again to restore its value.
                        IsTextAllowed(this.lastValidText);
                        e.Handled = true;
                        this.CaretIndex = caretIndex;
                    }
                }
                finally
                {
                    textChanging = false;
                }
            }
        }

        /// <inheritdoc/>
        protected override void OnLostFocus(RoutedEventArgs e)
        {
            try
            {
                textChanging = true;
                base.OnLostFocus(e);
                // Text that never produced a value, such as "-" or "1" below a Minimum of 10, is
                // cleared when focus leaves.
                if (!this.IntValue.HasValue)
                    Text = "";
            }
            finally
            {
                textChanging = false;
            }
        }

        /// <summary>
        /// Behandeln, wenn der Eingabewert geändert wurde.
        /// </summary>
        private void OnDecimalValuePropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            // The change came from IsTextAllowed parsing typed text, so Text already shows it.
            if (textChanging)
                return;

            try
            {
                textChanging = true;
                OnPropertyChanged(e);
                // A null value shows as an empty box. The new text is also stored as the valid
                // fallback.
                Text = e.NewValue?.ToString() ?? "";
                this.lastValidText = Text;
            }
            finally
            {
                textChanging = false;
            }
        }
    }
}
