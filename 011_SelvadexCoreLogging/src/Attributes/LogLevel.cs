/*
 * Five severity levels, with Warn an alias equal to Warning.
 */
namespace Selvadex.Core.Logging.Attributes
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Warn = Warning,
        Error,
        Fatal,
    }
}
