/*
 * Exception for failures while building the XML site map. XmlSiteMapProvider wraps the original
 * error in it as the inner exception.
 */
using System;
using System.Runtime.Serialization;

namespace Selvadex.Core.UI.Mvvm.Web.SiteMap
{
    [Serializable]
    public class SiteMapProviderException : ApplicationException
    {
        public SiteMapProviderException()
        {
        }

        public SiteMapProviderException(string message) : base(message) { }
        public SiteMapProviderException(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Lets the exception be rebuilt after serialization.
        /// </summary>
        protected SiteMapProviderException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
