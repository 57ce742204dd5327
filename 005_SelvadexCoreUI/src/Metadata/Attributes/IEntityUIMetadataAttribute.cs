using System;
using System.Linq;
using Selvadex.Core.Logging;

namespace Selvadex.Core.UI.Metadata.Attributes
{
    /// <summary>
    /// Builds Entity metadata from a target type and an <see cref="IEntityUIMetadataAttribute"/> instance.
    /// </summary>
    public interface IEntityUIMetadataAttribute
    {
        /// <summary>
        /// Builds the specified target type.
        /// </summary>
        /// <param name="targetType">Type of the target.</param>
        /// <exception cref="ArgumentNullException">Thrown when target type null.</exception>
        /// <returns>Entity metadata.</returns>
        EntityUIMetadata CreateMetadata(Type targetType);
    }
}
