/*
 * An aspect attribute for methods that call SOAP web services. On entry it gets a proxy from the
 * instance when that instance implements IWebServiceConsumer, else it creates one from
 * SoapProxyType, wraps it in a WscContext, logs its URL, timeout and ID, and can open a
 * LogOverridesScope. Both objects go into the event's CustomData under keys prefixed with this
 * attribute's hash code, so OnSuccess and OnExit of the same attribute find them and dispose them.
 */
using System;

using Selvadex.Core.Aspects;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.Web.Services;


namespace Selvadex.Core.Logging.WebServices
{
    [Serializable]
    [AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Constructor |
        AttributeTargets.Method | AttributeTargets.Property )]
    public class WscAttribute : LogAttribute
    {
#region constructor
        public WscAttribute()
        {
            base.Stages = MethodBoundaryStage.AllExceptInterruption;
            this.multiTarget = MultiTarget.Instance;
            this.multiTargetAttributes =
                MultiTargetAttributes.Managed | MultiTargetAttributes.InstancePublic;

            IsLoggingEnabled = true;
            CreateLogOverridesScope = true;
        }
#endregion

#region implementation of OnMethod... methods

        public override int Priority
        {
            get => 9999;
        }


        public Type SoapProxyType { get; set; }
        public bool IsLoggingEnabled { get; set; }
        public bool CreateLogOverridesScope { get; set; }
        public override void OnEnter( MethodExecutionEventArgs eventArgs )
        {
            object serviceProxy = null;

            var iconsumer = eventArgs.Instance as IWebServiceConsumer;
            if (iconsumer != null)
            {
                // SoapProxyType is passed as is and may be null here.
                serviceProxy = iconsumer.GetServiceProxy( SoapProxyType );
            }
            // Falls back to creating a proxy only when the consumer returned none and a type is
            // set; Activator.CreateInstance needs a public parameterless constructor.
            if (serviceProxy == null && SoapProxyType != null)
            {
                serviceProxy = Activator.CreateInstance( SoapProxyType );
            }

            WscContext context = null;
            // Any proxy that is neither of these two types leaves context null, so nothing is
            // logged, stored or disposed for it.
            var rawServiceProxy = serviceProxy as System.Web.Services.Protocols.SoapHttpClientProtocol;
            if (rawServiceProxy != null)
            {
                context = new WscContext( rawServiceProxy );
            }
            else
            {
                var customSoapServiceProxy = serviceProxy as CustomSoapHttpClientProtocol;
                if (customSoapServiceProxy != null)
                {
                    context = new WscContext( customSoapServiceProxy );
                }
            }
            if (context != null)
            {
                eventArgs.CustomData.Add( string.Format( "{0}.WscContext", GetHashCode()), context );
            }

            // A failure while logging is caught and logged, so it does not stop the call.
            if (context != null && !eventArgs.Interrupt && IsLogEnabled( Level ))
            try
            {
                Log( Level, "URL: '{0}', timeout = '{1}', ID: {2}", context.Url, context.WebService?.Timeout, context.Id );
            }
            catch (Exception ex)
            {
                Log( Level, "Exception occured during logging OnEnter in '" + Method.Name + "' :", ex );
            }

            if (CreateLogOverridesScope)
            {
                var logger = iconsumer?.GetMessagesLogger();
                // Falls back to this attribute's log when the instance is not a consumer or
                // returns no logger; the ID is null when there is no context.
                eventArgs.CustomData.Add( string.Format( "{0}.LogScope", GetHashCode() ), new LogOverridesScope( logger ?? log, context?.Id ) );
            }
        }


        public override void OnSuccess( MethodExecutionEventArgs eventArgs )
        {
            if (CreateLogOverridesScope)
            {
                string key = string.Format( "{0}.LogScope", GetHashCode() );
                object value;
                if (eventArgs.CustomData.TryGetValue( key, out value ))
                {
                    ((LogOverridesScope)value).Dispose();
                    // Removing the key keeps OnExit from disposing the same scope a second time.
                    eventArgs.CustomData.Remove( key );
                }
            }
        }


        /// <summary>
        /// Disposes the scope if OnSuccess left it in place, and is the only place where the
        /// WscContext is disposed.
        /// </summary>
        public override void OnExit( MethodExecutionEventArgs eventArgs )
        {
            object value;

            if (CreateLogOverridesScope && eventArgs.CustomData.TryGetValue(
                        string.Format( "{0}.LogScope", GetHashCode() ),
                        out value ))
            {
                ((LogOverridesScope)value).Dispose();
            }
            
            object serviceProxy;
            if (eventArgs.CustomData.TryGetValue(
                        string.Format( "{0}.WscContext", GetHashCode() ),
                        out serviceProxy ))
            {
                ((WscContext)serviceProxy).Dispose();
            }
        }


        protected override bool IsLogEnabled( LogLevel level )
        {
            // Logging needs both IsLoggingEnabled and the base level check to pass.
            return IsLoggingEnabled && base.IsLogEnabled( level );
        }
#endregion
    }
}
