/*
 * Exception carrying the ValidationResult that failed, so callers can inspect each item;
 * ValidationResult.Check throws it, and it survives serialization by storing the result under a
 * fixed key.
 */
using System;
using System.Runtime.Serialization;
using System.Text;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.Validation
{
    /// <summary>
    /// Represents an invalid operation that was terminated due to the validation
    /// </summary>
    [Serializable]
    public class ValidationException : ApplicationException
    {
        #region Ctors

        /// <summary>
        /// The default message is built from the result at construction, so items added to it later
        /// do not appear in Message.
        /// </summary>
        [Assert]
        public ValidationException(ValidationResult validationResult)
            : base(GetDefaultMessage(validationResult))
        {
            this.validationResult = validationResult;
        }

        [Assert]
        public ValidationException(string message, ValidationResult validationResult)
            : base(message)
        {
            this.validationResult = validationResult;
        }

        /// <summary>
        /// Reads back the result stored under the same key GetObjectData writes; the two names must
        /// match.
        /// </summary>
        public ValidationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            validationResult = (ValidationResult)info.GetValue("ValidationResult", typeof(ValidationResult));
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ValidationResult", validationResult, typeof(ValidationResult));
        }

        #endregion

        #region Properties

        private readonly ValidationResult validationResult;

        public ValidationResult ValidationResult
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return validationResult;
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Получает сообщение об ошибке по умолчанию
        /// </summary>
        /// <param name="validationResult">Результат проверки</param>
        /// <returns>Сообщение об ошибке</returns>
        private static string GetDefaultMessage(ValidationResult validationResult)
        {
            // For 2 errors and 1 warning the text starts "Validation failed with 2 errors and 1
            // warnings.", then adds one line per item such as "Message - Ns.Order/42", with entity
            // type name and key.
            var sb = new StringBuilder();


            if (validationResult.WarningsCount > 0)
                sb.AppendFormat("Validation failed with {0} errors and {1} warnings.", validationResult.ErrorsCount,
                                validationResult.WarningsCount);
            else
                sb.AppendFormat("Validation failed with {0} errors.", validationResult.ErrorsCount);

            sb.AppendLine();

            foreach (var validationError in validationResult)
            {
                // Warnings are listed too, since enumeration yields every item; Entity is null
                // after deserialization, which leaves the type name empty.
                sb.AppendLine(string.Format("{0} - {1}/{2}", validationError.Message, (validationError.Entity == null ? "" : validationError.Entity.GetType().FullName), validationError.EntityKey));
            }

            return sb.ToString();
        }

        #endregion
    }
}
