/*
 * Reads a property's resource-keyed UI mark and turns it into MemberUIMetadata. GetAttribute
 * fetches the first such mark through the base lookup and records which entity type declared it.
 * CreateMetadata then copies the keys and the layout and validation settings inherited from
 * MemberUIMetadataAttribute, and it overrides optional settings only where they were actually
 * given.
 */
using System;
using System.Reflection;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Selvadex.Core.UI.Metadata.MaskProviders;
using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.Metadata.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ResourceMemberUIMetadataAttribute : MemberUIMetadataAttribute
    {
        public string CaptionKey { get; set; }

        public string DescriptionKey { get; set; }

        public string ResourceBaseName { get; set; }

        public string Modes { get; set; }

        public new static ResourceMemberUIMetadataAttribute GetAttribute(PropertyInfo property)
        {
            Type declaringEntityType;
            // The base lookup also reports the declaring entity type, which is stored on the found
            // instance so that CreateMetadata can pass it to the MemberUIMetadata constructor.
            Attribute[] attributes = GetCustomAttributes(property, typeof(ResourceMemberUIMetadataAttribute), out declaringEntityType);
            var attr = (ResourceMemberUIMetadataAttribute)(attributes.Length == 0 ? null : attributes[0]);
            if (attr != null)
            {
                attr.DeclaringEntityType = declaringEntityType;
            }
            return attr;
        }

        public override MemberUIMetadata CreateMetadata(PropertyInfo property, EntityUIMetadata entityUIMetadata)
        {
            var memberUIMetadata = new MemberUIMetadata(entityUIMetadata, property, DeclaringEntityType)
                                       {
                                           CaptionResourceKey = CaptionKey,
                                           DescriptionResourceKey = DescriptionKey,
                                           ResourceBaseName = ResourceBaseName,
                                           Column = Column,
                                           Row = Row,
                                           Visible = Visible,
                                           MaxLength = MaxLength,
                                           MinLength = MinLength,
                                           MinValue = MinValue,
                                           MaxValue = MaxValue,
                                           TextRows = TextRows,
                                           Mask = Mask,
                                           Format = Format,
                                       };
            // IsRequired is copied only when it was explicitly set, so an unset attribute leaves
            // the metadata's own default in place.
            if (isRequiredSpecified)
            {
                memberUIMetadata.IsRequired = IsRequired;
            }
            if (editMode != null)
            {
                memberUIMetadata.EditMode = editMode;
            }
            if (Formatter != null)
            {
                // The formatter type is built through CreateInstance, which is also given the
                // property type.
                memberUIMetadata.Formatter = (IMemberFormatter) CreateInstance(Formatter, property.PropertyType);
            }
            if (MaskProvider != null)
            {
                // The mask provider type needs a public parameterless constructor.
                memberUIMetadata.MaskProvider = (IMaskProvider) Activator.CreateInstance(MaskProvider);
            }
            // Empty values are chosen in this order: the decimal form first, then EmptyValue, then
            // default(DateTime) for DateTime properties unless IsRequired was explicitly set to
            // false. Example: a DateTime property with no empty value and no IsRequired gets
            // DateTime.MinValue, but with IsRequired = false it gets none.
            if (emptyDecimalValue != null)
            {
                memberUIMetadata.EmptyValue = emptyDecimalValue;
            }
            else if (EmptyValue != null)
            {
                memberUIMetadata.EmptyValue = EmptyValue;
            }
            else if (property.PropertyType == typeof (DateTime) && (!isRequiredSpecified || IsRequired)) 
            {
                memberUIMetadata.EmptyValue = default(DateTime);
            }
            if (ListItemsLoader != null)
                memberUIMetadata.ListItemsLoader = (IListItemsLoader) CreateInstance(ListItemsLoader, property.PropertyType);
            return memberUIMetadata;
        }
    }
}
