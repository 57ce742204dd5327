using System;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.Aspects;

namespace Selvadex.Core.Validation
{
    /// <summary>
    /// Тяжесть сообщений об ошибках
    /// </summary>
	public enum Severity
	{
        /// <summary>
        /// Предупреждение - операция всё ещё может быть продолжена
        /// </summary>
		Warning,
        /// <summary>
        /// Обычная ошибка. Операция не может продолжен
        /// </summary>
		Error,
        /// <summary>
        /// Ошибка, которая может привести к деградации системы при дальнейшей работе
        /// </summary>
        Critical
	}

    /// <summary>
    /// Тип ошибок, с которыми добавляеться в <see cref="ValidationResult"/>
    /// </summary>
    public enum ValidationErrorExclusiveMode
    {
        /// <summary>
        /// Ошибка обычная (все ошибки могут сосуществовать в <see cref="ValidationResult"/>)
        /// </summary>
        NotExclusive,
        /// <summary>
        /// Эта ошибка будет действователь только если в <see cref="ValidationResult"/>
        /// не зарегистрирована другая ошибка для этой же сущности и этого же свойства сущности.
        /// </summary>
        Exclusive,
        /// <summary>
        /// Эта ошибка будет действователь только если в <see cref="ValidationResult"/> 
        /// не зарегистрировано другой ошибки критического тяжести для этой же сущности 
        /// и этого же свойства сущности.
        /// </summary>
        ExclusiveError,
        /// <summary>
        /// Эта ошибка будет действователь только если в <see cref="ValidationResult"/> 
        /// не зарегистрировано другой ошибки, имеющей тяжесть предупреждения, для этой же сущности 
        /// и этого же свойства сущности.
        /// </summary>
        ExclusiveWarning
    }

    /// <summary>
    /// Интерфейс, представляющий ошибку проверки.
    /// </summary>
    public interface IValidationError
    {
        /// <summary>
        /// Имя члена сущности, который не прошел проверку.
        /// </summary>
        string PropertyName { get; }
        /// <summary>
        /// Сущность, не прошедшую проверку.
        /// </summary>
        object Entity { get; }
        /// <summary>
        /// Код ошибки проверки
        /// </summary>
        int Code { get; }
        /// <summary>
        /// Текст сообщения об ошибке проверки
        /// </summary>
        string Message { get; }
    }

    /// <summary>
    /// Класс, представляющий ошибку проверки.
    /// </summary>
    [AssertAspect]
    [Log]
    [Serializable]
    public class ValidationError : IValidationError
    {
        /// <summary>
        /// Создание ошибки
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="message">Текст сообщения об ошибке проверки</param>
        /// <param name="entity">Сущность, не прошедшую проверку</param>
        /// <param name="entityKey">Ключ сущности, не прошедшую проверку</param>
        /// <param name="memberName">Имя члена сущности <paramref name="entity"/>, который не прошел проверку.</param>
        public ValidationError(Int32 code, string message, object entity, object entityKey, string memberName): this(code, message, entity, entityKey, memberName, Severity.Error)
        {
        }

        /// <summary>
        /// Создание ошибки для сообщений с тяжестью отличной от Error
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="message">Текст сообщения об ошибке проверки</param>
        /// <param name="entity">Сущность, не прошедшую проверку</param>
        /// <param name="entityKey">Ключ сущности, не прошедшую проверку</param>
        /// <param name="memberName">Имя члена сущности <paramref name="entity"/>, который не прошел проверку.</param>
        /// <param name="severity">Тяжесть сообщения</param>
        public ValidationError(Int32 code, [AssertNotNullEmpty] string message, object entity, [NoAssert]object entityKey, [AssertNotNullEmpty]string memberName, Severity severity)
            :base()
        {
            this.Code = code;
            this.MemberName = memberName;
            this.Severity = severity;
            this.Message = message;
            this.EntityKey = entityKey;
            this.entity = entity;
        }

        /// <summary>
        /// Конструктор для классов-наследников <see cref="ValidationError"/>
        /// </summary>
        protected ValidationError()
        {
        }

        /// <summary>
        /// Тяжесть сообщения
        /// </summary>
        public Severity Severity { get; set; }

        /// <summary>
        /// Флаг, что это предупреждение (не ошибка)
        /// </summary>
        public bool IsWarning
        {
            get { return Severity == Severity.Warning; }
        }

        /// <summary>
        /// Эксклюзивность ошибки
        /// </summary>
        public ValidationErrorExclusiveMode Exclusive { get; set; }

        /// <summary>
        /// Имя члена анализируемого <see cref="Entity" />
        /// </summary>
        [AssertAspect]
        [AssertNotNullEmptyAspect]
        public string MemberName
        {
	        get { return memberName;}
	        set { memberName = value;}
        }

        /// <summary>
        /// Ключ объекта домена
        /// </summary>
        /// <value>Ключ объекта домена</value>
        public object EntityKey {get; set;}

        /// <summary>
        /// Объект домена
        /// </summary>
        /// <value>Объект домена</value>
        public object Entity
        {
            get { return entity; }
            set { entity = value; }
        }
        
        /// <summary>
        /// Код ошибки валидации. Позволяет точно идентифицировать ошибку, 
        /// что очень важно при ее багрепорте и последующей локализации
        /// </summary>
        /// <value>Код ошибки</value>
        public Int32 Code { get; set; }

        /// <summary>
        /// Сообщение об ошибке валидации.
        /// </summary>
        /// <value>Текст сообщения об ошибке</value>
        public string Message {get; set;}

        /// <summary>
        /// Имя члена анализируемого <see cref="IValidationError.Entity" /> (реализация <see cref="IValidationError"/>)
        /// </summary>
        string IValidationError.PropertyName
        {
            get { return this.MemberName; }
        }

        /// <summary>
        /// Объект предметной области
        /// </summary>
        [NonSerialized]
        private object entity;

        /// <summary>
        /// Имя свойства (или "пути" свойств) в <see cref="entity"/>, считающиейся ошибкочной
        /// </summary>
        private string memberName;
    }
}
