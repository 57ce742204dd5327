/*
 * Holds one MIME part as a header plus a body, kept as raw bytes, as text, or both. When the
 * content type is textual, it converts lazily between bytes and text using the header's charset.
 * Save writes the header lines, a blank line, and then the body run through the part's transfer
 * encoding.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Selvadex.Core.Net.Mail.Streams;

namespace Selvadex.Core.Net.Mail
{
    [Serializable]
    public class MultiPart
    {
        private readonly MIMEHeader mimeHeader; 
        private byte[] bytes;
        private string text;

        public MultiPart()
        {
            this.mimeHeader = new MIMEHeader();
        }
        public MultiPart(MIMEHeader mimeHeader, byte[] rawBytes)
        {
            this.mimeHeader = mimeHeader;
            this.Bytes = rawBytes;
        }
        
        public MIMEHeader MIMEHeader
        {
            [DebuggerStepThrough]
            get { return mimeHeader; }
        }
        public Byte[] Bytes
        {
            get
            {
                // Conversion fills in only the missing side, so once both bytes and text are set
                // they are kept separately. A missing Content-Type counts as text/plain, so an
                // untyped part still converts.
                if(bytes == null && text != null && GetContentType().StartsWith("text"))
                		bytes = ReadBodyBytes();
                return bytes;
            }
            set
            {
                bytes = value;
            }
        }
        public string Text
        {
            get
            {
                if (text == null && bytes != null && GetContentType().StartsWith("text"))
             			text = ReadTextBody();
                return text;
            }
            set { text = value; }
        }

        public void Save(TextWriter writer)
        {
            foreach (string name in MIMEHeader.Names)
            {
                writer.WriteLine("{0}: {1}", name, MIMEHeader.GetValue(name));
            }
            writer.WriteLine();

            using (var ms = new MemoryStream())
            {
                // The encoded body is collected in memory and read with ToArray only after the
                // encoding stream is disposed. This matters because the base64 encoder writes its
                // last partial group only on dispose.
                using (Stream dest = MultiPartMessage.CreateTransferEncodingStream(ms, MIMEHeader.ContentTransferEncoding))
                {
                    dest.Write(Bytes, 0, Bytes.Length);
                }
                writer.WriteLine(Encoding.ASCII.GetString(ms.ToArray()));
            }
        }

        protected string ReadTextBody()
        {
            Encoding enc = CreateCharsetEncoding();
            return enc.GetString(Bytes);
        }
        protected byte[] ReadBodyBytes()
        {
            Encoding enc = CreateCharsetEncoding();
            return enc.GetBytes(Text);
        }
        protected string GetContentType()
        {
            return MIMEHeader.ContentType ?? "text/plain";
        }
        protected Encoding CreateCharsetEncoding()
        {
            // With no charset parameter, US-ASCII is used; an unknown charset name makes
            // Encoding.GetEncoding throw.
            string charset = MIMEHeader.Charset;
            if (string.IsNullOrEmpty(charset))
                charset = "us-ascii";
            return Encoding.GetEncoding(charset);
        }
    }
}
