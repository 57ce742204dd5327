/*
 * Wraps a framework SoapServerMessage behind ISoapServerMessage, forwarding each read to the
 * wrapped message at call time. Replacing Message through the setter redirects all later reads.
 * CustomData is kept on the wrapper itself, so it survives such a replacement.
 */
using System;
using System.Web.Services.Protocols;

namespace Selvadex.Core.Web.Services
{
    public class SoapServerMessage : ISoapServerMessage
    {
        private System.Web.Services.Protocols.SoapServerMessage message;

        public SoapServerMessage(System.Web.Services.Protocols.SoapServerMessage message)
        {
            // A null message is stored as given, and every forwarding member then throws
            // NullReferenceException.
            this.message = message;
        }

        public System.Web.Services.Protocols.SoapServerMessage Message
        {
            get { return message; }
            set { message = value; }
        }

        public SoapMessageStage Stage
        {
            get { return message.Stage; }
        }

        public LogicalMethodInfo MethodInfo
        {
            get { return message.MethodInfo; }
        }

        public Exception Exception
        {
            get { return message.Exception; }
        }

        public object Server
        {
            get { return message.Server; }
        }

        public string Action
        {
            get { return message.Action; }
        }

        public object CustomData { get; set; }

        public object GetInParameterValue(int index)
        {
            return message.GetInParameterValue(index);
        }

        public object GetOutParameterValue(int index)
        {
            return message.GetOutParameterValue(index);
        }

        public object GetReturnValue()
        {
            return message.GetReturnValue();
        }
    }
}
