/*
 * Reads and writes a multipart MIME message: a top-level header whose boundary parameter divides
 * the body into parts, each with its own header and transfer-encoded body. Loading drives
 * MultiPartMessageStream, which ends each part at the boundary, and uses a fresh MultiPartReader
 * for each part. Saving writes the header, a fixed preamble, and each part between boundary lines.
 * CreateTransferEncodingStream serves both directions and is also used by MultiPart.Save.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Selvadex.Core.Net.Mail.Exceptions;
using Selvadex.Core.Net.Mail.Streams;

namespace Selvadex.Core.Net.Mail
{
    [Serializable]
    public class MultiPartMessage
    {
        private readonly MIMEHeader mimeHeader = new MIMEHeader();
        private readonly IList<MultiPart> parts = new List<MultiPart>();

        public MultiPartMessage() {}

        public MultiPartMessage(MIMEHeader mimeHeader)
        {
            this.mimeHeader = mimeHeader;
        }

        public MIMEHeader MIMEHeader
        {
            [DebuggerStepThrough]
            get { return mimeHeader; }
        }
        public IList<MultiPart> Parts
        {
            [DebuggerStepThrough]
            get { return parts; }
        }

        public static MultiPartMessage LoadFromStream(MultiPartMessageStream stream)
        {
            var reader = new MultiPartReader(stream);
            MIMEHeader mimeHeader = reader.ReadMIMEHeader();
            // A blank or empty first line yields no header, and the load returns null.
            if (mimeHeader == null) return null;

            var message = new MultiPartMessage(mimeHeader);

            // The boundary includes the CRLF before "--", so that line break does not stay at the
            // end of a part body.
            stream.Boundary = Encoding.ASCII.GetBytes(string.Format("\r\n--{0}", mimeHeader.MultiPartBoundary));
            reader.ReadToEnd();//skip for the starting boundary
            // MoveToNextPart clears the end-of-part flag and returns false once the closing
            // boundary ending in "--" has been seen.
            while (stream.MoveToNextPart())
            {
                // Each part needs a new reader, because a reader that has met the end of a header
                // stays ended.
                reader = new MultiPartReader(stream);
                MIMEHeader partHeader = reader.ReadMIMEHeader();
                if (partHeader == null)
                    throw new MimeIOException("Invalid or missing MIME part header.");

                using (Stream bodyStream = CreateTransferEncodingStream(stream, partHeader.ContentTransferEncoding))
                {
                    reader = new MultiPartReader(bodyStream);
                    // ReadToEnd returns null for an empty body, so such a part ends up with null
                    // Bytes.
                    byte[] bytes = reader.ReadToEnd();
                    message.Parts.Add(new MultiPart(partHeader, bytes));
                } 
            }

            return message;
        }

        public void Save(TextWriter writer)
        {
            foreach (string name in MIMEHeader.Names)
            {
                writer.WriteLine("{0}: {1}", name, MIMEHeader.GetValue(name));
            }
            writer.WriteLine();
            // Fixed preamble text placed before the first boundary, where a MIME parser skips it,
            // as LoadFromStream does.
            writer.WriteLine(
"Tento dokument je webová stránka tvořená jedním souborem, rovněž nazývaná soubor webového archivu. " +
"Zobrazí-li se tato zpráva, znamená to, že prohlížeč nebo editor nepodporuje soubory webových archivů. " +
"Stáhněte si prohlížeč, který podporuje webový archiv, například aplikaci Windows® Internet Explorer®.");

            foreach (MultiPart part in this.Parts)
            {
                writer.WriteLine();
                writer.WriteLine("--{0}", this.MIMEHeader.MultiPartBoundary);
                part.Save(writer);                
            }
            writer.WriteLine("--{0}--", this.MIMEHeader.MultiPartBoundary);
        }

        protected internal static Stream CreateTransferEncodingStream(Stream baseStream, string contentTransferEncoding)
        {
            // Matching ignores case and surrounding spaces, and a null encoding counts as empty.
            // The base64 and quoted-printable wrappers are passed false for closing, so disposing
            // them leaves the underlying stream open.
            switch ((contentTransferEncoding ?? string.Empty).Trim().ToLowerInvariant())
            {
                case "quoted-printable":
                    return new QuotedPrintableStream(baseStream, false);
                case "base64":
                    return new Base64Stream(baseStream, false);
                case "":
                case "7bit":
                case "8bit":
                case "binary":
                    // Saving writes the bytes as they are; loading reads the part up to its boundary.
                    if (baseStream.CanWrite)
                        return baseStream;
                    // For reading, the rest of the part is copied into memory. CopyTo reads
                    // through Read, which stops at the boundary.
                    var plainStream = new MemoryStream();
                    baseStream.CopyTo(plainStream);
                    plainStream.Position = 0;
                    return plainStream;
                default:
                    throw new NotSupportedException(string.Format("Content Transfer Encoding not supported: {0}", contentTransferEncoding));
            }
        }
    }
}
