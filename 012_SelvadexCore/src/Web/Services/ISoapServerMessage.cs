/*
 * Abstraction over the framework SoapServerMessage. It exposes the stage, method, exception,
 * server, action and parameter or return values, plus a CustomData slot for the caller's own data.
 */
using System;
using System.Web.Services.Protocols;

namespace Selvadex.Core.Web.Services
{
    public interface ISoapServerMessage
    {
        System.Web.Services.Protocols.SoapServerMessage Message { get; set; }
        SoapMessageStage Stage { get; }
        LogicalMethodInfo MethodInfo { get; }
        Exception Exception { get; }
        object Server { get; }
        string Action { get; }
        object CustomData { get; set; }
        object GetInParameterValue(int index);
        object GetOutParameterValue(int index);
        object GetReturnValue();
    }
}
