/*
 * Marks an enum field with a literal caption and description, looks that mark up for a named field
 * by reflection, and turns it into an EnumUIMetadata for that value. The enum formatter reads
 * these when it builds its per-enum cache.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Selvadex.Core.UI.Metadata.Attributes
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class EnumUIMetadataAttribute : Attribute, IEnumUIMetadataAttribute
    {
        public string Caption { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// fieldName must name a public field of enumType, because the result of the field search
        /// is used without a null check.
        /// </summary>
        public static EnumUIMetadataAttribute GetAttribute(Type enumType, String fieldName)
        {
            return
                (EnumUIMetadataAttribute)
                enumType.GetFields().FirstOrDefault(f => f.Name == fieldName).GetCustomAttributes(
                    typeof (EnumUIMetadataAttribute), true).FirstOrDefault();
        }

        public EnumUIMetadata CreateUIMetadata(Type enumType, String enumValueName)
        {
            return new EnumUIMetadata(enumType, enumValueName)
                       {
                           Caption = Caption,
                           Description = Description
                       };
        }
    }
}
