using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.Logging.ObjectLogFormatters
{
    /// <summary>
    /// Provides a <see cref="IObjectLogFormatter"/> that can use a custom formatter
    /// to convert a specific .NET type into a suitable form for a structured log
    /// message.
    /// </summary>
    public class CustomAttributeLogFormatter : IObjectLogFormatter
    {
        public ParamLogAttribute Attribute { get; set; }

        public string Log(object o)
        {
            // Attribute must be set before Log, otherwise this throws NullReferenceException. The
            // factory sets it just before returning this formatter.
            return Attribute.Log(o);
        }
    }
}
