/*
 * A class-level attribute that builds an EntityUIMetadata for a type from its caption, description
 * and edit mode. It then adds a member entry, keyed by name, for each instance property, public or
 * not, that carries a MemberUIMetadataAttribute. GetAttribute also looks on base types.
 */
using System;
using System.Reflection;

namespace Selvadex.Core.UI.Metadata.Attributes
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public class EntityUIMetadataAttribute : Attribute, IEntityUIMetadataAttribute
	{
		/// <summary>
		/// This is nullable so CreateMetadata can pass "not specified" on. The EditMode getter
		/// reports the enum default in that case.
		/// </summary>
		private MemberEditMode? editMode;

		public EntityUIMetadataAttribute()
		{ }

		public EntityUIMetadataAttribute(MemberEditMode editMode)
		{
			EditMode = editMode;
		}

		public string Caption { get; set; }

		public string Description { get; set; }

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

		public static EntityUIMetadataAttribute GetAttribute(Type targetType)
		{
			var attributes = targetType.GetCustomAttributes(typeof(EntityUIMetadataAttribute), true);
			// Returns null when neither the type nor its ancestors carry the attribute.
			return (EntityUIMetadataAttribute)(attributes.Length == 0 ? null : attributes[0]);
		}

		public EntityUIMetadata CreateMetadata(Type targetType)
		{
			var result = new EntityUIMetadata(targetType, Caption, Description) { EditMode = editMode };
			foreach (var p in targetType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				var attr = MemberUIMetadataAttribute.GetAttribute(p);
				if (attr != null)
				{
					result.Members.Add(p.Name, attr.CreateMetadata(p, result));
				}
			}

			return result;
		}
	}
}
