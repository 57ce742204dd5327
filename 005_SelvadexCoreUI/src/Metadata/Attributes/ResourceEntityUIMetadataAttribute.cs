/*
 * A resource-based counterpart of the entity metadata attribute. Instead of literal texts, it
 * stores resource keys and a resource base name on the EntityUIMetadata. It collects members
 * marked with ResourceMemberUIMetadataAttribute, each keyed by property name. The edit mode is
 * passed on as nullable, so an unset mode stays unset in the metadata.
 */
using System;
using System.Reflection;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Metadata.MaskProviders;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

namespace Selvadex.Core.UI.Metadata.Attributes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class ResourceEntityUIMetadataAttribute : Attribute, IEntityUIMetadataAttribute
	{
		private MemberEditMode? editMode;

		public ResourceEntityUIMetadataAttribute()
		{ }

		public ResourceEntityUIMetadataAttribute(MemberEditMode editMode)
		{
			EditMode = editMode;
		}

		public string CaptionKey { get; set; }

		public string DescriptionKey { get; set; }

		public string ResourceBaseName { get; set; }

		public MemberEditMode EditMode
		{
			get
			{
				return editMode.GetValueOrDefault();
			}
			set
			{
				editMode = value;
			}
		}

		public string Modes { get; set; }

		public string Cultures { get; set; }

		public static ResourceEntityUIMetadataAttribute GetAttribute(Type targetType)
		{
			// With inherit set and AllowMultiple false, the attribute nearest the type in its
			// hierarchy is found. The method returns null when there is none.
			var attributes = targetType.GetCustomAttributes(typeof(ResourceEntityUIMetadataAttribute), true);
			return (ResourceEntityUIMetadataAttribute)(attributes.Length == 0 ? null : attributes[0]);
		}

		public EntityUIMetadata CreateMetadata(Type targetType)
		{
			// No text is looked up here. Only the keys and the base name are copied.
			var result = new EntityUIMetadata(targetType)
			{
				EditMode = editMode,
				CaptionResourceKey = CaptionKey,
				DescriptionResourceKey = DescriptionKey,
				ResourceBaseName = ResourceBaseName
			};

			// NonPublic is included so private or protected properties with the attribute also get
			// member metadata.
			foreach (var p in targetType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				var attr = ResourceMemberUIMetadataAttribute.GetAttribute(p);
				if (attr != null)
				{
					result.Members.Add(p.Name, attr.CreateMetadata(p, result));
				}
			}

			return result;
		}
	}
}
