using System.Collections;
using System.Linq;

namespace Selvadex.Core.Logging.ObjectLogFormatters
{
    /// <summary>
    /// Converts an <see cref="IEnumerable"/> to its string representation.
    /// </summary>
    public class EnumerableLogFormatter: DefaultObjectLogFormatter
    {
        protected override string DoLog(object obj)
        {
             // Enumerates the whole sequence once just to count it. Only the count is logged.
             int count = ((IEnumerable)obj).Cast<object>().Count();
             return string.Format("{0} items", count);
        }
    }
}
