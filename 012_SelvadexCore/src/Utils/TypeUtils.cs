/*
 * Helpers for Nullable<T>: IsNullableType tests for a Nullable<> type, and GetTargetType unwraps
 * it, so int? becomes int while other types pass through unchanged.
 */
using System;
using System.Reflection;

namespace Selvadex.Core.Utils
{
    public static class TypeUtils
    {
        public static Type GetTargetType(this Type memberType)
        {
            return memberType.IsNullableType() ? memberType.GetGenericArguments()[0] : memberType;
        }

        public static bool IsNullableType(this Type memberType)
        {
            return memberType.IsGenericType && memberType.GetGenericTypeDefinition() == typeof(Nullable<>);
        }
    }
}
