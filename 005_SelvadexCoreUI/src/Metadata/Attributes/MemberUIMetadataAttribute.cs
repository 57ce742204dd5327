using System;
using System.ComponentModel;
using System.Reflection;
using Selvadex.Core.Resources;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Metadata.MaskProviders;
using Selvadex.Core.UI.Metadata.ListItemsLoading;

namespace Selvadex.Core.UI.Metadata.Attributes
{
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public class MemberUIMetadataAttribute : Attribute
	{
		private bool isRequired;
		protected bool isRequiredSpecified;
		protected MemberEditMode? editMode;
		protected decimal? emptyDecimalValue;

		public MemberUIMetadataAttribute()
		{
			Row = Column = -1;
			MaxLength = MinLength = -1;
			Visible = true;
		}

		/// <summary>
		/// Получает или устанавливает заголовок свойства объекта.
		/// </summary>
		/// <value>Заголовок свойства объекта.</value>
		public string Caption { get; set; }

		/// <summary>
		/// Получает или устанавливает описание свойства объекта.
		/// </summary>
		/// <value>Описание свойства объекта.</value>
		public string Description { get; set; }

		/// <summary>
		/// Получает или устанавливает номер строки в элементе управления, отображающем свойство объекта.
		/// </summary>
		/// <value>Положение по оси Y значения свойства объекта.</value>
		public int Row { get; set; }

		/// <summary>
		/// Получает или устанавливает номер столбца в элементе управления, отображающем свойство объекта. 
		/// </summary>
		/// <value>Положение по оси X значения свойства объекта.</value>
		public int Column { get; set; }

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

		/// <summary>
		/// Получает или устанавливает признак обязательности заполнения элемента управления, отображающего свойство объекта.
		/// </summary>
		/// <value><c>true</c> если элемент управления обязателен для заполнения; в противном случае, <c>false</c>.</value>
		public bool IsRequired
		{
			get
			{
				return isRequired;
			}
			set
			{
				isRequired = value;
				isRequiredSpecified = true;
			}
		}

		/// <summary>
		/// Получает или устанавливает признак того, отображается ли данное свойство объекта.
		/// </summary>
		/// <value><c>true</c> если свойство объекта отображается; в противном случае, <c>false</c>.</value>
		public bool Visible { get; set; }

		/// <summary>
		/// Получает или устанавливает максимально допустимый размер значений свойства объекта.
		/// </summary>
		/// <value>Максимально допустимый размер (длинна) значений свойства объекта.</value>
		public int MaxLength { get; set; }

		/// <summary>
		/// Получает или устанавливает минимально допустимый размер значений свойства объекта.
		/// </summary>
		/// <value>Минимально допустимый размер (длинна) значений свойства объекта.</value>
		public int MinLength { get; set; }

		/// <summary>
		/// Получает или устанавливает минимально возможное значение свойства объекта.
		/// </summary>
		/// <value>Минимально возможное значение свойства объекта.</value>
		public object MinValue { get; set; }

		/// <summary>
		/// Получает или устанавливает максимально возможное значение свойства объекта.
		/// </summary>
		/// <value>Максимально возможное значение свойства объекта.</value>
		public object MaxValue { get; set; }

		/// <summary>
		/// Получает или устанавливает максимально возможное количество строк редактирования значений свойства объекта.
		/// </summary>
		/// <value>Максимально возможное количество строк редактирования значений свойства объекта.</value>
		public int TextRows { get; set; }

		public string Mask { get; set; }

		public Type MaskProvider { get; set; }

		public string Format { get; set; }

		public Type Formatter { get; set; }

		/// <summary>
		/// Получает или устанавливает значение по умолчанию для свойства объекта.
		/// </summary>
		/// <value>Значение по умолчанию для свойства объекта.</value>
		public object EmptyValue { get; set; }

		public double EmptyDecimalValue
		{
			get
			{
				return Convert.ToDouble(emptyDecimalValue.GetValueOrDefault());
			}
			set
			{
				emptyDecimalValue = Convert.ToDecimal(value);
			}
		}

		public Type ListItemsLoader { get; set; }

		public static MemberUIMetadataAttribute GetAttribute(PropertyInfo property)
		{
			var attributes = property.GetCustomAttributes(typeof(MemberUIMetadataAttribute), true);
			return (MemberUIMetadataAttribute)(attributes.Length == 0 ? null : attributes[0]);
		}

		public virtual MemberUIMetadata CreateMetadata(PropertyInfo property, EntityUIMetadata entityUIMetadata)
		{
			var result = new MemberUIMetadata(entityUIMetadata, property.Name, Caption, Description, Row, Column)
			{
				Visible = Visible,
				MaxLength = MaxLength,
				MinLength = MinLength,
				MinValue = MinValue,
				MaxValue = MaxValue,
				TextRows = TextRows,
				Mask = Mask,
				Format = Format,
			};

			if (isRequiredSpecified)
			{
				result.IsRequired = IsRequired;
			}

			if (editMode != null)
				result.EditMode = editMode;

			if (Formatter != null)
				result.Formatter = (IMemberFormatter)CreateInstance(Formatter, property.PropertyType);

			if (MaskProvider != null)
				result.MaskProvider = (IMaskProvider)Activator.CreateInstance(MaskProvider);

			if (emptyDecimalValue.HasValue)
			{
				result.EmptyValue = emptyDecimalValue;
			}
			else if (EmptyValue != null)
			{
				result.EmptyValue = EmptyValue;
			}
			else if (property.PropertyType == typeof(DateTime))
			{
				if (!isRequiredSpecified || IsRequired)
					result.EmptyValue = default(DateTime);
			}

			if (ListItemsLoader != null)
				result.ListItemsLoader = (IListItemsLoader)CreateInstance(ListItemsLoader, property.PropertyType);

			return result;
		}

		protected internal Type DeclaringEntityType { get; set; }

		protected static object CreateInstance(Type type, Type propertyType)
		{
			var argTypes = new[] { typeof(Type) };
			return type.GetConstructor(argTypes) != null
				? TypeDescriptor.CreateInstance(null, type, argTypes, new object[] { propertyType })
				: TypeDescriptor.CreateInstance(null, type, null, null);
		}

		protected static Attribute[] GetCustomAttributes(MemberInfo member, Type attributeType, out Type declaringEntityType)
		{
			if (member.DeclaringType.BaseType == null || member.DeclaringType.BaseType == typeof(object))
			{
				declaringEntityType = member.DeclaringType;
				return Attribute.GetCustomAttributes(member, typeof(ResourceMemberUIMetadataAttribute), false);
			}

			var attributes = new Attribute[0];
			for (declaringEntityType = member.DeclaringType;
				member != null && (attributes = Attribute.GetCustomAttributes(member, typeof(ResourceMemberUIMetadataAttribute), false)).Length == 0 && member.DeclaringType.BaseType != null;
				member = declaringEntityType.GetProperty(member.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
			{
				declaringEntityType = member.DeclaringType.BaseType;
			}

			return attributes;
		}
	}
}
