namespace Selvadex.Core.Logging.Attributes
{
    public enum LogLevel
    {
        Debug,
        Info,
        Warning,
        Error,
        Fatal,
    }
}
