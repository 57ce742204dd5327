using Selvadex.Core.Assertion.Attributes;
using Selvadex.Core.Logging.Attributes;

namespace Selvadex.Core.UI.Mvvm.Web
{
    /// <summary>
    /// Aspect instances of the woven methods in this namespace; each class's static constructor
    /// initializes the ones of its methods.
    /// </summary>
    internal static class WovenAspects
    {
        internal static readonly AssertAttribute AssertAttribute_121 = new AssertAttribute();
        internal static readonly AssertAttribute AssertAttribute_122 = new AssertAttribute();
        internal static readonly AssertAttribute AssertAttribute_123 = new AssertAttribute();
        internal static readonly AssertAttribute AssertAttribute_124 = new AssertAttribute();
        internal static readonly AssertAttribute AssertAttribute_125 = new AssertAttribute();
        internal static readonly AssertAttribute AssertAttribute_126 = new AssertAttribute();
        internal static readonly AssertAttribute AssertAttribute_127 = new AssertAttribute();
        internal static readonly LogAttribute LogAttribute_128 = new LogAttribute();
    }
}
