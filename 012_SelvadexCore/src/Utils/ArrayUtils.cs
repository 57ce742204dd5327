/*
 * Static helpers that compare arrays and sequences, print collections, and treat null sequences as
 * empty. Equals compares arrays position by position, CollectionEquals compares any two
 * enumerables in order, and UnorderedCollectionEquals compares them as multisets. The Print
 * overloads build comma-separated text, and FindNextOrderAvailable returns the smallest positive
 * order number not yet used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Selvadex.Core.Utils
{
    public static class ArrayUtils
    {
        /// <summary>
        /// Two nulls count as equal and one null as unequal; otherwise lengths must match and each
        /// pair at the same index must pass object.Equals. GetValue(int) works only on
        /// one-dimensional arrays.
        /// </summary>
        public static bool Equals(Array a1, Array a2)
        {
            if (a1 == null && a2 == null)
                return true;

            if (a1 == null || a2 == null)
                return false;

            if (a1.Length != a2.Length)
                return false;

            for (int i = 0; i < a1.Length; i++)
            {
                if (!object.Equals(a1.GetValue(i), a2.GetValue(i)))
                    return false;
            }

            return true;
        }

        public static bool Equals(Array a1, Array a2, IEqualityComparer comparer)
        {
            if (a1 == null && a2 == null)
                return true;

            if (a1 == null || a2 == null)
                return false;

            if (a1.Length != a2.Length)
                return false;

            for (int i = 0; i < a1.Length; i++)
            {
                // The comparer must not be null; it is called only when both arrays are present
                // and of equal length.
                if (!comparer.Equals(a1.GetValue(i), a2.GetValue(i)))
                    return false;
            }

            return true;
        }

        public static bool CollectionEquals(IEnumerable a1, IEnumerable a2)
        {
            if (ReferenceEquals(a1, a2))
                return true;

            if (a1 == null || a2 == null)
                return false;

            IEnumerator e1 = a1.GetEnumerator();
            IEnumerator e2 = a2.GetEnumerator();

            bool e1HasNext = e1.MoveNext();
            bool e2HasNext = e2.MoveNext();

            while (e1HasNext && e2HasNext)
            {
                if (!object.Equals(e1.Current, e2.Current))
                    return false;

                e1HasNext = e1.MoveNext();
                e2HasNext = e2.MoveNext();
            }

            // The loop stops at the first mismatch or when either side runs out, and the result is
            // true only if both ran out together, so [1,2] against [1,2,3] gives false.
            return e1HasNext == e2HasNext;
        }

        public static bool CollectionEquals(IEnumerable a1, IEnumerable a2, IEqualityComparer comparer)
        {
            if (ReferenceEquals(a1, a2))
                return true;

            if (a1 == null || a2 == null)
                return false;

            IEnumerator e1 = a1.GetEnumerator();
            IEnumerator e2 = a2.GetEnumerator();

            bool e1HasNext = e1.MoveNext();
            bool e2HasNext = e2.MoveNext();

            while (e1HasNext && e2HasNext)
            {
                if (!comparer.Equals(e1.Current, e2.Current))
                    return false;

                e1HasNext = e1.MoveNext();
                e2HasNext = e2.MoveNext();
            }

            return e1HasNext == e2HasNext;
        }

        public static bool UnorderedCollectionEquals<T>(IEnumerable<T> a1, IEnumerable<T> a2)
        {
            if (ReferenceEquals(a1, a2))
                return true;

            if (a1 == null || a2 == null || a1.Count() != a2.Count())
                return false;

            // Each element must occur equally often in both sequences: [1,1,2] against [1,2,2]
            // passes the count test but fails on 1, found twice against once. Both sequences are
            // enumerated many times, so they must be re-enumerable, and the cost grows with the
            // square of the length.
            return a1.All(i => a1.Count(x => EqualityComparer<T>.Default.Equals(x, i)) == a2.Count(x => EqualityComparer<T>.Default.Equals(x, i)));
        }

        public static string Print(this ICollection a)
        {
            if (a == null)
                return "<NULL>";

            StringBuilder sb = new StringBuilder("[");

            foreach (object o in a)
            {
                // The opening bracket sets the length to 1, so a separator is added only after
                // something was written; an element that prints as empty text means the next
                // element gets no leading separator.
                if (sb.Length > 1)
                    sb.Append(", ");

                sb.Append(o);
            }

            sb.Append("]");

            return sb.ToString();
        }

        public static string Print(this ICollection a, ObjectPrintHandler printProcedure)
        {
            if (a == null)
                return "<NULL>";

            StringBuilder sb = new StringBuilder("[");

            foreach (object o in a)
            {
                if (sb.Length > 1)
                    sb.Append(", ");

                sb.Append(printProcedure(o));
            }

            sb.Append("]");

            return sb.ToString();
        }

        public static string Print(this ICollection a, bool forParameters, ObjectPrintHandler printProcedure)
        {
            // With forParameters the output is a bare "1, 2" and null gives an empty string;
            // otherwise it is "[1, 2]" and null gives "<NULL>".
            if (a == null)
                return forParameters ? "" : "<NULL>";

            StringBuilder sb = new StringBuilder();

            foreach (object o in a)
            {
                if (sb.Length > 0)
                    sb.Append(", ");

                sb.Append(printProcedure(o));
            }

            if (!forParameters)
            {
                sb.Insert(0, "[");
                sb.Append("]");
            }

            return sb.ToString();
        }

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> e)
        {
            // Any stops at the first element, so at most one item is read.
            return e == null || !e.Any();
        }

        public static IEnumerable NullToEmpty(this IEnumerable e)
        {
            // Each call on null returns a new empty array, so the result can be iterated without a
            // null check.
            return e == null ? new object[] { } : e;
        }

        public static IEnumerable<T> NullToEmpty<T>(this IEnumerable<T> e)
        {
            return e == null ? new T[] { } : e;
        }

        public static T[] NullToEmpty<T>(this T[] e)
        {
            return e == null ? new T[] { } : e;
        }

        public static bool IsIn<T>(this T value, params T[] array)
        {
            // An explicit null array makes Any throw ArgumentNullException.
            return array.Any(v => Equals(v, value));
        }

        public static int FindNextOrderAvailable<T>(this IEnumerable<T> e, Func<T, int> orderFunc)
        {
            if (e == null)
                return 1;

            int order = 1;
            // Sorting lets one pass find the first gap: orders 3,1,2,5 raise the candidate through
            // 1, 2 and 3 to 4, then 5 exceeds it and ends the loop, giving 4. Values below the
            // candidate, such as 0 or repeats, are skipped, and null gives 1.
            foreach (T t in e.OrderBy(orderFunc))
            {
                int current = orderFunc(t);
                if (current < order)
                    continue;
                if (current > order)
                    break;

                order++;
            }

            return order;
        }
    }
}
