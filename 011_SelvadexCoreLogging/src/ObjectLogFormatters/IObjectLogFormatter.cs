/*
 * Turns one object into the text written to a log.
 */
namespace Selvadex.Core.Logging.ObjectLogFormatters
{
    public interface IObjectLogFormatter
    {
        string Log(object o);
    }
}
