/*
 * Reads MIME header lines and raw bytes from a stream one byte at a time, decoding lines as ASCII.
 * ReadMIMEHeader collects "Name: value" lines until a blank line, joining a line that ends in ';'
 * with the line after it. The headerEnded flag stops a reader from reading past a header that
 * ended inside such a continuation.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using Selvadex.Core.Net.Mail.Exceptions;

namespace Selvadex.Core.Net.Mail.Streams
{
    public class MultiPartReader
    {
        private readonly Stream stream;        
        // Set when a continued header line meets the blank line that ends the header.
        private bool headerEnded;

        public MultiPartReader(Stream stream)
        {
            this.stream = stream;
        }

        public Stream BaseStream { [DebuggerStepThrough] get { return stream; } }

        public string ReadLine()
        {
            return ReadToFirst((byte)'\n');
        }

        public MIMEHeader ReadMIMEHeader()
        {
            string s;
            MIMEHeader mimeHeader = null;
            while (!string.IsNullOrEmpty(s = ReadSingleHeaderItem()))
            {
                int i = s.IndexOf(':');
                if (i < 0) throw new MimeIOException("Invalid MIME header.");
                if (mimeHeader == null)
                    mimeHeader = new MIMEHeader();
                // Name and value are split at the first colon and trimmed, and a repeated name
                // keeps its last value.
                mimeHeader.SetValue(s.Substring(0, i).Trim(), s.Substring(i+1).Trim());
            }
            return mimeHeader;
        }

        public byte[] ReadToEnd()
        {
            List<byte> data = null;
            int b;
            while ((b = BaseStream.ReadByte()) >= 0)
            {
                if (data == null) data = new List<byte>();
                data.Add((byte)b);
            }

            return data != null ? data.ToArray() : null;
        }

        /// <summary>
        /// Returns the bytes up to the delimiter with CR removed. The result is null only when the
        /// stream ends before any byte, and "" for a blank line, because the list is created before
        /// the delimiter check.
        /// </summary>
        protected string ReadToFirst(byte delimiter)
        {
            List<byte> data = null;
            while (true)
            {
                int b = BaseStream.ReadByte();
                if (b < 0) break;
                if (data == null) data = new List<byte>();
                if (b == delimiter) break;
                if (b != '\r')
                    data.Add((byte)b);
            }
            return data != null ? Encoding.ASCII.GetString(data.ToArray()) : null;
        }

        protected string ReadSingleHeaderItem()
        {
            if (headerEnded) return null;
            string s = ReadLine();
            if (string.IsNullOrEmpty(s)) return null;

            var result = new StringBuilder(s);
            // Example: "Content-Type: multipart/related;" followed by "\tboundary="x"" join into
            // one line, which ParseContentType still splits at ';'.
            while (result[result.Length-1] == ';')
            {
                string next = ReadLine();
                if (string.IsNullOrEmpty(next))
                {
                    headerEnded = true;
                    break;
                }
                result.Append(next);
            }
            return result.ToString();
        }
    }
}
