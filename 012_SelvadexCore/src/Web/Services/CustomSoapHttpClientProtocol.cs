/*
 * Sends a caller-built SOAP request by HTTP POST and returns either the raw response text or the
 * deserialized content of soap:Body. Each call stores the method name for GetWebRequest, which
 * puts it in the SOAPAction header. The call then wraps the request in an envelope if asked, signs
 * it through XmlSignatureProvider when one is set, raises OnBeforeSend and writes the document to
 * the request stream before InvokeInternal reads the reply. A WebException is turned by
 * HandleException into a SoapException carrying the faultstring, or into a WebException carrying
 * the error body. OnResponseReceived fires for both normal and error replies.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
using Selvadex.Core.Web.Services.Security;

namespace Selvadex.Core.Web.Services
{
    public class CustomSoapHttpClientProtocol : HttpPostClientProtocol
    {
        public delegate void OnBeforeSendHandler(object sender, XmlDocument soapMessage, WebRequest webRequest);
        public delegate void OnResponseReceivedHandler(object sender, XmlDocument soapMessage);

        public event OnBeforeSendHandler OnBeforeSend;
        public event OnResponseReceivedHandler OnResponseReceived;

        /// <summary>
        /// The Body is empty; CreateSoapEnvelope inserts the caller's content just before the
        /// closing Body tag.
        /// </summary>
        const string SOAP_ENVELOPE = "<soap:Envelope xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema' xmlns:soap='http://schemas.xmlsoap.org/soap/envelope/'>\r\n" +
                                                 "    <soap:Body>\r\n" +
                                                 "    </soap:Body>\r\n" +
                                                 "</soap:Envelope>";

        /// <summary>
        /// Each Invoke call sets this before creating the request, because GetWebRequest reads it
        /// for the SOAPAction header.
        /// </summary>
        private string methodName;

        public XmlSignatureProvider XmlSignatureProvider { get; set; }
        
        /// <summary>
        /// With wrapWithEnvelop false, the request must already be a whole envelope, and a
        /// SoapSignatureProvider needs it to contain soap:Envelope and soap:Body. The message is
        /// signed before OnBeforeSend and saved only afterwards, so handlers see the signed
        /// document and any change they make is what gets sent.
        /// </summary>
        public string Invoke(string methodName, string request, bool wrapWithEnvelop = true)
        {
            this.methodName = methodName;

            WebRequest webRequest = GetWebRequest(new Uri(Url));
            XmlDocument soapMessage = CreateSoapEnvelope(request, wrapWithEnvelop);

            if (XmlSignatureProvider != null) {
                XmlSignatureProvider.Sign(soapMessage);
            }

            InvokeOnBeforeSend(soapMessage, webRequest);
            using (Stream stream = webRequest.GetRequestStream()) {
                soapMessage.Save(stream);
            }
            // The encoding starts as UTF-8 and is passed by ref so that the charset declared by
            // the reply replaces it. This happens in InvokeInternal, and in HandleException when
            // GetResponse failed.
            Encoding encoding = Encoding.UTF8;
            try {
                return (string) InvokeInternal(webRequest, null, ref encoding);
            }
            catch (WebException we) {
                // HandleException throws on every path, so this throw only marks the catch block
                // as ending for the compiler.
                throw HandleException(we, ref encoding);
            }
        }
        
        /// <summary>
        /// The cast to T throws InvalidCastException when the serializer was built for a different
        /// type.
        /// </summary>
        public T InvokeWithResult<T>(string methodName, string request, XmlSerializer xmlSerializer, bool wrapWithEnvelop = true)
        {
            this.methodName = methodName;

            WebRequest webRequest = GetWebRequest(new Uri(Url));
            XmlDocument soapMessage = CreateSoapEnvelope(request, wrapWithEnvelop);

            if (XmlSignatureProvider != null) {
                XmlSignatureProvider.Sign(soapMessage);
            }

            InvokeOnBeforeSend(soapMessage, webRequest);
            using (Stream stream = webRequest.GetRequestStream()) {
                soapMessage.Save(stream);
            }
            Encoding encoding = Encoding.UTF8;
            try {
                return (T) InvokeInternal(webRequest, xmlSerializer, ref encoding);
            }
            catch (WebException we) {
                throw HandleException(we, ref encoding);
            }
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            // The cast needs the Url to produce an HttpWebRequest, that is, an http or https
            // address.
            var webRequest = (HttpWebRequest) base.GetWebRequest(uri);

            webRequest.Headers.Add("SOAPAction", methodName);
            webRequest.ContentType = "text/xml;charset=\"utf-8\"";
            webRequest.Accept = "text/xml";
            webRequest.Method = "POST";
            webRequest.Timeout = Timeout;

            return webRequest;
        }

        /// <summary>
        /// PreserveWhitespace keeps the template's line breaks and indentation as nodes, so what is
        /// saved to the request stream matches the text the signature was computed over. LoadXml
        /// throws XmlException when the content is not well-formed.
        /// </summary>
        protected static XmlDocument CreateSoapEnvelope(string content, bool wrapWithEnvelope)
        {
            string soapMessage;
            if (wrapWithEnvelope) {
                var builder = new StringBuilder(SOAP_ENVELOPE);

                // With content "<a/>", the result's Body line becomes "    <soap:Body>\r\n
                // <a/></soap:Body>".
                builder.Insert(builder.ToString().IndexOf("</soap:Body>"), content);

                soapMessage = builder.ToString();
            }
            else {
                soapMessage = content;
            }    

            var xmlDocument = new XmlDocument { PreserveWhitespace = true };
            xmlDocument.LoadXml(soapMessage);

            return xmlDocument;
        }

        protected XmlWriter CreateXmlWriter(Stream stream)
        {
            // These settings give UTF-8 without a byte-order mark and no XML declaration, and they
            // leave the stream open when the writer is disposed.
            var xmlWriterSettings = new XmlWriterSettings {
                Indent = true,
                IndentChars = "",
                Encoding = new UTF8Encoding(false),
                OmitXmlDeclaration = true,
                CloseOutput = false
            };

            return XmlWriter.Create(stream, xmlWriterSettings);
        }

        /// <summary>
        /// Returns the response text when xmlSerializer is null, otherwise the deserialized Body
        /// content. A null XmlResolver stops DTDs and external entities in the reply from being
        /// fetched.
        /// </summary>
        protected object InvokeInternal(WebRequest webRequest, XmlSerializer xmlSerializer, ref Encoding encoding)
        {
            var document = new XmlDocument { XmlResolver = null };
            string responseText = null;
                
            using (WebResponse webResponse = webRequest.GetResponse()) {
                var httpWebResponse = webResponse as HttpWebResponse;
                if (httpWebResponse != null && httpWebResponse.CharacterSet != null) {
                    encoding = Encoding.GetEncoding(httpWebResponse.CharacterSet);
                }

                using (var reader = new StreamReader(webResponse.GetResponseStream(), encoding)) {
                    if (xmlSerializer == null) {
                        responseText = reader.ReadToEnd();

                        InvokeOnResponseReceived(responseText);
                    }
                    else {
                        document.Load(reader);

                        InvokeOnResponseReceived(document);
                    }
                }
            }

            if (xmlSerializer == null) {
                return responseText;
            }

            var nsmgr = new XmlNamespaceManager(document.NameTable);
            nsmgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");

            // Only the SOAP 1.1 envelope namespace is matched, so a reply in any other namespace
            // ends in the exception below.
            var body = (XmlElement) document.SelectSingleNode("//soap:Body", nsmgr);
            if (body == null) {
                throw new NullReferenceException("soap:Body element in response of the web service not found.");
            }

            // InnerXml holds only the Body's children, so the serializer's root element must match
            // the element inside Body. The text is re-encoded with the reply's encoding before it
            // is read back.
            using (var stream = new MemoryStream(encoding.GetBytes(body.InnerXml))) {
                return xmlSerializer.Deserialize(stream);
            }
        }

        /// <summary>
        /// When responseText is null, the document stays empty and DocumentElement is null, so the
        /// SelectSingleNode call throws. Non-XML text makes LoadXml throw instead. The ref-encoding
        /// overload catches both cases and falls back to a WebException.
        /// </summary>
        protected Exception HandleException(WebException we, string responseText, HttpStatusCode? statusCode)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.PreserveWhitespace = true;
            if (responseText != null) {
                doc.LoadXml(responseText);
            }

            var nsmgr = new XmlNamespaceManager(doc.NameTable);
            nsmgr.AddNamespace("soap", "http://schemas.xmlsoap.org/soap/envelope/");

            // The faultstring is unprefixed because SOAP 1.1 fault children have no namespace.
            XmlNode faultNode = doc.DocumentElement.SelectSingleNode("//soap:Fault/faultstring", nsmgr);
            if (faultNode == null) {
                return
                    new WebException(responseText ?? string.Format("Error occured during Soap HTTP invocation:{0}, {1}.", we.Status, statusCode), we);
            }

            // The fault text becomes the message, with an empty fault code and the original
            // WebException kept as the inner exception.
            return new SoapException(faultNode.InnerXml, XmlQualifiedName.Empty, we);
        }

        protected WebException HandleException(WebException we, ref Encoding encoding)
        {
            string responseText = null;
            
            var httpWebResponse = we.Response as HttpWebResponse;
            if (httpWebResponse != null && httpWebResponse.CharacterSet != null) {
                encoding = Encoding.GetEncoding(httpWebResponse.CharacterSet);
            }

            // Response is null for failures that have no HTTP reply, such as a timeout, and
            // responseText then stays null.
            if (we.Response?.GetResponseStream() != null) {
                using (var reader = new StreamReader(we.Response.GetResponseStream(), encoding)) {
                    responseText = reader.ReadToEnd();
                }
            }

            // The event fires even without a body, and handlers then receive a null document.
            InvokeOnResponseReceived(responseText);

            Exception resultEx;
            try {
                resultEx = HandleException(we, responseText, httpWebResponse?.StatusCode);
            }
            catch (Exception) {
                // With no reply after a timeout, the message reads "Error occured during Soap HTTP
                // invocation:Timeout, ." because the null status code formats as empty.
                resultEx = new WebException(responseText ?? string.Format("Error occured during Soap HTTP invocation:{0}, {1}.", we.Status, httpWebResponse?.StatusCode), we);
            }
            throw resultEx;
        }
        
        protected void InvokeOnBeforeSend(XmlDocument soapMessage, WebRequest webRequest)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot cause a NullReferenceException.
            OnBeforeSendHandler handler = OnBeforeSend;
            if (handler != null) {
                handler(this, soapMessage, webRequest);
            }
        }

        /// <summary>
        /// Handlers get null both when there is no text and when the text is not XML; otherwise
        /// they get the parsed document.
        /// </summary>
        protected void InvokeOnResponseReceived(string responseText)
        {
            OnResponseReceivedHandler handler = OnResponseReceived;
            if (handler != null) {
                var soapMessage = new XmlDocument { XmlResolver = null };
                if (responseText != null) {
                    try {
                        soapMessage.LoadXml(responseText);
                    }
                    catch (XmlException) {
                        soapMessage = null;
                    }
                }


                handler(this, responseText == null ? null : soapMessage);
            }
        }

        protected void InvokeOnResponseReceived(XmlDocument soapMessage)
        {
            OnResponseReceivedHandler handler = OnResponseReceived;
            if (handler != null) {
                handler(this, soapMessage);
            }
        }
    }
}
