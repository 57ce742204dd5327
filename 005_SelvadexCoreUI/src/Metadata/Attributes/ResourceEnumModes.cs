using System;

namespace Selvadex.Core.UI.Metadata.Attributes
{
    /// <summary>
    /// Resource modes an enum value has texts for.
    /// </summary>
    [Flags]
    public enum ResourceEnumModes
    {
        Plural = 1,
        Short = 2
    }
}
