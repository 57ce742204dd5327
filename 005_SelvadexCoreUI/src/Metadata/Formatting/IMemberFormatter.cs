using System;

namespace Selvadex.Core.UI.Metadata.Formatting
{
    /// <summary>
    /// Allows parsing typed values from strings, complements standard <see cref="ICustomFormatter"/> interface.
    /// </summary>
    public interface IMemberFormatter : ICustomFormatter
    {
        /// <summary>
        /// Parses formatted string and returns its typed value or raises <see cref="FormatException"/> if string value could not be parsed.
        /// The method shall throw <see cref="ArgumentNullException"/> when target type reference or argument parameter null.
        /// </summary>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="format">The format.</param>
        /// <param name="arg">The argument.</param>
        /// <param name="formatProvider">The format provider.</param>
        /// <returns>
        /// Typed value.
        /// </returns>
        /// <exception cref="ArgumentNullException">Method shall throw <see cref="ArgumentNullException"/> when target type reference or argument parameter null.</exception>
        object Parse(Type targetType, string format, string arg, IFormatProvider formatProvider);
    }
}
