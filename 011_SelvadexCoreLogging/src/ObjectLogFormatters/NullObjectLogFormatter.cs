/*
 * Writes "<NULL>" for any value, null or not.
 */
namespace Selvadex.Core.Logging.ObjectLogFormatters
{
    public class NullObjectLogFormatter : IObjectLogFormatter
    {
        #region IObjectLogFormatter Members

        public string Log(object o)
        {
            // The factory hands out this formatter for null values.
            return "<NULL>";
        }

        #endregion
    }
}
