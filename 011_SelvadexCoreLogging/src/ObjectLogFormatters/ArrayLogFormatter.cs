/*
 * Summarizes a collection for a log message: above five items only the count is written, otherwise
 * each element is formatted by whatever formatter the factory picks for it.
 */
using System.Collections;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.Utils;

namespace Selvadex.Core.Logging.ObjectLogFormatters
{
    /// <summary>
    /// Converts an array to its string representation.
    /// </summary>
    public class ArrayLogFormatter : DefaultObjectLogFormatter
    {
        protected override string DoLog(object obj)
        {
            ICollection c = (ICollection)obj;
            // Example: seven items give "7 items"; five or fewer are listed.
            if (c.Count > 5)
            {
                return string.Format("{0} items", c.Count);
            }
            else
            {
                return ArrayUtils.Print((ICollection)obj,
                                 o => ObjectLogFormatterFactory.GetLogFormatter(
                                          new LoggingAspect.ParameterData(-1, o)).Log(o));
            }
        }
    }
}
