/*
 * Supplies list items for a boolean member, using the integer item values 1 and 0 with captions,
 * plus a leading NullValue item when the member is not required. LoadItems and LoadObjects share
 * the null-item decision and the Ascending order. FormatValue turns a bool into the item value the
 * list shows. ParseValue turns the selected item value back into a bool or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    public class BoolItemsLoader : IListItemsLoader
    {
        public BoolItemsLoader() : this(bool.TrueString, bool.FalseString, true, true, true)
        {
        }

        public BoolItemsLoader(string trueText, string falseText) : this(trueText, falseText, true, true, true)
        {
        }

        public BoolItemsLoader(string trueText, string falseText, bool ascending) : this(trueText, falseText, ascending, true, true)
        {
        }

        public BoolItemsLoader(string trueText, string falseText, bool ascending, bool createItemsOnBuild, bool createItemsOnRefresh)
        {
            TrueText = trueText;
            FalseText = falseText;
            Ascending = ascending;
            CreateItemsOnBuild = createItemsOnBuild;
            CreateItemsOnRefresh = createItemsOnRefresh;
            // NullValue defaults to -1, outside the 1 and 0 used for true and false, so a null
            // selection cannot be mistaken for either.
            NullValue = -1;
            NullText = "-";
        }

        #region IListItemsLoader Members

        [Log]
        public IList<ListItem> LoadItems(MemberUIMetadata memberUIMetadata)
        {
            var listItems = new List<ListItem>();
            if (IsNullItemNedded(memberUIMetadata))
            {
                listItems.Add(new ListItem(NullValue, NullText));
            }
            // Ascending true lists True (1) before False (0); false reverses the two.
            if (Ascending)
            {
                listItems.Add(new ListItem(1, TrueText));
                listItems.Add(new ListItem(0, FalseText));
            }
            else
            {
                listItems.Add(new ListItem(0, FalseText));
                listItems.Add(new ListItem(1, TrueText));
            }
            return listItems;
        }

        [Log]
        public IEnumerable LoadObjects(MemberUIMetadata memberUIMetadata)
        {
            // Unlike LoadItems, the true and false entries here are raw bool objects, while the
            // null entry stays a ListItem carrying NullValue and NullText.
            var objects = new ArrayList();
            if (IsNullItemNedded(memberUIMetadata))
            {
                objects.Add(new ListItem(NullValue, NullText));
            }
            if (Ascending)
            {
                objects.Add(true);
                objects.Add(false);
            }
            else
            {
                objects.Add(false);
                objects.Add(true);
            }
            return objects;
        }

        /// <summary>
        /// Null gives NullValue; true and false give the item values 1 and 0.
        /// </summary>
        public virtual object FormatValue(MemberUIMetadata memberUIMetadata, object value)
        {
            if (value == null)
            {
                return NullValue;
            }
            // Convert.ToBoolean accepts bools, numbers and the strings "True"/"False" in any case;
            // for example 5 gives 1 and "false" gives 0, while the string "1" throws
            // FormatException.
            return Convert.ToBoolean(value) ? 1 : 0;
        }

        /// <summary>
        /// Null, "" or the text of NullValue give null; any other item value gives its bool (1 true, 0 false).
        /// </summary>
        public virtual object ParseValue(MemberUIMetadata memberUIMetadata, object value)
        {
            // The ToString comparison lets a text form of the value match, so with the default
            // NullValue both -1 and "-1" give null.
            if (value == null || value.Equals(string.Empty) || Equals(value, NullValue) || value.Equals(NullValue?.ToString()))
            {
                return null;
            }
            // Any integer other than 0 reads as true, so "1" and 5 both give true; a non-numeric
            // string such as "True" throws FormatException from Convert.ToInt32.
            return Convert.ToInt32(value, CultureInfo.InvariantCulture) != 0;
        }

        #endregion

        protected virtual bool IsNullItemNedded(MemberUIMetadata memberUIMetadata)
        {
            // A null item is offered only for members not marked required; memberUIMetadata must
            // not be null here.
            return !memberUIMetadata.IsRequired;
        }

        public string TrueText { get; set; }

        public string FalseText { get; set; }

        public bool CreateItemsOnBuild { get; set; }

        public bool CreateItemsOnRefresh { get; set; }

        public object NullValue { get; set; }

        public string NullText { get; set; }

        public bool ActionOnSelection { get; set; }

        public bool Ascending { get; set; }
    }
}
