/*
 * Async scope that tags one web service client call with a new Guid and keeps the client object it
 * was created for. Each constructor sets only one of WebService and CustomSoapHttpClientProtocol.
 */
using System;
using Selvadex.Core.Assertion.Attributes;

namespace Selvadex.Core.Web.Services
{
    public class WscContext : AsyncScope<WscContext>
    {
        [Assert]
        public WscContext(System.Web.Services.Protocols.SoapHttpClientProtocol webService)
        {
            this.Id = Guid.NewGuid();
            this.WebService = webService;
            InitializeScope();
        }

        [Assert]
        public WscContext(CustomSoapHttpClientProtocol customSoapHttpClientProtocol)
        {
            this.Id = Guid.NewGuid();
            this.CustomSoapHttpClientProtocol = customSoapHttpClientProtocol;
            InitializeScope();
        }

        public Guid Id { get; }

        public string Url
        {
            get
            {
                // Returns the plain client's Url when one is held; otherwise returns the custom
                // client's Url, or null if there is none.
                if (WebService != null)
                    return WebService.Url;

                return CustomSoapHttpClientProtocol?.Url;
            }
        }

        public System.Web.Services.Protocols.SoapHttpClientProtocol WebService { get; }

        public CustomSoapHttpClientProtocol CustomSoapHttpClientProtocol { get; }
    }
}
