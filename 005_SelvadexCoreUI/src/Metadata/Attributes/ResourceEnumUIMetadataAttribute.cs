/*
 * Marks an enum field with resource keys for its caption and description instead of literal text,
 * plus the resource base to read them from. The base can be given as a type or as a name, and the
 * two setters keep them consistent. GetAttribute finds the mark on a named field, and
 * CreateUIMetadata copies the keys and the base name into an EnumUIMetadata for that value.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Selvadex.Core.UI.Metadata.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class ResourceEnumUIMetadataAttribute : Attribute, IEnumUIMetadataAttribute
    {
        private string resourceBaseName;
        private Type resourceBaseType;

        public ResourceEnumUIMetadataAttribute()
        {
        }

        public ResourceEnumUIMetadataAttribute(Type resourceBaseType)
        {
            // Goes through the property setter, so ResourceBaseName is filled from the type's full
            // name.
            ResourceBaseType = resourceBaseType;
        }

        public string CaptionKey { get; set; }

        public string DescriptionKey { get; set; }

        /// <summary>
        /// Не рекомендуется устанавливать напрямую. Используйте свойство <see cref="ResourceBaseType"/>
        /// </summary>
        public string ResourceBaseName
        {
            get { return resourceBaseName; }
            set
            {
                resourceBaseName = value;
                // Clears the type so that a name set by hand is not paired with an old type.
                resourceBaseType = null;
            }
        }

        public Type ResourceBaseType
        {
            get { return resourceBaseType; }
            set
            {
                resourceBaseType = value;
                // The value must not be null, because its FullName is read here.
                resourceBaseName = resourceBaseType.FullName;
            }
        }

        public ResourceEnumModes Modes { get; set; }
        public string Cultures { get; set; }

        public static ResourceEnumUIMetadataAttribute GetAttribute(Type enumType, String fieldName)
        {
            return
                (ResourceEnumUIMetadataAttribute)
                enumType.GetFields().FirstOrDefault(f => f.Name == fieldName).GetCustomAttributes(
                    typeof (ResourceEnumUIMetadataAttribute), true).FirstOrDefault();
        }

        public EnumUIMetadata CreateUIMetadata(Type enumType, String enumValueName)
        {
            return new EnumUIMetadata(enumType, enumValueName)
                       {
                           CaptionResourceKey = CaptionKey,
                           DescriptionResourceKey = DescriptionKey,
                           ResourceBaseName = ResourceBaseName
                       };
        }
    }
}
