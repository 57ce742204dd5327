using System;

namespace Selvadex.Core.UI.Metadata.MaskProviders
{
    /// <summary>
    /// Interface for mask providers.
    /// </summary>
    public interface IMaskProvider
    {
        /// <summary>
        /// Creates the mask.
        /// </summary>
        /// <param name="formatProvider">The format provider.</param>
        /// <param name="memberUIMetadata">The member UI metadata.</param>
        /// <returns>Mask as string</returns>
        string CreateMask(IFormatProvider formatProvider, MemberUIMetadata memberUIMetadata);
    }
}
