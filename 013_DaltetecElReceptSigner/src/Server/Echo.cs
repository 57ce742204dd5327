/*
 * WebSocket behavior that answers three fixed probe messages. A bare hello gets the text OK, a
 * quoted "hello" gets an object with hello set to OK, and a quoted "version" gets the assembly
 * version. Any other message throws.
 */
using Selvadex.Core.Logging.Attributes;
using Daltetec.ElRecept.Signer.Business;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Daltetec.ElRecept.Signer.Server
{
    public class Echo : WebSocketBehavior
    {
        [Log]
        protected override void OnMessage(MessageEventArgs e)
        {
            base.OnMessage(e);

            if (e.Data == "hello")
            {
                this.Send("OK");
            }
            else if (e.Data == "\"hello\"")
            {
                this.SendObject(new { hello = "OK" });
            }
            else if (e.Data == "\"version\"")
            {
                this.SendObject(new { version = this.GetType().Assembly.GetName().Version.ToString(3) });
            }
            else
            {
                throw new System.ApplicationException("Unknown request command: " + e.Data);
            }
        }
    }
}
