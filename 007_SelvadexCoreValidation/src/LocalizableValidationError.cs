using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Resources;
using Selvadex.Core.Model;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.Aspects;

namespace Selvadex.Core.Validation
{
    /// <summary>
    /// Представляет локализуемую ошибку проверки
    /// </summary>
    [AssertAspect]
    [Log]
    [Serializable]
    public class LocalizableValidationError: ValidationError
    {
        /// <summary>
        /// Конструктор ошибки проверки
        /// </summary>
        /// <param name="code">Код ошибки проверки</param>
        /// <param name="messageResKey">Ключ для шаблона сообщения об ошибки в ресурсах</param>
        /// <param name="messageParams">Параметры сообщения об ошибки, которые будут вставлены в шаблон</param>
        /// <param name="resourceManager">Менеджер ресурсов. Если указано <c>null</c>, используются ресурсы построенные на основе <see cref="ValidationResources"/></param>
        /// <param name="entity">Сущность для которой обнаружена ошибка</param>
        /// <param name="entityKey">Ключ сущности <paramref name="entity" /></param>
        /// <param name="memberName">Имя члена анализируемого <paramref name="entity" /></param>
        public LocalizableValidationError(Int32 code, string messageResKey, object[] messageParams, ResourceManager resourceManager, object entity, object entityKey, string memberName)
            :this(code, messageResKey, messageParams, resourceManager, entity, entityKey, memberName, Severity.Error)
        {
        }

        /// <summary>
        /// Конструктор для предупреждений и сообщений о критических ошибках
        /// </summary>
        /// <param name="code">код ошибки</param>
        /// <param name="messageResKey">Ключ для шаблона сообщения об ошибки в ресурсах</param>
        /// <param name="messageParams">Параметры сообщения об ошибки, которые будут вставлены в шаблон</param>
        /// <param name="resourceManager">Менеджер ресурсов. Если указано <c>null</c>, используются ресурсы построенные на основе <see cref="ValidationResources"/></param>
        /// <param name="entity">Сущность для которой обнаружена ошибка</param>
        /// <param name="entityKey">Ключ сущности <paramref name="entity" /></param>
        /// <param name="memberName">Имя члена анализируемого <paramref name="entity" /></param>
        /// <param name="severity">Тяжесть сообщения. По умолчанию используются ошибки (<see cref="ValidationError.Severity"/> = Error)</param>
        public LocalizableValidationError(Int32 code, string messageResKey, object[] messageParams, [NoLog, NoAssert] ResourceManager resourceManager, object entity, [NoAssert] object entityKey, string memberName, Severity severity)
            :base()
        {
            this.Code = code;
            this.MessageResKey = messageResKey;
            this.MessageParams = messageParams;
            this.Severity = severity;
            this.EntityKey = entityKey;
            this.Entity = entity;
            this.MemberName = memberName;
            this.entityType = this.Entity.GetType();
            this.formatArguments = new object[this.MessageParams.Length];
            this.MessageParams.CopyTo(this.formatArguments, 0);

            if (resourceManager == null)
            {
                resourceManager = ValidationResources.ResourceManager;
            }

            this.originFormatString = resourceManager.GetString(messageResKey);
            
            if (this.originFormatString != null)
            {
                this.Message = string.Format(this.originFormatString, this.MessageParams);
            }
        }

		/// <summary>
		/// Ключ для шаблона сообщения об ошибки в ресурсах
		/// </summary>
        [AssertNotNullEmptyAspect]
        public string MessageResKey { get; set; }

        /// <summary>
        /// Параметры сообщения об ошибки, которые будут вставлены в шаблон
        /// </summary>
        public object[] MessageParams { get; set; }

        /// <summary>
        /// Построение форматской строки имени свойства сущности
        /// </summary>
        /// <param name="entityType">Тип сущности</param>
        /// <param name="memberPath">Линиейный путь свойства сущности</param>
        /// <returns>Форматская строка имени свойства</returns>
        public static string GetMemberPathFormatString(Type entityType, string memberPath)
        {
            return string.Format("{0}:{1}", entityType.AssemblyQualifiedName, memberPath);
        }

        /// <summary>
        /// Локализует сообщение об ошибке с использованием менеджера ресурсов и провайдера описаний полей сущностей
        /// </summary>
        /// <param name="resourceManager">Менеджер ресурсов. Если указано <c>null</c>, используются ресурсы построенные на основе <see cref="ValidationResources"/></param>
        /// <param name="captionProvider">Провайдер описаний полей сущностей</param>
        /// <returns>Текущий объект локализованной ошибки</returns>
        public LocalizableValidationError Localize(ResourceManager resourceManager, ICaptionProvider captionProvider)
        {
            if (resourceManager == null)
            {
                resourceManager = ValidationResources.ResourceManager;
            }

            string localizedFormatString = resourceManager.GetString(this.MessageResKey);

            if (localizedFormatString == null)
            {
                localizedFormatString = this.originFormatString;
            }

            ICaptionProvider2 captionProvider2 = captionProvider as ICaptionProvider2;

            if (captionProvider != null)
            {
                for (int i = 0; i < this.MessageParams.Length; i++)
                {
                    if (this.MessageParams[i].ToString().Contains(":"))
                    {
                        string[] split = MessageParams[i].ToString().Split(':');
                        string caption = split[1].Trim();
                        var component = string.IsNullOrEmpty(split[0]) ? null : Type.GetType(split[0].Trim(), false);
                        string localizedCaption;

                        if (component == null && captionProvider2 != null)
                        {
                            localizedCaption = captionProvider2.GetCaption(this.Entity, caption);
                        }
                        else
                        {
                            if (component == null)
                            {
                                component = this.entityType;
                            }

                            localizedCaption = captionProvider.GetCaption(component,
                                                                          string.IsNullOrEmpty(caption) ? null : caption);
                        }

                        this.formatArguments[i] = localizedCaption ?? caption;
                    }

                    if (this.MessageParams[i].Equals(this.MemberName))
                    {
                        string memberCaption = captionProvider2 != null ? captionProvider2.GetCaption(this.Entity, this.MemberName) : captionProvider.GetCaption(this.entityType, this.MemberName);
                        this.formatArguments[i] = memberCaption ?? this.MemberName;
                    }

                    if (this.MessageParams[i].Equals(this.entityType))
                    {
                        string entityCaption = captionProvider2 != null ? captionProvider2.GetCaption(this.Entity, null) : captionProvider.GetCaption(this.entityType, null);
                        this.formatArguments[i] = entityCaption ?? this.entityType.FullName;
                    }
                }
            }

            if (localizedFormatString != null)
            {
                this.Message = string.Format(localizedFormatString, this.formatArguments);
            }

            return this;
        }

        /// <summary>
        /// Оригинальная форматская строка для шаблона
        /// </summary>
        protected readonly string originFormatString;
        /// <summary>
        /// Форматские аргументы, полученные из объекта (получены через captionProvider)
        /// </summary>
        protected readonly object[] formatArguments;
        /// <summary>
        /// Тип сущности
        /// </summary>
        protected readonly Type entityType;
    }
}
