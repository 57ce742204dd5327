/*
 * Converts enum values to display captions and descriptions and back, using
 * EnumUIMetadataAttribute or ResourceEnumUIMetadataAttribute marks on the enum fields. For each
 * enum type the marks are read once into a static cache shared by all instances and threads.
 * Format and GetDescription turn the argument into the enum type, look up the value's name in the
 * cache, and fall back to Enum.Format when the value has no mark. Parse matches text against
 * captions first and then falls back to Enum.Parse. Before each caption or description read, this
 * formatter's ResourceMode is set on the shared cached entry.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.UI.Metadata.Attributes;
using Selvadex.Core.Utils;

namespace Selvadex.Core.UI.Metadata.Formatting
{
    [Serializable]
    public class EnumFormatter : IMemberFormatter
    {
        /// <summary>
        /// Keyed by enum type. The value is null when no field of that enum carries a mark, and
        /// callers then skip the caption lookup.
        /// </summary>
        private static readonly
            IDictionary<Type, IDictionary<String, EnumUIMetadata>> uiMetadataMap;

        private Type enumType;

        public EnumFormatter(Type enumType)
        {
            this.enumType = enumType;
        }

        public EnumFormatter(Type enumType, string resourceMode)
        {
            this.enumType = enumType;
            ResourceMode = resourceMode;
        }

        static EnumFormatter()
        {
            uiMetadataMap = new Dictionary<Type, IDictionary<String, EnumUIMetadata>>();
        }

        public String ResourceMode { get; set; }

        public Type EnumType
        {
            [DebuggerStepThrough]
            get { return enumType; }
        }

        /// <summary>
        /// These static helpers build a new formatter for the target type of T and the given
        /// resource mode on every call.
        /// </summary>
        public static String FormatValue<T>(String format, T arg, String resourceMode = null,
                                            IFormatProvider formatProvider = null)
        {
            var formatter = new EnumFormatter(TypeUtils.GetTargetType(typeof (T)))
                                {
                                    ResourceMode = resourceMode
                                };
            return formatter.Format(format, arg, formatProvider);
        }

        public static String GetDescription<T>(String format, T arg, String resourceMode = null)
        {
            var formatter = new EnumFormatter(TypeUtils.GetTargetType(typeof (T)))
                                {
                                    ResourceMode = resourceMode
                                };
            return formatter.GetDescription(format, arg);
        }

        #region IMemberFormatter  Members

        [Assert]
        public String Format([NoAssert] String format, [NoAssert] Object arg, [NoAssert] IFormatProvider formatProvider)
        {
            if (arg == null)
            {
                return null;
            }
            var sarg = arg as String;
            // A string argument is read by Enum.Parse as a member name or as number text. Anything
            // else is converted from its integral value by Enum.ToObject, so arg ends up typed as
            // the enum.
            if (sarg != null)
            {
                arg = Enum.Parse(EnumType, sarg);
            }
            else
            {
                arg = Enum.ToObject(EnumType, arg);
            }
            // Entries are only ever added, never removed or replaced, so the read below
            // finds the key.
            IDictionary<String, EnumUIMetadata> uiMetadata;
            lock (uiMetadataMap)
            {
                if (!uiMetadataMap.ContainsKey(arg.GetType()))
                {
                    uiMetadataMap.Add(arg.GetType(), EnumFormatter.GetEnumUIMetadata(arg.GetType()));
                }
                uiMetadata = uiMetadataMap[arg.GetType()];
            }
            EnumUIMetadata enumUIMetadata = null;
            // GetName returns null for a value with no single named member, such as combined
            // flags, and such values fall back to Enum.Format. Example: in a [Flags] enum with A =
            // 1 and B = 2, the value 3 has no name and formats as "A, B" under "G".
            var name = Enum.GetName(arg.GetType(), arg);
            if (uiMetadata != null && name != null)
            {
                uiMetadata.TryGetValue(name, out enumUIMetadata);
            }
            if (enumUIMetadata == null)
            {
                return Enum.Format(arg.GetType(), arg, String.IsNullOrEmpty(format) ? "G" : format);
            }
            else
            {
                // The cached entry is shared by formatters with different ResourceMode values.
                // Setting the mode and reading Caption therefore happen under one lock on that
                // entry, so another thread's mode cannot be applied between the two steps.
                lock (enumUIMetadata)
                {
                    enumUIMetadata.ResourceMode = ResourceMode;
                    return enumUIMetadata.Caption;
                }
            }
        }

        [Assert]
        public String GetDescription([NoAssert] String format, [NoAssert] Object arg)
        {
            if (arg == null)
            {
                return null;
            }
            // Unlike Format, this method does not parse a string argument by name, because
            // Enum.ToObject accepts only integral or enum values.
            arg = Enum.ToObject(EnumType, arg);
            IDictionary<String, EnumUIMetadata> uiMetadata;
            lock (uiMetadataMap)
            {
                if (!uiMetadataMap.ContainsKey(arg.GetType()))
                {
                    uiMetadataMap.Add(arg.GetType(), EnumFormatter.GetEnumUIMetadata(arg.GetType()));
                }
                uiMetadata = uiMetadataMap[arg.GetType()];
            }
            EnumUIMetadata enumUIMetadata = null;
            var name = Enum.GetName(arg.GetType(), arg);
            if (uiMetadata != null && name != null)
            {
                uiMetadata.TryGetValue(name, out enumUIMetadata);
            }
            if (enumUIMetadata == null)
            {
                return Enum.Format(arg.GetType(), arg, String.IsNullOrEmpty(format) ? "G" : format);
            }
            lock (enumUIMetadata)
            {
                enumUIMetadata.ResourceMode = ResourceMode;
                return enumUIMetadata.Description;
            }
        }

        public Object Parse(Type targetType, String format, String arg, IFormatProvider formatProvider)
        {
            // targetType must be exactly this formatter's EnumType, so a nullable enum type is
            // rejected.
            if (targetType != EnumType)
                throw new ArgumentException("TargetType parameter must match EnumType property.", "targetType");
            if (String.IsNullOrWhiteSpace(arg))
            {
                return null;
            }
            IDictionary<String, EnumUIMetadata> metadata;
            lock (uiMetadataMap)
            {
                if (!uiMetadataMap.ContainsKey(targetType))
                {
                    uiMetadataMap.Add(targetType, EnumFormatter.GetEnumUIMetadata(targetType));
                }
                metadata = uiMetadataMap[targetType];
            }
            String result = null;
            if (metadata != null)
            {
                // Reverse lookup: the first cached entry whose caption, under this formatter's
                // ResourceMode, exactly equals the text gives the member name. Example: if Active
                // has the caption "Enabled", parsing "Enabled" returns Active. Text with no
                // caption match, such as "2", goes to Enum.Parse as a name or number.
                result = metadata.FirstOrDefault(x =>
                                                     {
                                                         lock (x.Value)
                                                         {
                                                             x.Value.ResourceMode = ResourceMode;
                                                             return x.Value.Caption == arg;
                                                         }
                                                     }).Key;
            }
            if (result != null)
            {
                return Enum.Parse(targetType, result);
            }
            return Enum.Parse(targetType, arg);
        }

        #endregion

        /// <summary>
        /// Builds the name-to-metadata map for one enum. A field's EnumUIMetadataAttribute takes
        /// precedence over its ResourceEnumUIMetadataAttribute, and fields with neither are left
        /// out. An enum with no marked fields yields null instead of an empty map.
        /// </summary>
        private static IDictionary<String, EnumUIMetadata> GetEnumUIMetadata(Type enumType)
        {
            IDictionary<string, EnumUIMetadata> uiMetadata = new Dictionary<string, EnumUIMetadata>();
            foreach (String enumValueName in Enum.GetNames(enumType))
            {
                IEnumUIMetadataAttribute attrs =
                    EnumUIMetadataAttribute.GetAttribute(enumType, enumValueName)
                    ?? (IEnumUIMetadataAttribute) ResourceEnumUIMetadataAttribute.GetAttribute(enumType, enumValueName);
                if (attrs != null)
                {
                    uiMetadata.Add(enumValueName, attrs.CreateUIMetadata(enumType, enumValueName));
                }
            }
            return uiMetadata.Count == 0 ? null : uiMetadata;
        }
    }
}
