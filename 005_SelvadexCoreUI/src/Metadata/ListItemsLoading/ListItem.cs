/*
 * Pairs a stored value with its display text for selection lists, and ToString returns the text so
 * list controls show the caption.
 */
using System;

namespace Selvadex.Core.UI.Metadata.ListItemsLoading
{
    public class ListItem : Object
    {
        public ListItem(object value, string text)
        {
            Value = value;
            Text = text;
        }

        public object Value { get; set; }

        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // Requires an exact type match, so an instance of a type derived from ListItem never
            // equals a plain ListItem.
            if (obj.GetType() != typeof (ListItem))
            {
                return false;
            }

            var itemObj = (ListItem) obj;
            // Value and Text both go through object.Equals, so boxed numbers must also agree in
            // type.
            return Equals(itemObj.Value, Value) && Equals(itemObj.Text, Text);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap around instead of throwing in a checked
                // context.
                return ((Value != null ? Value.GetHashCode() : 0)*397) ^ (Text != null ? Text.GetHashCode() : 0);
            }
        }
    }
}
