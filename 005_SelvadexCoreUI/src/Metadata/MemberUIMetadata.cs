/*
 * Describes one property of an entity for the UI: its caption and description through the resource
 * lookup in UIMetadata, its layout slot, edit mode, length and range limits, and how its value is
 * formatted, parsed and validated. Constructors either resolve the property by reflection through
 * GetMemberType or take a PropertyInfo, and this sets memberType, declaringEntityType and
 * isMemberReadOnly. declaringEntityType then supplies the default resource names. Copy
 * constructors take their settings from another instance through InitData(MemberUIMetadata).
 * ValidateMember reads the value with GetValue, tests it with IsEmpty, turns it into text with
 * FormatValue or the list items loader, and adds any errors to a ValidationResult.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Threading;

using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.ObjectLogFormatters;
using Selvadex.Core.UI.Metadata.Formatting;
using Selvadex.Core.UI.Metadata.MaskProviders;
using Selvadex.Core.UI.Metadata.ListItemsLoading;
using Selvadex.Core.Utils;
using Selvadex.Core.Validation;

namespace Selvadex.Core.UI.Metadata
{
    /// <summary>
    /// Базовый класс описаний полей пользовательского интерфейса для сущностей.
    /// </summary>
    public class MemberUIMetadata : UIMetadata, IColumnUIMetadata
    {
        private readonly EntityUIMetadata entityMetadata;
        private readonly string memberName;
        protected Type memberType;
        protected Type declaringEntityType;
        protected bool isMemberReadOnly;

        static MemberUIMetadata()
        {
            // Registers how instances appear in logs: the runtime type's full name, then the
            // entity type and member name in brackets, e.g. "[Shop.Order.Total]" after the class
            // name.
            ObjectLogFormatterFactory.RegisterLogFormatter(typeof (MemberUIMetadata), new DelegateLogFormatter(o =>
            {
                var metadata = (MemberUIMetadata) o;
                return string.Format("{0} [{1}.{2}]", o.GetType().FullName, metadata.EntityMetadata.EntityType, metadata.MemberName);
            }));
        }

        [Assert]
        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, [AssertNotNullEmpty] string memberName)
        {
            this.entityMetadata = entityMetadata;
            this.memberName = memberName;
            // InitData must run first. It sets the defaults (-1 for layout and length limits,
            // visible, no edit mode) before GetMemberType fills in the type, the declaring type
            // and the read-only flag.
            InitData();
            memberType = GetMemberType();
            // A non-nullable value type can't hold null, so it is required by default: int gives
            // true, while int? and string give false.
            IsRequired = memberType.IsValueType && !TypeUtils.IsNullableType(memberType);
            // Enum members, and arrays of enums, get an EnumFormatter built for the element's enum
            // type.
            Type targetType = TypeUtils.GetTargetType(memberType);
            if (targetType.IsArray)
                targetType = targetType.GetElementType();
            if (targetType.IsEnum)
                Formatter = new EnumFormatter(targetType);
        }

        [Assert]
        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, [AssertNotNull] PropertyInfo property,
                                            [AssertNotNull] Type declaringEntityType)
        {
            this.entityMetadata = entityMetadata;
            memberName = property.Name;
            InitData();
            memberType = property.PropertyType;
            // Here read-only means the property has no set accessor at all. The declaring type
            // comes from the caller rather than from reflection.
            if (property.CanWrite == false)
                isMemberReadOnly = true;
            this.declaringEntityType = declaringEntityType;
            IsRequired = memberType.IsValueType && !TypeUtils.IsNullableType(memberType);
            Type targetType = TypeUtils.GetTargetType(memberType);
            if (targetType.IsArray)
                targetType = targetType.GetElementType();
            if (targetType.IsEnum)
                Formatter = new EnumFormatter(targetType);
        }

        /// <summary>
        /// Each convenience constructor runs the name-based constructor, so the property is
        /// resolved and the defaults are set, and then it overwrites the given settings.
        /// </summary>
        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, string caption)
            : this(entityMetadata, memberName)
        {
            Caption = caption;
        }

        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, string caption,
                                            string description)
            : this(entityMetadata, memberName)
        {
            Caption = caption;
            Description = description;
        }

        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, string caption,
                                            string description, int row, int column)
            : this(entityMetadata, memberName)
        {
            Caption = caption;
            Description = description;
            Row = row;
            Column = column;
        }

        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, string caption,
                                            string description, int row, int column, IMemberFormatter formatter)
            : this(entityMetadata, memberName)
        {
            Caption = caption;
            Description = description;
            Row = row;
            Column = column;
            Formatter = formatter;
        }

        /// <summary>
        /// Passing true to the base copies the custom metadata's resolved resource names, keys and
        /// assembly, so captions keep coming from the custom metadata's resources. The member type
        /// comes from this entity, while InitData copies the layout, limits, formatting and
        /// IsRequired over the values derived here. Colspan, Width, Mask and MaskProvider are not
        /// copied.
        /// </summary>
        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, MemberUIMetadata customMetadata) : base(customMetadata, true)
        {
            this.entityMetadata = entityMetadata;
            this.memberName = memberName;
            memberType = GetMemberType();
            InitData(customMetadata);
        }

        /// <summary>
        /// Uses the given type without reflection, so declaringEntityType and isMemberReadOnly stay
        /// unset. Resource lookups rely on the names copied from customMetadata.
        /// </summary>
        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, string memberName, Type memberType, MemberUIMetadata customMetadata) : base(customMetadata, true)
        {
            this.entityMetadata = entityMetadata;
            this.memberName = memberName;
            this.memberType = memberType;
            InitData(customMetadata);
        }

        /// <summary>
        /// Copies a member for a different entity metadata. The base copies only explicitly set
        /// resource values, so unset ones are still derived from the copied declaringEntityType.
        /// </summary>
        protected internal MemberUIMetadata(EntityUIMetadata entityMetadata, MemberUIMetadata source) : base(source)
        {
            this.entityMetadata = entityMetadata;
            memberName = source.MemberName;
            memberType = source.MemberType;
            isMemberReadOnly = source.isMemberReadOnly;
            declaringEntityType = source.declaringEntityType;
            InitData(source);
        }

        /// <summary>
        /// Same copy as above, but it keeps the source's entity metadata.
        /// </summary>
        public MemberUIMetadata(MemberUIMetadata source)
            : base(source)
        {
            entityMetadata = source.entityMetadata;
            memberName = source.MemberName;
            memberType = source.MemberType;
            isMemberReadOnly = source.isMemberReadOnly;
            declaringEntityType = source.declaringEntityType;
            InitData(source);
        }

        public EntityUIMetadata EntityMetadata
        {
            get { return entityMetadata; }
        }

        public string MemberName
        {
            get { return memberName; }
        }

        public Type MemberType
        {
            get { return memberType; }
        }

        public int Row { get; set; }

        public int Column { get; set; }

        public int Colspan { get; set; }

        public MemberEditMode? EditMode { get; set; }

        public bool Visible { get; set; }

        public bool IsRequired { get; set; }

        public bool IsMemberReadOnly
        {
            get { return isMemberReadOnly; }
        }

        public int MaxLength { get; set; }

        public int MinLength { get; set; }

        public int TextRows { get; set; }

        public string Mask { get; set; }

        public IMaskProvider MaskProvider { get; set; }

        public IMemberFormatter Formatter { get; set; }

        public string Format { get; set; }

        public IListItemsLoader ListItemsLoader { get; set; }

        public object EmptyValue { get; set; }

        public object MinValue { get; set; }

        public object MaxValue { get; set; }

        /// <summary>
        /// An unset mode falls back to the entity metadata's mode. A new mode is also passed on to
        /// an EnumFormatter, so enum texts use the same mode.
        /// </summary>
        public override string ResourceMode
        {
            get { return base.ResourceMode ?? this.EntityMetadata.ResourceMode; }
            set
            {
                base.ResourceMode = value;
                if (Formatter is EnumFormatter)
                    ((EnumFormatter)Formatter).ResourceMode = value;
            }
        }

        /// <summary>
        /// Column view of the member for table metadata: the column name is the member name, and
        /// the column type is the member type.
        /// </summary>
        public string ColumnName
        {
            get { return MemberName; }
            set { }
        }

        public int Width { get; set; }

        public int ColumnIndex { get; set; }

        public Type ColumnType
        {
            get { return MemberType; }
        }

        /// <summary>
        /// With no Formatter, a new DefaultFormatter is made for each call. Both paths use Format
        /// and the current thread's culture, and ParseValue below follows the same rule.
        /// </summary>
        public string FormatValue(object value)
        {
            if (Formatter == null)
                return new DefaultFormatter().Format(Format, value, Thread.CurrentThread.CurrentCulture);

            return Formatter.Format(Format, value, Thread.CurrentThread.CurrentCulture);
        }

        public object ParseValue(string value)
        {
            if (Formatter == null)
                return new DefaultFormatter().Parse(MemberType, Format, value, Thread.CurrentThread.CurrentCulture);

            return Formatter.Parse(MemberType, Format, value, Thread.CurrentThread.CurrentCulture);
        }

        /// <summary>
        /// The member's own edit mode wins, then the entity metadata's, then Editable. For example,
        /// an unset member mode with a set entity mode gives the entity's value.
        /// </summary>
        public MemberEditMode GetCurrentEditMode()
        {
            if (!EditMode.HasValue && !EntityMetadata.EditMode.HasValue)
                return MemberEditMode.Editable;

            if (!EditMode.HasValue)
                return EntityMetadata.EditMode.Value;

            return EditMode.Value;
        }

        [Assert]
        public virtual object GetValue(object entity)
        {
            // Reads the property by name, including non-public ones.
            return PropertyUtils.GetPropertyValue(entity, MemberName,
                                                  BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public virtual string GetMask(IFormatProvider formatProvider)
        {
            // A mask provider overrides the fixed Mask and builds the mask for the given format
            // provider.
            if (MaskProvider != null)
                return MaskProvider.CreateMask(formatProvider, this);
            return Mask;
        }

        [Assert]
        public virtual bool IsEmpty(object value)
        {
            if (EmptyValue == null)
                return value == null;
            return
                Equals(value, Convert.ChangeType(EmptyValue, TypeUtils.GetTargetType(MemberType)));
        }

        [Assert]
        public virtual void ValidateMember(object entity, ValidationResult validationResult, ResourceManager resourceManager)
        {
            object memberValue = GetValue(entity);
            // isEmpty can only be true when an EmptyValue is set. Without one, a null value is
            // caught by the required check alone.
            bool isEmpty = EmptyValue != null && IsEmpty(memberValue);
            if (IsRequired && (memberValue == null || isEmpty))
            {
                validationResult.AddLocalizableError(ValidationResultType.ValueIsNull, "VAL_CANNOT_BE_NULL", resourceManager ?? ValidationResources.ResourceManager,
                    entity, null, MemberName, MemberName);
            }
            // Empty values give no text, which skips the length checks. With a ListItemsLoader,
            // the length is measured on its formatted text, and a result that is not a string also
            // skips them.
            string valueStr = isEmpty
                ? null
                : (ListItemsLoader == null
                    ? FormatValue(memberValue)
                    : ListItemsLoader.FormatValue(this, memberValue) as string);
            FormatValue(memberValue);
            // A limit of -1, the default, turns the check off. With MaxLength 5, "abcdef" has
            // length 6 and adds LengthExceed.
            if ((valueStr != null) && (MaxLength >= 0) && (valueStr.Length > MaxLength))
            {
                validationResult.AddLocalizableError(ValidationResultType.LengthExceed, "VAL_LENGTH_EXCEEDED", resourceManager ?? ValidationResources.ResourceManager,
                    entity, null, MemberName, MemberName, MaxLength);
            }
            if ((valueStr != null) && (MinLength >= 0) && (valueStr.Length < MinLength))
            {
                validationResult.AddLocalizableError(ValidationResultType.LengthInsufficient, "VAL_LENGTH_INSUFFICIENT", resourceManager ?? ValidationResources.ResourceManager,
                    entity, null, MemberName, MemberName, MinLength);
            }
            // Range checks need a non-empty IComparable value, so null skips them. The bounds are
            // converted to the member's target type before comparing and are formatted with
            // FormatValue for the message.
            var comparableValue = memberValue as IComparable;
            if ((comparableValue != null) && (MinValue != null) && (isEmpty == false) && (comparableValue.CompareTo(Convert.ChangeType(MinValue, TypeUtils.GetTargetType(MemberType))) < 0))
            {
                validationResult.AddLocalizableError(ValidationResultType.BelowMinValue, "VAL_MINIMUM_EXCEEDED",
                                                     resourceManager ?? ValidationResources.ResourceManager,
                                                     entity, null, MemberName, MemberName, FormatValue(MinValue));
            }
            if ((comparableValue != null) && (MaxValue != null) && (isEmpty == false) && (comparableValue.CompareTo(Convert.ChangeType(MaxValue, TypeUtils.GetTargetType(MemberType))) > 0))
            {
                validationResult.AddLocalizableError(ValidationResultType.AboveMaxValue, "VAL_MAXIMUM_EXCEEDED",
                                                     resourceManager ?? ValidationResources.ResourceManager,
                                                     entity, null, MemberName, MemberName, FormatValue(MaxValue));
            }
        }

        /// <summary>
        /// Captions and descriptions are looked up in the declaring type's assembly under its full
        /// name. For a Total member declared on Shop.Order, the caption key is
        /// "Shop.Order.Total.CAPTION".
        /// </summary>
        protected override string DefaultResourceBaseName
        {
            get { return declaringEntityType.FullName; }
        }

        protected override string DefaultCaptionResourceKey
        {
            get { return string.Format("{0}.{1}.CAPTION", declaringEntityType.FullName, MemberName); }
        }

        protected override string DefaultDescriptionResourceKey
        {
            get { return string.Format("{0}.{1}.DESCRIPTION", declaringEntityType.FullName, MemberName); }
        }

        protected override Assembly DefaultResourceAssembly
        {
            get { return declaringEntityType.Assembly; }
        }

        private void InitData()
        {
            // -1 marks layout positions and length limits as unset.
            EditMode = null;
            ColumnIndex = Row = Column = MaxLength = MinLength = -1;
            TextRows = 0;
            Visible = true;
        }

        /// <summary>
        /// Copies settings from custom metadata. The IsRequired copied here replaces the value
        /// derived from the member type.
        /// </summary>
        private void InitData(MemberUIMetadata customMetadata)
        {
            Row = customMetadata.Row;
            Column = customMetadata.Column;
            ColumnIndex = customMetadata.ColumnIndex;
            MaxLength = customMetadata.MaxLength;
            MinLength = customMetadata.MinLength;
            TextRows = customMetadata.TextRows;
            EditMode = customMetadata.EditMode;
            EmptyValue = customMetadata.EmptyValue;
            MinValue = customMetadata.MinValue;
            MaxValue = customMetadata.MaxValue;
            Visible = customMetadata.Visible;
            Format = customMetadata.Format;
            Formatter = customMetadata.Formatter;
            IsRequired = customMetadata.IsRequired;
            ListItemsLoader = customMetadata.ListItemsLoader;
        }

        /// <summary>
        /// Finds the property on the entity type, including non-public ones, or throws
        /// PropertyNotFoundException. The declaring type may be a base class of the entity type,
        /// and it is what the resource names use. A property with no set accessor, public or not,
        /// is marked read-only.
        /// </summary>
        protected virtual Type GetMemberType()
        {
            PropertyInfo propertyInfo = PropertyUtils.FindPropertyByPath(EntityMetadata.EntityType, memberName,
                                                                           BindingFlags.Instance | BindingFlags.Public |
                                                                           BindingFlags.NonPublic);
            if (propertyInfo == null)
                throw new PropertyNotFoundException(EntityMetadata.EntityType, memberName);
            declaringEntityType = propertyInfo.DeclaringType;
            if (propertyInfo.GetSetMethod() == null && propertyInfo.GetSetMethod(true) == null)
                isMemberReadOnly = true;
            return propertyInfo.PropertyType;
        }
    }
}
