using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Selvadex.Core.Model;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.Aspects;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.Validation
{
    /// <summary>
    /// Результаты проверки бизнес-логики
    /// </summary>
    [AssertAspect]
    [Log]
    [Serializable]
    public class ValidationResult : IEnumerable<ValidationError>
    {
        /// <summary>
        /// Конструктор результатов проверки бизнес-логики
        /// </summary>
        public ValidationResult()
        {
        }

        /// <summary>
        /// Конструктор результатов проверки бизнес-логики
        /// </summary>
        /// <param name="items">Изначальные результаты проверки бизнес-логики</param>
        public ValidationResult(IEnumerable<ValidationError> items)
        {
            errors = new List<ValidationError>(items);

            foreach (var error in errors)
            {
                if (error == null)
                {
                    continue;
                }

                if (error.IsWarning)
                {
                    warningsCount++;
                }
                else
                {
                    errorsCount++;
                }
            }
        }

        /// <summary>
        /// Ошибка по индексу
        /// </summary>
        /// <param name="index">Индекс, по которому надо получить ошибку</param>
        /// <returns>Ошибка, полученная по индексу</returns>
        public ValidationError this[int index]
        {
            get
            {
                return errors[index];
            }
        }

        /// <summary>
        /// Количество свойств <see cref="errors"/>
        /// </summary>
        public int Count
        {
            get {return errors.Count;}
        }

        /// <summary>
        /// Количество ошибок
        /// </summary>
        public int ErrorsCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return errorsCount; }
        }

        /// <summary>
        /// Количество предупреждений
        /// </summary>
        public int WarningsCount
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return warningsCount; }
        }

        /// <summary>
        /// Флаг, показывающий, есть ли в <see cref="errors"/> ошибки
        /// </summary>
        public bool HasErrors
        {
            [System.Diagnostics.DebuggerStepThrough]
            get {return ErrorsCount > 0;}
        }
        /// <summary>
        /// Флаг, показывающий, есть ли в <see cref="errors"/> предупреждения
        /// </summary>
        public bool HasWarnings
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return WarningsCount > 0; }
        }

        /// <summary>
        /// Содержит ли коллекция ошибок указанную ошибку
        /// </summary>
        /// <param name="error">Ошибка, возможно находящаяся в коллекции</param>
        /// <returns><value>true</value> – если ошибка <paramref name="error"/> найдена в коллекции, иначе – <value>false</value></returns>
        public bool Contains(ValidationError error)
        {
            return errors.Contains(error);
        }
        /// <summary>
        /// Содержит ли коллекция ошибок указанную ошибку
        /// </summary>
        /// <param name="entity">Сущность, для которой была получена ошибка</param>
        /// <param name="memberName">Имя члена анализируемого <paramref name="entity" /></param>
        /// <param name="isWarning">Является ли ошибка предупреждением?</param>
        /// <returns><value>true</value> – если в коллекции найдена ошибка, согласно условиям, иначе – <value>false</value></returns>
        public bool Contains(object entity, string memberName, bool isWarning)
        {
            return errors.FirstOrDefault(e => (e.Entity == entity && e.MemberName == memberName && e.IsWarning == isWarning)) != null;
        }
        /// <summary>
        /// Содержит ли коллекция ошибок указанную ошибку
        /// </summary>
        /// <param name="entityKey">Ключ добавляемой сущности</param>
        /// <param name="memberName">Имя члена анализируемого <paramref name="entity" /></param>
        /// <returns><value>true</value> – если в коллекции найдена ошибка, согласно условиям, иначе – <value>false</value></returns>
        public bool Contains(object entityKey, string memberName)
        {
            return errors.FirstOrDefault(e => (object.Equals(e.EntityKey, entityKey) && e.MemberName == memberName)) != null;
        }

        /// <summary>
        /// Возвращает массив, содержащий ошибки, полученные при проверки члена <paramref name="memberName" /> сущности <paramref name="entity" />
        /// </summary>
        /// <param name="entity">Сущность для проверки.</param>
        /// <param name="memberName">Имя члена, для которого необходимо проверить.</param>
        /// <returns>Возвращает массив, содержащий ошибки, полученные при проверки</returns>
        public ValidationError[] GetItemsForMember(object entity, string memberName)
        {
            return errors.Where(e => (e.Entity == entity && e.MemberName == memberName)).ToArray();
        }
        /// <summary>
        /// Возвращает массив, содержащий ошибки, завязанные на имя члена <paramref name="memberName" />
        /// </summary>
        /// <param name="memberName">Имя члена, на котоый завязаны ошибки.</param>
        /// <returns>Массив ошибок</returns>
        public ValidationError[] GetItemsForMemberName(string memberName)
        {
            return errors.Where(e => (e.MemberName == memberName)).ToArray();
        }

        /// <summary>
        /// Добавление ошибки в результат проверки бизнес-логики
        /// </summary>
        /// <param name="error">Ошибка, добавляемая в результат проверки бизнес-логики</param>
        [AssertAspect]
        public void AddError(ValidationError error)
        {
            if(CanAdd(error))
            {
                AddingError(error);
            }
        }

        /// <summary>
        /// Удаление ошибки из результата проверки бизнес-логике
        /// </summary>
        /// <param name="error">Ошибка, удаляемая из результата проверки бизнес-логики</param>
        [AssertAspect]
        public void RemoveError(ValidationError error)
        {
            if (!errors.Remove(error))
            {
                return;
            }

            if (error.IsWarning)
            {
                warningsCount--;
            }
            else
            {
                errorsCount--;
            }
        }

        /// <summary>
        /// Добавление констрейт проверки в перечень проблем
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="message">Сообщение об ошибке проверки</param>
        /// <param name="entity">Сущность, не прошедшая проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="severity">Тяжесть сообщения</param>
        public void AddError(Int32 code, string message, object entity, object key, string memberName, Severity severity = Severity.Error)
        {   
            AddError(new ValidationError(code, message, entity, key, memberName, severity));
        }

        /// <summary>
        /// Добавление констрейт проверки в перечень проблем
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="message">Сообщение об ошибке проверки</param>
        /// <param name="entity">Сущность, не прошедшая проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="exclusiveMode">Режим исключающего добавления. Вариант <see cref="ValidationErrorExclusiveMode.NotExclusive"/> действителен в случае, если не имеет никакого смысла объявлять эту ошибку исключающей.</param>
        /// <param name="severity">Тяжесть сообщения</param>
        public void AddExclusiveError(Int32 code, string message, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode, Severity severity = Severity.Error)
        {
            AddError(new ValidationError(code, message, entity, key, memberName, severity) { Exclusive = exclusiveMode });
        }

        /// <summary>
        /// Добавление локализуемого сообщение об ошибке проверки
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="messageResKey">Форматская строка ошибки проверки </param>
        /// <param name="resourceManager">Ресурсы, используемые для локализации.</param>
        /// <param name="entity">Сущность, не прошедшая проверку.</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку.</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="messageParams">Параметры, вставляемые в строку.</param>
        public void AddLocalizableError(Int32 code, string messageResKey, ResourceManager resourceManager, object entity, object key, string memberName, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName));
        }

        /// <summary>
        /// Добавление локализуемого сообщение об ошибке проверки
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="messageResKey">Форматская строка ошибки проверки </param>
        /// <param name="resourceManager">Ресурсы, используемые для локализации</param>
        /// <param name="entity">Сущность, не прошедшая проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="severity">Тяжесть сообщения</param>
        /// <param name="messageParams">Параметры, вставляемые в строку</param>
        public void AddLocalizableError(Int32 code, string messageResKey, ResourceManager resourceManager, object entity, object key, string memberName, Severity severity, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName, severity));
        }

        /// <summary>
        /// Добавление локализуемого сообщение об ошибке проверки
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="messageResKey">Форматская строка ошибки проверки </param>
        /// <param name="resourceManager">Ресурсы, используемые для локализации</param>
        /// <param name="entity">Сущность, не прошедшая проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="exclusiveMode">Режим исключающего добавления. Вариант <see cref="ValidationErrorExclusiveMode.NotExclusive"/> действителен в случае, если не имеет никакого смысла объявлять эту ошибку исключающей.</param>
        /// <param name="messageParams">Параметры, вставляемые в строку</param>
        public void AddExclusiveLocalizableError(Int32 code, string messageResKey, ResourceManager resourceManager, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName) { Exclusive = exclusiveMode });
        }

        /// <summary>
        /// Добавление локализуемого сообщение об ошибке проверки
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="messageResKey">Форматская строка ошибки проверки </param>
        /// <param name="resourceManager">Ресурсы, используемые для локализации</param>
        /// <param name="entity">Сущность, не прошедшая проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="exclusiveMode">Режим исключающего добавления. Вариант <see cref="ValidationErrorExclusiveMode.NotExclusive"/> действителен в случае, если не имеет никакого смысла объявлять эту ошибку исключающей.</param>
        /// <param name="severity">Тяжесть сообщения</param>
        /// <param name="messageParams">Параметры, вставляемые в строку</param>
        public void AddExclusiveLocalizableError(Int32 code, string messageResKey, ResourceManager resourceManager, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode, Severity severity, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName, severity) { Exclusive = exclusiveMode });
        }

        /// <summary>
        /// Добавление предупреждения в перечень проблем
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="message">Сообщение об ошибке проверки</param>
        /// <param name="entity">Сущность, не прошедшая проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        public void AddWarning(Int32 code, string message, object entity, object key, string memberName)
        {
            AddError(new ValidationError(code, message, entity, key, memberName, Severity.Warning));
        }

        /// <summary>
        /// Добавление предупреждения в перечень проблем
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="message">Сообщение об ошибке проверки</param>
        /// <param name="entity">Сущность, не прошедшая проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="exclusiveMode">Режим исключающего добавления. Вариант <see cref="ValidationErrorExclusiveMode.NotExclusive"/> действителен в случае, если не имеет никакого смысла объявлять эту ошибку исключающей.</param>
        public void AddExclusiveWarning(Int32 code, string message, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode)
        {
            AddError(new ValidationError(code, message, entity, key, memberName, Severity.Warning) { Exclusive = exclusiveMode });
        }

        /// <summary>
        /// Добавление локализуемого предупреждения в перечень проблем
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="messageResKey">Форматская строка ошибки проверки </param>
        /// <param name="resourceManager">Ресурсы, используемые для локализации</param>
        /// <param name="entity">Сущность, не прошедшей проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="messageParams">Параметры, вставляемые в строку</param>
        public void AddLocalizableWarning(Int32 code, string messageResKey, ResourceManager resourceManager, object entity, object key, string memberName, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName, Severity.Warning));
        }

        /// <summary>
        /// Добавление локализуемого сообщение об ошибке проверки
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="messageResKey">Форматская строка ошибки проверки </param>
        /// <param name="resourceManager">Ресурсы, используемые для локализации</param>
        /// <param name="entity">Сущность, не прошедшей проверку</param>
        /// <param name="key">Ключ сущности, не прошедшей проверку</param>
        /// <param name="memberName">Имя поля объекта</param>
        /// <param name="exclusiveMode">Режим исключающего добавления. Вариант <see cref="ValidationErrorExclusiveMode.NotExclusive"/> действителен в случае, если не имеет никакого смысла объявлять эту ошибку исключающей.</param>
        /// <param name="messageParams">Параметры, вставляемые в строку</param>
        public void AddExclusiveLocalizableWarning(Int32 code, string messageResKey, ResourceManager resourceManager, object entity, object key, string memberName, ValidationErrorExclusiveMode exclusiveMode, params object[] messageParams)
        {
            AddError(new LocalizableValidationError(code, messageResKey, messageParams, resourceManager, entity, key, memberName, Severity.Warning) { Exclusive = exclusiveMode });
        }

        /// <summary>
        /// Локализация ошибок, добавленных в результат проверки бизнес-логики, с помощью ресурсов и провайдера описаний полей сущностей
        /// </summary>
        /// <param name="resourceManager">Ресурсы, используемые для локализации</param>
        /// <param name="captionProvider">Провайдер описаний полей сущностей</param>
        /// <returns>Результат проверки бизнес-логики</returns>
        public virtual ValidationResult Localize(ResourceManager resourceManager, ICaptionProvider captionProvider)
        {
            foreach (var error in errors)
            {
                var localizableError = error as LocalizableValidationError;

                if (localizableError != null)
                {
                    localizableError.Localize(resourceManager, captionProvider);
                }
            }

            return this;
        }

        /// <summary>
        /// Проверить результаты, и выбросить исключение, в случае неуспеха
        /// </summary>
        /// <param name="ignoreWarnings">Нужно игнорировать предупреждения?</param>
        public void Check(bool ignoreWarnings = false)
        {
            if (ErrorsCount > 0 || (!ignoreWarnings && WarningsCount > 0))
            {
                throw new ValidationException(this);
            }
        }

        /// <summary>
        /// Перечислитель элементов коллекций (explicit-реализация для без-generic интерфейсов)
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Перечислитель элементов коллекций (с поддержкой типа)
        /// </summary>
        public IEnumerator<ValidationError> GetEnumerator()
        {
            return new Enumerator(this);
        }

        /// <summary>
        /// Проверка, возможно ли добавить ошибку в текущую коллекцию.
        /// </summary>
        /// <param name="error">Проверяемая ошибки.</param>
        /// <returns><value>true</value> - если ошибку можно добавить, иначе - <value>false</value>.</returns>
        protected bool CanAdd(ValidationError error)
        {
            ValidationError[] testError = GetItemsForMember(error.Entity, error.MemberName);
            var canAdd = true;
            for (int i = 0; i < testError.Length && canAdd; i++)
            {
                ValidationError error2 = testError[i];

                if (error2.Exclusive == ValidationErrorExclusiveMode.Exclusive || error.Exclusive == ValidationErrorExclusiveMode.Exclusive)
                {
                    canAdd = false;
                }

                if (error2.Exclusive == ValidationErrorExclusiveMode.ExclusiveError && !error.IsWarning || error.Exclusive == ValidationErrorExclusiveMode.ExclusiveError && !error2.IsWarning)
                {
                    canAdd = false;
                }

                if (error2.Exclusive == ValidationErrorExclusiveMode.ExclusiveWarning && error.IsWarning || error.Exclusive == ValidationErrorExclusiveMode.ExclusiveWarning && error2.IsWarning)
                {
                    canAdd = false;
                }
            }

            return canAdd;
        }

        /// <summary>
        /// Добавить ошибку в перечень
        /// </summary>
        /// <param name="error">Ошибка для добавления</param>
        protected void AddingError(ValidationError error)
        {
            errors.Add(error);

            if (error.IsWarning)
            {
                warningsCount++;
            }
            else
            {
                errorsCount++;
            }
        }

        /// <summary>
        /// Перечислитель результата
        /// </summary>
        protected class Enumerator: IEnumerator<ValidationError>
        {
            /// <summary>
            /// Создание перечисления для указанного <see cref="owner"/>
            /// </summary>
            public Enumerator(ValidationResult owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Высвобождение ресурсов
            /// </summary>
            public void Dispose()
            {
                Reset();
            }

            /// <summary>
            /// Перейти ко следующему члену <see cref="ValidationResult"/>
            /// </summary>
            /// <returns><value>true</value> - если следующий член <see cref="ValidationResult"/> существует, иначе – <value>false</value></returns>
            public bool MoveNext()
            {
                return ++currentIndex < owner.Count;
            }

            /// <summary>
            /// Перезапуск перебора <see cref="ValidationResult"/>
            /// </summary>
            public void Reset()
            {
                currentIndex = -1;
            }

            /// <summary>
            /// Значение члена перечисления без приведения типа (для без-generic IEnumerator.Current)
            /// </summary>
            object IEnumerator.Current
            {
                get { return Current; }
            }

            /// <summary>
            /// Текущий член перечисления
            /// </summary>
            public ValidationError Current
            {
                get {return owner.errors[currentIndex];}
            }

            /// <summary>
            /// Владелец этого перечислителя.
            /// </summary>
            private readonly ValidationResult owner;

            /// <summary>
            /// Индекс текущего члена перечислителя
            /// </summary>
            private int currentIndex = -1;
        }

        /// <summary>
        /// Ошибки результатов проверки бизнес-логики
        /// </summary>
        protected readonly IList<ValidationError> errors = new List<ValidationError>();
        /// <summary>
        /// Количество ошибок-проблем проверки бизнес-логики
        /// </summary>
        private int errorsCount = 0;
        /// <summary>
        /// Количество предупреждений проверки бизнес-логики
        /// </summary>
        private int warningsCount = 0;
    }
}
