using System;
using WebSocketSharp;
using Newtonsoft.Json;
using System.Windows;
using Selvadex.Core.Aspects;
using Selvadex.Core.Logging;
using Selvadex.Core.Logging.Attributes;
using Daltetec.ElRecept.Business.Signer.Resources;
using Daltetec.ElRecept.Signer.Initialization;
using Daltetec.ElRecept.Signer.Properties;
using Daltetec.ElRecept.Signer.Sign;
namespace Daltetec.ElRecept.Signer.Server
{
    /// <summary>
    /// Class WebSocket Behavior
    /// </summary>
    public abstract class WebSocketBehavior : WebSocketSharp.Server.WebSocketBehavior
    {
        /// <summary>
        /// The log
        /// </summary>
        private static readonly object log;

        /// <summary>
        /// Initializes static members of the <see cref="WebSocketBehavior"/> class.
        /// </summary>
        /// <date>2021-09-09</date>
        static WebSocketBehavior()
        {
            log = LoggingService.Service.CreateLogger(typeof(WebSocketBehavior));
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="WebSocketBehavior"/> class.
        /// </summary>
        protected WebSocketBehavior()
        {
            OriginValidator = ValidateRequestOrigin;
        }

        /// <summary>
        /// Validates the origin of the request.
        /// </summary>
        /// <param name="origin">The origin of the request.</param>
        /// <returns><c>true</c> if the origin is allowed; otherwise <c>false</c>.</returns>
        [Log(LogDataBehavior.RequestResponse, true)]
        protected bool ValidateRequestOrigin(string origin)
        {
            if (string.IsNullOrEmpty(origin))
            {
                return false;
            }

            if (origin == "http://" + Settings.Default.WebSocketServerDomain)
            {
                return true;
            }

            if (!origin.StartsWith("https"))
            {
                return false;
            }

            return origin.EndsWith(".sellanor.cz");
        }

        /// <summary>
        /// Protected method for Websocket OnError mechanism
        /// </summary>
        /// <param name="e">The <see cref="T:WebSocketSharp.ErrorEventArgs" /> instance containing the event data.</param>
        protected override void OnError(ErrorEventArgs e)
        {
            try
            {
                if (LoggingService.Service.IsErrorEnabled(log))
                {
                    LoggingService.Service.Error(log, "Error occured during signing e-prescription request:", e.Exception);
                }

                if (State == WebSocketState.Open)
                {
                    SendObject(new ErrorResponse<string>(e.Exception.Message));
                }
                else
                {
                    ShowError(e.Exception.Message);
                }
            }
            catch (Exception ex)
            {
                if (LoggingService.Service.IsErrorEnabled(log))
                {
                    LoggingService.Service.Error(log, "Error occured during handling server error:", ex);
                }
            }
        }

        private static void ShowError(string message)
        {
            MessageBox.Show(message, Common.ERROR, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Protected method for Websocket OnMessage mechanism
        /// </summary>
        /// <param name="e">The <see cref="T:WebSocketSharp.MessageEventArgs" /> instance containing the event data.</param>
        /// <date>2021-09-09</date>
        protected override void OnMessage(MessageEventArgs e)
        {
            base.OnMessage(e);
            WpfClientInitializer.Current.ResetTimerClientConnected();
        }

        /// <summary>
        /// Sends the command.
        /// </summary>
        /// <param name="command">The command.</param>
        /// <date>2022-06-24</date>
        protected internal void SendCommand(ICommand command)
        {
            Send(JsonConvert.SerializeObject(command));
        }

        /// <summary>
        /// Sends the object.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <date>2022-06-24</date>
        protected internal void SendObject<T>(T response)
        {
            Send(JsonConvert.SerializeObject(response));
        }
    }
}
