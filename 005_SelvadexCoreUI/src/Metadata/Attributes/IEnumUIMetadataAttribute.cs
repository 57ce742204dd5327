using System;
using Selvadex.Core.Logging;

namespace Selvadex.Core.UI.Metadata.Attributes
{
    /// <summary>
    /// Builds Enum UI metadata.
    /// </summary>
    public interface IEnumUIMetadataAttribute
    {
        /// <summary>
        /// Creates the UI metadata.
        /// </summary>
        /// <param name="enumType">Type of the enum.</param>
        /// <param name="enumValueName">Name of the enum value.</param>
        /// <returns></returns>
        EnumUIMetadata CreateUIMetadata(Type enumType, string enumValueName);
    }
}
