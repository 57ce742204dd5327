using Selvadex.Core.Utils;
using WebSocketSharp;
using Selvadex.Core.Logging.ObjectLogFormatters;
using System;

namespace Daltetec.ElRecept.Signer.Logging
{
    /// <summary>
    /// Lógovací formátovač, potomek <see cref="IObjectLogFormatter"/>.
    /// Formátuje objekty třídy <see cref="MessageEventArgs"/>.
    /// </summary>
    public class MessageEventLogFormatter : IObjectLogFormatter
    {
        /// <summary>
        /// Vráti reťazcovú reprezentáciu objektu MessageEventArgs.
        /// </summary>
        /// <param name="o">Formátovaný objekt.</param>
        public String Log(Object o)
        {

            MessageEventArgs message = (MessageEventArgs)o;

            return message.Data;
        }

    }
}
