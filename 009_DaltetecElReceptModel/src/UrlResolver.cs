/*
 * Static holder for the IUrlResolver instance. Reading it before it is set throws
 * NotSupportedException.
 */
using System;

namespace Daltetec.ElRecept.Model
{
    public static class UrlResolver
    {
        private static IUrlResolver instance;

        public static IUrlResolver Instance {
            get { if (instance is null) { throw new NotSupportedException("UrlResolver not set."); } return instance; }
            // Setting null puts the holder back into the throwing state.
            set { instance = value; }
        }
    }
}
