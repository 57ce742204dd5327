using System;
using System.Text;
using System.Runtime.Serialization;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Aspects;

namespace Selvadex.Core.Validation
{
    /// <summary>
    /// Исключение, содержащее результаты проверки бизнес-логики
    /// </summary>
    [Serializable]
    public class ValidationException: ApplicationException
    {
        /// <summary>
        /// Конструктор исключения
        /// </summary>
        /// <param name="message">Сообщение для исключения</param>
        /// <param name="validationResult">Результаты проверки бизнес-логики</param>
        [AssertAspect]
        public ValidationException(string message, ValidationResult validationResult) : base(message)
        {
            this.validationResult = validationResult;
        }
        /// <summary>
        /// Конструктор исключения
        /// </summary>
        /// <param name="validationResult">Результаты проверки бизнес-логики</param>
        public ValidationException(ValidationResult validationResult): this(GetDefaultMessage(validationResult), validationResult)
        {
        }

        /// <summary>
        /// Конструктор исключения для использования в сериализации
        /// </summary>
        /// <param name="info">Информация о сериализации исключения</param>
        /// <param name="context">Контекст сериализации исключения</param>
        public ValidationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            this.validationResult = (ValidationResult)info.GetValue("ValidationResult", typeof(ValidationResult));
        }

        /// <summary>
        /// Сохранение данных исключения при сериализации
        /// </summary>
        /// <param name="info">Информация о сериализации исключения</param>
        /// <param name="context">Контекст сериализации исключения</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ValidationResult", validationResult, typeof(ValidationResult));
        }

        /// <summary>
        /// Результаты проверки бизнес-логики
        /// </summary>
        public ValidationResult ValidationResult
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return validationResult; }
        }

        /// <summary>
        /// Создание сообщения о неудачной проверке бизнес-логики
        /// </summary>
        /// <param name="validationResult">Результаты проверки бизнес-логики</param>
        /// <returns>Сообщение о проверке бизнес-логики</returns>
        private static string GetDefaultMessage(ValidationResult validationResult)
        {
            var sb = new StringBuilder();

            if (validationResult.WarningsCount > 0)
            {
                sb.AppendFormat("Validation failed with {0} errors and {1} warnings.",
                                validationResult.ErrorsCount, validationResult.WarningsCount);
            }
            else
            {
                sb.AppendFormat("Validation failed with {0} errors.", validationResult.ErrorsCount);
            }

            sb.AppendLine();

            foreach (var error in validationResult)
            {
                sb.AppendLine(string.Format("{0} - {1}/{2}", error.Message, error.Entity == null ? "" : error.Entity.GetType().FullName, error.EntityKey));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Результаты проверки бизнес-логики
        /// </summary>
        private readonly ValidationResult validationResult;
    }
}
