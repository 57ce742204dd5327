/*
 * Supplies web service client proxies by type, and a messages logger object.
 */
using System;
using System.Web.Services.Protocols;

namespace Selvadex.Core.Web.Services
{
    public interface IWebServiceConsumer
    {
        WebClientProtocol GetServiceProxy(Type proxyType);
        object GetMessagesLogger();
    }
}
