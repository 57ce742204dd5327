/*
 * WebSocket behavior that serves signing requests. It first answers the same probe messages as the
 * echo service. Anything else is parsed as a RequestData JSON object and routed by its Command to
 * the SignatureManager created for this instance. Key generation answers on the receiving thread,
 * while the three signing commands run on the WPF dispatcher. A connection whose latest message
 * reached command handling shuts the whole application down when it closes.
 */
using System.Windows.Threading;
using Selvadex.Core;
using Selvadex.Core.Logging.Attributes;
using Daltetec.ElRecept.Business.Signer.Model;
using Daltetec.ElRecept.Signer.Business;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Daltetec.ElRecept.Signer.Server
{
    public class Sign : WebSocketBehavior
    {
        private readonly SignatureManager signatureManager;
        /// <summary>
        /// Decides whether closing this connection ends the application, and every incoming message
        /// sets it again.
        /// </summary>
        private bool exitOnClose = false;

        [Log(LoggingStages = Selvadex.Core.Aspects.MethodBoundaryStage.All)]
        protected override void OnClose(CloseEventArgs e)
        {
            base.OnClose(e);

            // Shutdown is marshalled to the UI thread at Send, the dispatcher's highest priority,
            // and any exception it raises is swallowed.
            if (exitOnClose)
                System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Send, new System.Action(() =>
                {
                    try
                    {
                        System.Windows.Application.Current.Shutdown();
                    }
                    catch { }
                }));
        }

        [Log(LoggingStages = Selvadex.Core.Aspects.MethodBoundaryStage.Before)]
        protected override void OnMessage(MessageEventArgs e)
        {
            base.OnMessage(e);

            // Probe messages clear the flag, so a client that only sends hello or version can
            // disconnect without ending the application.
            this.exitOnClose = false;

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
                var requestData = Newtonsoft.Json.JsonConvert.DeserializeObject<RequestData>(e.Data);
                // Set only after deserialization succeeds, so a malformed message leaves the flag
                // false. An unrecognised Command still sets it, even though nothing is sent back.
                this.exitOnClose = true;

                if (requestData.Command == "key")
                {
                    this.SendObject(signatureManager.GenerateEncryptingKey(requestData));
                }
                else if (requestData.Command == "sign")
                {
                    // Invoke blocks this thread until the delegate has run on the UI thread, so
                    // the reply is sent before OnMessage returns.
                    System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    {
                        try
                        {
                            var odpoved = signatureManager.PodepsatRecept(requestData);

                            // The client may have closed while signing ran; in that case the
                            // result is dropped instead of sent.
                            if (this.State == WebSocketState.Open)
                            {
                                this.SendObject(odpoved);
                            }
                        }
                        catch (System.Exception exce)
                       {
                            // Failures go to the behavior's Error method instead of escaping the
                            // dispatcher call.
                            this.Error(exce.Message, exce);
                        }
                    }));
                }
                else if (requestData.Command == "signData")
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    {
                        try
                        {
                            var odpoved = signatureManager.PodepsatData(requestData);

                            if (this.State == WebSocketState.Open)
                            {
                                this.SendObject(odpoved);
                            }
                        }
                        catch (System.Exception exce)
                        {
                            this.Error(exce.Message, exce);
                        }
                    }));
                }
                else if (requestData.Command == "signJson")
                {
                    System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Action(() =>
                    {
                        try
                        {
                            var odpoved = signatureManager.PodepsatJsonData(requestData);

                            if (this.State == WebSocketState.Open)
                            {
                                this.SendObject(odpoved);
                            }
                        }
                        catch (System.Exception exce)
                       {
                            this.Error(exce.Message, exce);
                        }
                    }));
                }
            }
        }

        public Sign()
        {
            // Each Sign instance gets its own manager, constructed with a reference to this
            // behavior.
            this.signatureManager = new SignatureManager(this);
        }
    }
}
