/*
 * Signs a SOAP 1.1 message by computing an enveloped signature over a copy of soap:Body and
 * appending the result to soap:Header, which is created when it is missing. The envelope element
 * must be present, otherwise the method throws before anything is signed.
 */
using System;
using System.Xml;

namespace Selvadex.Core.Web.Services.Security
{
    public class SoapSignatureProvider : XmlSignatureProvider
    {
        public override void Sign(XmlDocument document)
        {
            var nsmgr = new XmlNamespaceManager(document.NameTable);
            nsmgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");

            var body = (XmlElement) document.SelectSingleNode("//soap:Envelope", nsmgr);
            if (body == null) {
                throw new NullReferenceException("soap:Envelope element not found.");
            }

            var body2 = (XmlElement) document.SelectSingleNode("//soap:Body", nsmgr);
            if (body2 == null) {
                throw new NullReferenceException("soap:Body element not found.");
            }

            // Inside CreateSignature the empty reference URI covers the whole copy, which here is
            // the Body element alone.
            XmlElement signature = CreateSignature(body2);

            var header = (XmlElement) document.SelectSingleNode("//soap:Header", nsmgr);
            if (header == null)
            {
                // InsertAfter with a null reference node inserts at the start, so the new Header
                // comes before Body and reuses the Envelope's prefix, for example soap:Header.
                header = (XmlElement) document.DocumentElement.InsertAfter(document.CreateElement(body.Prefix, "Header", "http://schemas.xmlsoap.org/soap/envelope/"), null);
            }
            header.AppendChild( document.ImportNode(signature, true) );
        }
    }
}
