/*
 * TextBox that edits its text through a System.ComponentModel.MaskedTextProvider built from Mask.
 * Typed characters and Delete or Backspace are handled in the preview handlers: they are applied
 * to the provider, checked against InputType, and Text is rewritten from the provider's output.
 * Text assigned from outside goes through FormatText, which replays it into the provider, and
 * skipCoersion turns that off while the control writes its own text. Edits go into tempRawText,
 * which is committed to RawText, with the Text and RawText bindings pushed to their sources, when
 * focus is lost. With no Mask the provider is null and the handlers fall through to plain TextBox
 * behaviour.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Input;
using System.Text;

namespace Selvadex.Core.UI.Controls.Wpf
{
    public class MaskedTextBox : TextBox
    {
        public static readonly DependencyProperty MaskProperty;
        public static readonly DependencyProperty RawTextProperty;
        /// <summary>
        /// Null while Mask is null; every masked code path checks it first.
        /// </summary>
        private MaskedTextProvider maskedTextProvider;
        private CultureInfo cultureInfo;
        /// <summary>
        /// While true, FormatText returns its input unchanged and a RawText change is not copied
        /// into Text.
        /// </summary>
        private bool skipCoersion;
        /// <summary>
        /// Raw text being edited; it is filled when focus is gained, updated on each edit, and
        /// written to RawText when focus is lost.
        /// </summary>
        private string tempRawText;
        private char promptCharacter;

        static MaskedTextBox()
        {
            MaskProperty = DependencyProperty.Register("Mask", typeof(string), typeof(MaskedTextBox),
                new PropertyMetadata((d, e) =>
                {
                    ((MaskedTextBox)d).OnMaskChanged(e);
                }));

            RawTextProperty = DependencyProperty.Register("RawText", typeof(string), typeof(MaskedTextBox),
                new FrameworkPropertyMetadata((d, e) =>
                {
                    ((MaskedTextBox)d).OnRawTextChanged(e);
                }));

            // Every Text assignment is passed through FormatText, which can change or empty the
            // value.
            TextProperty.OverrideMetadata(typeof(MaskedTextBox), new FrameworkPropertyMetadata(null, (d, baseValue)=> {
                return ((MaskedTextBox)d).FormatText((string)baseValue);
            }));
        }

        public MaskedTextBox() : base()
        {
            // Paste and cut report that they cannot run, so clipboard text cannot go around the
            // masked-input handlers.
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, null, (sender, e) =>
            {
                e.CanExecute = false;
                e.Handled = true;
            }));

            CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, null, (sender, e) =>
            {
                e.CanExecute = false;
                e.Handled = true;
            }));

            // The provider does not exist yet, so the PromptCharacter setter only stores the
            // value; OnMaskChanged copies it into the provider.
            IncludePromptOnFocus = true;
            PromptCharacter = '_';
        }

        public string Mask
        {
            get { return (string)GetValue(MaskProperty); }
            set { SetValue(MaskProperty, value); }
        }

        public string RawText
        {
            get { return (string)GetValue(RawTextProperty); }
            set { SetValue(RawTextProperty, value); }
        }

        public bool IncludePromptOnFocus
        {
            get;
            set;
        }

        /// <summary>
        /// Changing the prompt while focused redraws the text with the new prompt and keeps the
        /// caret where it was.
        /// </summary>
        public char PromptCharacter
        {
            get { return this.promptCharacter; }
            set
            {
                this.promptCharacter = value;
                if (this.maskedTextProvider != null)
                {
                    this.maskedTextProvider.PromptChar = value;
                    if (this.IsKeyboardFocused)
                    {
                        int tempSelectionStart = this.SelectionStart;
                        this.SetTextInternal(this.maskedTextProvider.ToString(IncludePromptOnFocus, true));
                        this.SelectionStart = tempSelectionStart;
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to the current culture. The provider reads it only when it is created in
        /// OnMaskChanged, while VerifyInputType reads it on every check.
        /// </summary>
        public CultureInfo CultureInfo
        {
            get { return this.cultureInfo ?? CultureInfo.CurrentCulture; }
            set { this.cultureInfo = value; }
        }

        public MaskedInputType InputType
        {
            get;
            set;
        }

        /// <summary>
        /// With mask "00/00" and the caret at 0, typing '/' finds the literal at 2 and only moves
        /// the caret to 3. Any other character replaces the nearest edit position forward. If the
        /// result fails VerifyInputType, the provider is reset from the current Text, which undoes
        /// the edit.
        /// </summary>
        protected override void OnPreviewTextInput(System.Windows.Input.TextCompositionEventArgs e)
        {
            if (!e.Handled && maskedTextProvider != null)
            {
                int nextCharacterPositionToLeft = maskedTextProvider.FindNonEditPositionFrom(SelectionStart, true);
                if (nextCharacterPositionToLeft >= 0 && e.Text[0] == maskedTextProvider[nextCharacterPositionToLeft])
                {
                    SelectionStart = EnsureEditPosition(nextCharacterPositionToLeft + 1, true);
                }
                else
                {
                    int insertPosition = EnsureEditPosition(SelectionStart, true);
                    if (maskedTextProvider.Replace(e.Text, insertPosition))
                    {
                        if (!VerifyInputType())
                        {
                            maskedTextProvider.Set(Text);
                        }
                        else
                        {
                            SetTextInternal(maskedTextProvider.ToString(true, true));

                            SelectionStart = EnsureEditPosition(insertPosition + 1, true);
                        }
                    }

                    // Raw text is empty when no position is filled; otherwise it is the provider
                    // text without prompts.
                    if (maskedTextProvider.AssignedEditPositionCount == 0)
                    {
                        SetRawTextInternal("");
                    }
                    else
                    {
                        SetRawTextInternal(maskedTextProvider.ToString(false, true));
                    }
                }

                // Marked handled so the base TextBox never inserts the character itself.
                e.Handled = true;
            }

            base.OnPreviewTextInput(e);
        }

        /// <summary>
        /// With a selection, the whole range from SelectionStart to its last character is removed.
        /// Backspace removes the nearest edit position before the caret, and Delete removes the one
        /// at the caret. The result then goes through the same check, rewrite and raw text update
        /// as typed input.
        /// </summary>
        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (!e.Handled && maskedTextProvider != null)
            {
                if (e.Key == Key.Delete || e.Key == Key.Back)
                {
                    int deleteStartPosition = SelectionStart;

                    if (SelectionLength > 0)
                    {
                        maskedTextProvider.RemoveAt(SelectionStart, SelectionStart + SelectionLength - 1);
                    }
                    else if (e.Key == Key.Back && deleteStartPosition > 0)
                    {
                        deleteStartPosition = EnsureEditPosition(deleteStartPosition - 1, false);

                        maskedTextProvider.RemoveAt(deleteStartPosition);
                    }
                    else if (e.Key == Key.Delete)
                    {
                        maskedTextProvider.RemoveAt(SelectionStart);
                    }

                    if (!VerifyInputType())
                    {
                        maskedTextProvider.Set(Text);
                    }
                    else
                    {
                        SetTextInternal(maskedTextProvider.ToString(true, true));

                        SelectionStart = deleteStartPosition;
                    }

                    if (maskedTextProvider.AssignedEditPositionCount == 0)
                    {
                        SetRawTextInternal("");
                    }
                    else
                    {
                        SetRawTextInternal(maskedTextProvider.ToString(false, true));
                    }

                    e.Handled = true;
                }
                else if (e.Key == Key.Space)
                    e.Handled = true;
            }


            base.OnPreviewKeyDown(e);

            // Caret adjustment after the base handling. With mask "00/00", Left at caret 3 gives
            // 2, since position 2 is a literal and the nearest edit position backward is 1. Right
            // at caret 1 gives 2, since the next edit position forward is 3.
            if (maskedTextProvider != null)
            {
                if (e.Key == Key.Left)
                {
                    SelectionStart = EnsureEditPosition(SelectionStart - 1, false) + 1;
                }
                if (e.Key == Key.Right)
                {
                    SelectionStart = EnsureEditPosition(SelectionStart + 1, true) - 1;
                }
            }
        }

        /// <summary>
        /// A null mask drops the provider and leaves Text as it is. Otherwise a new provider is
        /// built with the current culture and prompt, and the existing Text is replayed into it, so
        /// earlier input carries over only through Text.
        /// </summary>
        protected virtual void OnMaskChanged(DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue == null)
            {
                this.maskedTextProvider = null;
            }
            else
            {
                this.maskedTextProvider = new MaskedTextProvider((string)e.NewValue, this.CultureInfo);
                this.maskedTextProvider.PromptChar = this.PromptCharacter;
                this.maskedTextProvider.IncludePrompt = false;
                this.maskedTextProvider.SkipLiterals = true;

                this.SetTextInternal(FormatText(Text));
            }
        }

        /// <summary>
        /// Values come through Text, so they are coerced by FormatText; this is skipped while the
        /// control is writing its own values.
        /// </summary>
        protected void OnRawTextChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!skipCoersion)
            {
                if (e.NewValue == null)
                    Text = null;
                else
                    Text = e.NewValue.ToString();
            }
        }

        /// <summary>
        /// Returns "" when the text cannot be replayed into the mask; for example, "123" for mask
        /// "00" fails at the third character. Otherwise it returns the whitespace-cleared input,
        /// and the provider keeps the replayed content.
        /// </summary>
        protected string FormatText(string value)
        {
            if (!skipCoersion)
            {
                if (this.Mask != null && this.maskedTextProvider != null && value != null)
                {
                    value =  GetClearedText(value);

                    if (!RecordMaskedText(value))
                        return "";

                    return value;
                }
                else
                {
                    return value;
                }
            }
            else
                return value;
        }

        /// <summary>
        /// Clears the provider, then walks the text: a character equal to the next literal jumps
        /// past it, and others are inserted at the running position. For mask "00/00", "12/34"
        /// inserts 1 and 2 at 0 and 1, matches '/' at 2, then inserts 3 and 4 at 3 and 4.
        /// </summary>
        protected bool RecordMaskedText(string text)
        {
            var nextPosition = 0;

            maskedTextProvider.Clear();

            foreach (char ch in text)
            {
                int nextMaskPos = maskedTextProvider.FindNonEditPositionFrom(nextPosition, true);
                if (nextMaskPos >= 0 && ch == maskedTextProvider[nextMaskPos])
                {
                    nextPosition = nextMaskPos + 1;
                }
                else if (maskedTextProvider.InsertAt(ch, nextPosition++) == false)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// An empty provider always passes. Number input must parse as a decimal and DateTime input
        /// as a date with the culture's formats; other input types always pass.
        /// </summary>
        protected virtual bool VerifyInputType()
        {

            if (maskedTextProvider.LastAssignedPosition == MaskedTextProvider.InvalidIndex)
            {
                return true;
            }

            var str = maskedTextProvider.ToString(false, true);
            switch (InputType)
            {
                case MaskedInputType.Number:
                    {
                        decimal tempValueNumber;

                        return decimal.TryParse(str, NumberStyles.Number, this.CultureInfo.NumberFormat, out tempValueNumber);
                    }  
                    
                case MaskedInputType.DateTime:
                    {
                        DateTime tempValueDateTime;

                        return DateTime.TryParse(str, this.CultureInfo.DateTimeFormat, System.Globalization.DateTimeStyles.None, out tempValueDateTime);
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// Saves RawText for the editing session, shows prompts if IncludePromptOnFocus is set, and
        /// puts the caret at the first unfilled edit position.
        /// </summary>
        protected override void OnGotKeyboardFocus(System.Windows.Input.KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);

            if (this.maskedTextProvider != null)
            {
                this.tempRawText = this.RawText;//Temp change RawText

                this.maskedTextProvider.IncludePrompt = IncludePromptOnFocus;

                this.SetTextInternal(this.maskedTextProvider.ToString(IncludePromptOnFocus, true));

                this.SelectionStart = EnsureEditPosition(
                    this.maskedTextProvider.FindUnassignedEditPositionFrom(0, true), true);

                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// Focus is read before the base handler, which can give focus, so the caret is moved only
        /// on the click that focuses the box.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Input.MouseButtonEventArgs e)
        {
            bool tempIsFocused = this.IsFocused;

            base.OnMouseDown(e);

            if (!tempIsFocused && this.maskedTextProvider != null)
            {
                this.SelectionStart = EnsureEditPosition(this.maskedTextProvider.FindUnassignedEditPositionFrom(0, true), true);
            }
        }

        /// <summary>
        /// Hides the prompts and writes the trimmed text without prompts, or "" when nothing is
        /// filled, then commits the saved raw text to RawText. Both bindings are then pushed to
        /// source with coercion off; the finally block turns coercion back on even if an update
        /// throws.
        /// </summary>
        protected override void OnLostFocus(System.Windows.RoutedEventArgs e)
        {

            if (this.maskedTextProvider != null)
            {
                this.maskedTextProvider.IncludePrompt = false;

                int tempSelectionStart = this.SelectionStart;

                if(maskedTextProvider.LastAssignedPosition == MaskedTextProvider.InvalidIndex)//if null Text
                {
                    SetTextInternal("");
                    SetRawTextInternal("");
                }else
                {
                    SetTextInternal(this.maskedTextProvider.ToString(false, true).Trim());
                    SetRawTextInternal(this.maskedTextProvider.ToString(false, true).Trim());
                }
                
                this.SelectionStart = tempSelectionStart;

                this.RawText = tempRawText;//restore RawText

                try
                {
                    this.skipCoersion = true;
                    this.InvalidateVisual();

                    var bindingExpression = GetBindingExpression(TextProperty);
                    if (bindingExpression != null)
                        bindingExpression.UpdateSource();

                    bindingExpression = GetBindingExpression(RawTextProperty);
                    if (bindingExpression != null)
                        bindingExpression.UpdateSource();
                }
                finally
                {
                    this.skipCoersion = false;
                }
               
            }

            base.OnLostFocus(e);
        }

        /// <summary>
        /// With mask "00/00", position 2 moves to 3 forward or 1 backward. When no edit position
        /// exists in that direction, it returns the end of Text going forward and 0 going backward.
        /// </summary>
        protected int EnsureEditPosition(int current, bool forward)
        {
            if (this.maskedTextProvider.IsEditPosition(current))
            {
                return current;
            }

            int position = this.maskedTextProvider.FindEditPositionFrom(current, forward);

            if (position != MaskedTextProvider.InvalidIndex)
            {
                return position;
            }
            if (forward)
            {
                return this.Text.Length;
            }
            return 0;
        }

        /// <summary>
        /// Turns coercion off so provider output written to Text is not replayed into the provider
        /// again.
        /// </summary>
        protected void SetTextInternal(string text)
        {
            try
            {
                this.skipCoersion = true;

                this.Text = GetClearedText(text);
            }
            finally
            {
                this.skipCoersion = false;
            }
        }


        /// <summary>
        /// Writes only tempRawText; RawText itself changes when focus is lost.
        /// </summary>
        protected void SetRawTextInternal(string text)
        {
            try
            {
                this.skipCoersion = true;

                this.tempRawText = GetClearedText(text);
            }
            finally
            {
                this.skipCoersion = false;
            }
        }

        /// <summary>
        /// For Number input every whitespace character is removed, so "1 234" becomes "1234"; other
        /// input types are returned unchanged.
        /// </summary>
        protected string GetClearedText(string text)
        {
            if (this.InputType == MaskedInputType.Number)
            {
                StringBuilder textBuilder = new StringBuilder();

                foreach (var ch in text)
                {
                    if (!char.IsWhiteSpace(ch))
                        textBuilder.Append(ch);
                }

                return textBuilder.ToString();
            }

            return text;
        }
    }
}
