/*
 * A WPF ValidationRule that reports, for one member path, the errors held in the ValidationResult
 * list that was given to it. These errors apply only to the bound value seen on the first Validate
 * after the list was assigned. Any other value passes, and returning to that value shows the
 * errors again. Several messages are joined with newlines, optionally through ErrorContentFormat.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Validation;
using ValidationError = Selvadex.Core.Validation.ValidationError;
using ValidationResult = System.Windows.Controls.ValidationResult;

namespace Selvadex.Core.UI.Controls.Wpf
{
    public class EntityMemberValidationRule : ValidationRule
    {
        /// <summary>
        /// Assigning a list resets the remembered value, so the next Validate ties these errors to
        /// whatever value the field then holds.
        /// </summary>
        public IEnumerable<ValidationError> ValidationResult
        {
            get { return validationResult; }
            set
            {
                validationResult = value;
                previousValue = new NullValue();
            }
        }

        public string ErrorContentFormat { get; set; }

        public ValidationResult LastValidationResult
        {
            get { return lastValidationResult; }
        }

        /// <summary>
        /// A marker meaning that no value is remembered. It is used instead of null because null
        /// can be a real bound value.
        /// </summary>
        private class NullValue
        {
        }

        [Assert]
        public EntityMemberValidationRule(string memberPath)
        {
            previousValue = new NullValue();

            this.memberPath = memberPath;
            // Validating when the target is updated from the source lets the first call record the
            // value that came from the source.
            ValidatesOnTargetUpdated = true;
        }

        /// <summary>
        /// Example: errors are assigned while the field holds "abc". Validate("abc") fails. "abcd"
        /// passes, and LastValidationResult keeps the failure. Going back to "abc" fails again.
        /// </summary>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (previousValue is NullValue)
                previousValue = value;
            else if (!Equals(value, previousValue))
                return new ValidationResult(true, null);

            string validationMessage = CreateValidationMessage();

            // Any message makes the result invalid, so warnings block the value just as errors do.
            return lastValidationResult = new ValidationResult(validationMessage == null, validationMessage);
        }

        public string MemberPath
        {
            [DebuggerStepThrough]
            get { return memberPath; }
        }

        /// <summary>
        /// True only if the error is in the current list and belongs to this rule's member path.
        /// </summary>
        public virtual bool ContainsValidationError(ValidationError validationError)
        {
            return ValidationResult != null && ValidationResult.Contains(validationError) &&
                   validationError.MemberName == MemberPath;
        }

        protected virtual string CreateValidationMessage()
        {
            if (ValidationResult == null)
                return null;

            ValidationError[] errors = ValidationResult.Where(e => e.MemberName == MemberPath).ToArray();

            if (errors.Length == 0)
                return null;

            // The format gets "Warning" or "Error" as {0} and the message as {1}. With "{0}: {1}",
            // a required-field error becomes "Error: Required".
            if (ErrorContentFormat == null)
                return String.Join("\n", errors.Select(e => e.Message));

            return String.Join("\n", errors.Select(e => String.Format(ErrorContentFormat, e.IsWarning ? "Warning" : "Error", e.Message)));
        }

        private object previousValue;
        private IEnumerable<ValidationError> validationResult;
        private ValidationResult lastValidationResult;
        private readonly string memberPath;
    }
}
