/*
 * Static holder for the IWscFactory. Reading it before it is set throws NotSupportedException.
 */
using System;

namespace Daltetec.ElRecept.Model.Wsc
{
    public class Wsc
    {
        private static IWscFactory wscFactory;

        public static IWscFactory WscFactory
        {
            get { if (wscFactory == null) { throw new NotSupportedException("WSC Factory not set."); } return wscFactory; }
            // Assigning null brings back the exception on the next read.
            set { wscFactory = value; }
        }
    }
}
