/*
 * Builds selection-list items for an enum-typed member, taking the enum from the configured
 * EnumType or else from the member's own type, with array types reduced to their element type.
 * Captions come from per-value UI metadata attributes, cached once per enum type in a static,
 * lock-guarded map shared by all instances, and otherwise from the enum name. DoLoadItems does the
 * work for both LoadItems and LoadObjects: it decides whether to prepend a null item, adds one
 * item per enum value, then reverses or sorts the items by caption. The null value is instance
 * state that IsNullItemNedded may reset on each load, and FormatValue, ParseValue and
 * CreateListItem read it afterwards through GetNullValue.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    [Serializable]
    public class EnumItemsLoader : IListItemsLoader
    {
        /// <summary>
        /// Keyed by enum type. A stored value is null when the enum has no metadata attributes at
        /// all, and entries are never removed.
        /// </summary>
        private static readonly IDictionary<Type, IDictionary<object, EnumUIMetadata>> uiMetadataMap;
        private readonly Type enumType;
        /// <summary>
        /// Set once NullValue is assigned. From then on, IsNullItemNedded stops overwriting
        /// nullValue and GetNullValue ignores the member's EmptyValue.
        /// </summary>
        private bool nullValueSpecified;
        protected object nullValue;

        public EnumItemsLoader() : this(null, true, true)
        {
        }

        public EnumItemsLoader(Type enumType) : this(enumType, true, true)
        {
        }

        public EnumItemsLoader(Type enumType, bool createItemsOnBuild, bool createItemsOnRefresh)
        {
            this.enumType = enumType;
            CreateItemsOnBuild = createItemsOnBuild;
            CreateItemsOnRefresh = createItemsOnRefresh;
            // Default null value before any load; a load may replace it unless NullValue was set
            // explicitly.
            nullValue = -1;
            NullText = "-";
        }

        static EnumItemsLoader()
        {
            uiMetadataMap = new Dictionary<Type, IDictionary<object, EnumUIMetadata>>();
        }

        #region Properties

        public Type EnumType
        {
            [DebuggerStepThrough]
            get { return enumType; }
        }

        public bool SortByName { get; set; }

        public bool SortReverse { get; set; }

        public bool CreateItemsOnBuild { get; set; }

        public bool CreateItemsOnRefresh { get; set; }

        public object NullValue
        {
            get { return nullValue; }
            set
            {
                nullValue = value;
                nullValueSpecified = true;
            }
        }

        public string NullText { get; set; }

        public bool ActionOnSelection { get; set; }

        #endregion

        [Log]
        public virtual IList<ListItem> LoadItems(MemberUIMetadata memberUIMetadata)
        {
            // -1 is the fallback null value used when the member has no EmptyValue.
            return DoLoadItems(memberUIMetadata, -1);
        }

        [Log]
        public virtual IEnumerable LoadObjects(MemberUIMetadata memberUIMetadata)
        {
            // Passing null as the fallback makes GetNullValue return null for members without an
            // EmptyValue, which the loop below relies on.
            IList<ListItem> items = DoLoadItems(memberUIMetadata, null);
            var result = new ArrayList();
            foreach (ListItem item in items)
            {
                // == on object compares references. With no EmptyValue both sides are null, so the
                // null item is kept whole as a ListItem while each enum item is unwrapped to its
                // bare value.
                if (item.Value ==
                    GetNullValue(memberUIMetadata))
                {
                    result.Add(item);
                }
                else
                {
                    result.Add(item.Value);
                }
            }
            return result;
        }

        public virtual object FormatValue(MemberUIMetadata memberUIMetadata, object value)
        {
            if (value != null)
            {
                return value;
            }
            return GetNullValue(memberUIMetadata);
        }

        public virtual object ParseValue(MemberUIMetadata memberUIMetadata, object value)
        {
            // Only a string form of the null value matches here, e.g. "-1" with the default, and
            // empty text also means no selection.
            if (value == null || value.Equals(GetNullValue(memberUIMetadata)?.ToString()) ||
                value.Equals(string.Empty))
            {
                return null;
            }
            
            // Enum.Parse accepts a value name or a number in text, case-sensitively; an unknown
            // name throws ArgumentException.
            return Enum.Parse(GetTargetEnumType(EnumType ?? memberUIMetadata.MemberType), value.ToString());
        }

        protected virtual IList<ListItem> DoLoadItems(MemberUIMetadata memberUIMetadata, object alternateNullValue)
        {
            Type enumerationType = GetTargetEnumType(this.EnumType ?? memberUIMetadata.MemberType);
            IDictionary<object, EnumUIMetadata> enumUIMetadataMap;
            // The check and the add sit under one lock, so two threads loading the same enum build
            // its metadata once and read the same entry.
            lock (uiMetadataMap)
            {
                if (!uiMetadataMap.ContainsKey(enumerationType))
                {
                    uiMetadataMap.Add(enumerationType, GetEnumUIMetadata(enumerationType));
                }
                enumUIMetadataMap = uiMetadataMap[enumerationType];
            }
            var items = new List<ListItem>();
            // This must run before GetNullValue below, since it may rewrite nullValue from
            // EmptyValue or alternateNullValue.
            if (IsNullItemNedded(memberUIMetadata, alternateNullValue))
            {
                items.Add(new ListItem(GetNullValue(memberUIMetadata), NullText));
            }

            // This is the insertion point just after any null item (index 0 or 1). In reverse mode
            // each new enum item goes before the previous ones while the null item stays first;
            // for values A, B, C the list becomes null, C, B, A.
            int indexInserted = items.Count;
            foreach (object dataValue in Enum.GetValues(enumerationType))
            {
                EnumUIMetadata enumUIMetadata = null;
                if (enumUIMetadataMap != null)
                {
                    enumUIMetadataMap.TryGetValue(dataValue, out enumUIMetadata);
                }
                var listItem = CreateListItem(dataValue, enumerationType, enumUIMetadata, memberUIMetadata);
                // CreateListItem returns null for the value serving as null or empty, and that
                // value is left out so it does not appear twice.
                if (listItem != null)
                {
                    if (SortReverse)
                    {
                        items.Insert(indexInserted, listItem);
                    }
                    else
                    {
                        items.Add(listItem);
                    }
                }
            }

            if (SortByName)
            {
                // The sort covers the whole list, null item included, comparing captions in the
                // current culture; List.Sort is not stable, so items with equal captions may swap.
                items.Sort(OnItemsSorting);
            }

            return items;
        }

        protected virtual object GetNullValue(MemberUIMetadata memberUIMetadata)
        {
            // Resolution order: an explicitly set NullValue or a missing member wins, then the
            // member's EmptyValue, then the field as last written by IsNullItemNedded.
            if (memberUIMetadata == null || nullValueSpecified)
            {
                return NullValue;
            }
            if (memberUIMetadata.EmptyValue != null)
            {
                return memberUIMetadata.EmptyValue;
            }
            return NullValue;
        }

        protected virtual ListItem CreateListItem(object enumValue, Type _enumType, EnumUIMetadata enumMetadata,
                                                  MemberUIMetadata memberMetadata)
        {
            // object.Equals also compares types, so the default int -1 never matches a boxed enum
            // value; only a null value of the enum's own type excludes an item.
            if (object.Equals(enumValue, GetNullValue(memberMetadata)) || object.Equals(enumValue, memberMetadata?.EmptyValue))
            {
                return null;
            }

            if (enumMetadata == null)
            {
                // Without metadata the caption is the enum's "G" format: its name, a comma list
                // for flag combinations, or the number if no name matches.
                return new ListItem(enumValue, Enum.Format(_enumType, enumValue, "G"));
            }
            if (memberMetadata == null)
            {
                return new ListItem(enumValue, enumMetadata.Caption);
            }
            // The member's ResourceMode chooses how the caption is resolved.
            return new ListItem(enumValue, enumMetadata.GetCaption(memberMetadata.ResourceMode));
        }

        protected virtual bool IsNullItemNedded(MemberUIMetadata memberUIMetadata, object alternateNullValue = null)
        {
            // A null item is needed for reference and nullable member types, or for any member
            // with an EmptyValue; a missing member gets none.
            var result = memberUIMetadata != null
                         && (!memberUIMetadata.MemberType.IsValueType
                             || memberUIMetadata.MemberType.IsNullableType()
                             || memberUIMetadata.EmptyValue != null);
            // As a side effect, unless NullValue was set explicitly, every call overwrites
            // nullValue; with no EmptyValue it becomes -1 from LoadItems or null from LoadObjects.
            if (memberUIMetadata != null && !nullValueSpecified)
            {
                nullValue = memberUIMetadata.EmptyValue ?? alternateNullValue;
            }
            return result;
        }

        protected Type GetTargetEnumType(Type memberType)
        {
            // An array member loads items for its element type.
            if (memberType.IsArray)
            {
                return memberType.GetElementType().GetTargetType();
            }
            return memberType.GetTargetType();
        }

        protected virtual int OnItemsSorting(ListItem a, ListItem b)
        {
            // Multiplying by -1 turns the ascending culture comparison into a descending one when
            // SortReverse is set.
            return string.Compare(a.Text, b.Text, StringComparison.CurrentCulture) * (SortReverse ? -1 : 1);
        }

        private static IDictionary<object, EnumUIMetadata> GetEnumUIMetadata(Type enumType)
        {
            IDictionary<object, EnumUIMetadata> enumUIMetadataMap = new Dictionary<object, EnumUIMetadata>();

            foreach (object dataValue in Enum.GetValues(enumType))
            {
                string dataName = Enum.GetName(enumType, dataValue);
                IEnumUIMetadataAttribute enumUIMetadataAttribute =
                    EnumUIMetadataAttribute.GetAttribute(enumType, dataName);
                // EnumUIMetadataAttribute takes precedence, and ResourceEnumUIMetadataAttribute is
                // tried only for values without it.
                if (enumUIMetadataAttribute == null)
                {
                    enumUIMetadataAttribute = ResourceEnumUIMetadataAttribute.GetAttribute(enumType, dataName);
                }

                if (enumUIMetadataAttribute != null)
                {
                    enumUIMetadataMap.Add(dataValue, enumUIMetadataAttribute.CreateUIMetadata(enumType, dataName));
                }
            }

            // Returning null lets DoLoadItems skip dictionary lookups and use enum names for every
            // value.
            if (enumUIMetadataMap.Count == 0)
            {
                return null;
            }

            return enumUIMetadataMap;
        }
    }
}
