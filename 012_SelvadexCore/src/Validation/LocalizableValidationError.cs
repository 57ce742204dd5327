/*
 * Builds a validation error whose message comes from a resource format string looked up by key and
 * filled with parameters. It can rebuild that message later with captions. The constructor stores
 * the raw parameters, keeps a separate copy for formatting, and formats once. Localize then swaps
 * copied parameters that name a type, the error's member or the entity's type for captions and
 * formats again. It falls back to the format string found at construction when its own lookup
 * finds nothing.
 */
using System;
using System.Resources;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Model;

namespace Selvadex.Core.Validation
{
    [Serializable]
    public class LocalizableValidationError : ValidationError
    {
        #region Ctors

        /// <summary>
        /// Uses Severity.Error; every other argument goes to the full constructor unchanged.
        /// </summary>
        public LocalizableValidationError(int code, string messageResKey, object[] messageParams, ResourceManager resourceManager, object entity,
            object entityKey, string memberName)
            :
                this(code, messageResKey, messageParams, resourceManager, entity, entityKey, memberName, Severity.Error)
        {
        }

        [Assert]
        public LocalizableValidationError(int code, string messageResKey, object[] messageParams, [NoAssert]ResourceManager resourceManager,
            object entity, [NoAssert]object entityKey, string memberName, Severity severity)
        {
            Code = code;
            MessageResKey = messageResKey;
            MessageParams = messageParams;
            Severity = severity;
            EntityKey = entityKey;
            Entity = entity;
            MemberName = memberName;

            // entity must not be null here, since its runtime type is read and kept for caption
            // lookups in Localize.
            entityType = Entity.GetType();

            // messageParams must not be null. The copy lets Localize overwrite slots with captions
            // while MessageParams keeps the raw values its checks compare against.
            formatArguments = new object[MessageParams.Length];
            MessageParams.CopyTo(formatArguments, 0);

            if (resourceManager == null)
                resourceManager = ValidationResources.ResourceManager;

            // GetString returns null for an unknown key; the result is kept as the fallback for
            // Localize, and when it is null Message stays unset.
            originFormatString = resourceManager.GetString(messageResKey);

            if (originFormatString != null)
                Message = string.Format(originFormatString, MessageParams);
        }

        #endregion

        #region Properties

        private string messageResKey;

        public string MessageResKey
        {
            get
            {
                return messageResKey;
            }
            [Assert]
            [param: AssertNotNullEmpty]
            set
            {
                messageResKey = value;
            }
        }

        public object[] MessageParams { get; set; }

        #endregion

        #region Locatization

        /// <summary>
        /// Builds a parameter that Localize resolves to a caption, as the assembly-qualified type
        /// name and the member joined by a colon; an empty memberPath asks for the caption of the
        /// type itself.
        /// </summary>
        public static string GetMemberPathFormatString(Type entityType, string memberPath)
        {
            return string.Format("{0}:{1}", entityType.AssemblyQualifiedName, memberPath);
        }

        public LocalizableValidationError Localize(ResourceManager resourceManager, ICaptionProvider captionProvider)
        {
            if (resourceManager == null)
                resourceManager = ValidationResources.ResourceManager;

            var resFormatString = resourceManager.GetString(MessageResKey);
            if (resFormatString == null)
                resFormatString = originFormatString;

            var captionProvider2 = captionProvider as ICaptionProvider2;

            if (captionProvider != null)
            {
                for (var i = 0; i < MessageParams.Length; ++i)
                {
                    // A text like the one from GetMemberPathFormatString splits into type name and
                    // member; if Type.GetType cannot resolve the name, the slot keeps its value.
                    if (MessageParams[i].ToString().Contains(":"))
                    {
                        var parameters = MessageParams[i].ToString().Split(':');
                        var memberName = parameters[1].Trim();
                        var type = Type.GetType(parameters[0].Trim(), false);

                        if (type != null)
                        {
                            var caption = captionProvider.GetCaption(type, string.IsNullOrEmpty(memberName) ? null : memberName);
                            formatArguments[i] = caption ?? memberName;
                        }
                    }


                    // The checks run in order, so a later match overwrites a caption set by an
                    // earlier one; slots that match nothing keep the value from construction or a
                    // previous call.
                    if (MessageParams[i].Equals(MemberName))
                    {
                        var caption = captionProvider2 != null
                                          ? captionProvider2.GetCaption(Entity, MemberName)
                                          : captionProvider.GetCaption(entityType, MemberName);

                        formatArguments[i] = caption ?? MemberName;
                    }

                    if (MessageParams[i].Equals(entityType))
                    {
                        var caption = captionProvider2 != null
                                          ? captionProvider2.GetCaption(Entity, null)
                                          : captionProvider.GetCaption(entityType, null);

                        formatArguments[i] = caption ?? entityType.FullName;
                    }
                }
            }

            if (resFormatString != null)
                Message = string.Format(resFormatString, formatArguments);
            return this;
        }

        #endregion

        #region Fields

        protected readonly object[] formatArguments;

        protected readonly string originFormatString;

        protected readonly Type entityType;

        #endregion
    }
}
