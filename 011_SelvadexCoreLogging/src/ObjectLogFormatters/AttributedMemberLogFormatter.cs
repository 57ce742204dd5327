using System.Reflection;

namespace Selvadex.Core.Logging.ObjectLogFormatters
{
    /// <summary>
    /// Provides a <see cref="IObjectLogFormatter"/> that uses the value of an
    /// attribute-marked property to convert a specific .NET type into a suitable
    /// form for a structured log message.
    /// </summary>
    public class AttributedMemberLogFormatter : IObjectLogFormatter
    {
        private readonly PropertyInfo printMember;

        public AttributedMemberLogFormatter(PropertyInfo printMember)
        {
            this.printMember = printMember;
        }

        public string Log(object o)
        {
            // o must be an instance of the property's declaring type. The factory creates this
            // formatter only for non-null values.
            object value = printMember.GetValue(o, null);
            // A null property value logs as "<NULL>".
            return value != null ? value.ToString() : "<NULL>";
        }
    }
}
