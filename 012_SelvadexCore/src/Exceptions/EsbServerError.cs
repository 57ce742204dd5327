/*
 * Represents an error reported by the ESB server as an exception that carries an integer Code next
 * to its message. An instance can be built from a message and code, from an ESBServerError XML
 * element, or from a SoapException. In the SoapException case the element is first found in
 * Detail, and the SoapException becomes the inner exception. IsEsbServerError tests a
 * SoapException before one is built from it.
 */
using System;
using System.Web.Services.Protocols;
using System.Xml;

namespace Selvadex.Core.Exceptions
{
    [Serializable]
    public class EsbServerError : ApplicationException
    {
        public EsbServerError(string message, int code)
            : base(message)
        {
            this.Code = code;
        }

        public EsbServerError(string message, int code, Exception innerException)
            : base(message, innerException)
        {
            this.Code = code;
        }

        public EsbServerError(XmlElement esbServerErrorElement)
            : base(ReadMessageFromEsbServerErrorElement(esbServerErrorElement))
        {
            this.Code = ReadCodeFromEsbServerErrorElement(esbServerErrorElement);
        }

        public EsbServerError(XmlElement esbServerErrorElement, Exception innerException)
            : base(ReadMessageFromEsbServerErrorElement(esbServerErrorElement), innerException)
        {
            this.Code = ReadCodeFromEsbServerErrorElement(esbServerErrorElement);
        }

        /// <summary>
        /// Requires Detail to hold the element, because a failed lookup yields null and reading the
        /// message and code then fails, so test IsEsbServerError first.
        /// </summary>
        public EsbServerError(SoapException soapException)
            : this(LoadESBServerError(soapException), soapException)
        {
        }

        public int Code { get; private set; }

        public static bool IsEsbServerError(SoapException soapException)
        {
            // Detail is checked first because LoadESBServerError reads Detail without testing it
            // for null.
            return soapException.Detail != null && LoadESBServerError(soapException) != null;
        }

        protected static string ReadMessageFromEsbServerErrorElement(XmlElement esbServerErrorElement)
        {
            // The message comes from the first Error descendant in the ESB namespace, then from
            // the first Description, and otherwise is the fixed text "Unknown error.".
            XmlNodeList errors = esbServerErrorElement.GetElementsByTagName("Error", "http://esb.ministry.example/ESBServer/1.0");

            if (errors.Count == 0)
            {
                XmlNodeList descriptions = esbServerErrorElement.GetElementsByTagName("Description", "http://esb.ministry.example/ESBServer/1.0");
                return descriptions.Count > 0 ? descriptions[0].InnerText : "Unknown error.";
            }

            return errors[0].InnerText;
        }

        protected static int ReadCodeFromEsbServerErrorElement(XmlElement esbServerErrorElement)
        {
            XmlNodeList errors = esbServerErrorElement.GetElementsByTagName("Error", "http://esb.ministry.example/ESBServer/1.0");

            if (errors.Count == 0)
            {
                // With no Error child, Code is read from the element itself; GetAttribute gives an
                // empty string for a missing attribute, which Convert.ToInt32 rejects with a
                // FormatException.
                return Convert.ToInt32(esbServerErrorElement.GetAttribute("Code"));
            }

            return Convert.ToInt32(((XmlElement)errors[0]).GetAttribute("Code"));
        }

        protected static XmlElement LoadESBServerError(SoapException soapException)
        {
            XmlDocument doc = new XmlDocument();
            // The document only supplies a name table, so the manager can bind the "s" prefix used
            // in the XPath below.
            XmlNamespaceManager mgr = new XmlNamespaceManager(doc.NameTable);
            mgr.AddNamespace("s", "http://esb.ministry.example/ESBServer/1.0");
            // Gives null when Detail has no direct ESBServerError child in the ESB namespace.
            return (XmlElement)soapException.Detail.SelectSingleNode("s:ESBServerError", mgr);
        }
    }
}
