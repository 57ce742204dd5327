/*
 * Base for per-parameter log markers; the default Log returns null.
 */
using System;

namespace Selvadex.Core.Logging.Attributes
{
    public abstract class ParamLogAttribute : Attribute
    {
        public virtual string Log(object o)
        {
            return null;
        }
    }
}
