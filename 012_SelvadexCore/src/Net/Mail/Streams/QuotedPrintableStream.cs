namespace Selvadex.Core.Net.Mail.Streams
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Text;

    /// <summary>
    /// RFC 2045 quoted-printable stream (http://www.ietf.org/rfc/rfc2045.txt)
    /// </summary>
    public class QuotedPrintableStream : Stream
    {
        /// <summary>
        /// Gets base stream.
        /// </summary>
        public Stream BaseStream
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return this.stream;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports reading.
        /// </summary>
        public override bool CanRead
        {
            get
            {
                return this.stream.CanRead;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports seeking.
        /// </summary>
        public override bool CanSeek
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the current stream supports writing.
        /// </summary>
        public override bool CanWrite
        {
            get
            {
                return this.stream.CanWrite;
            }
        }

        /// <summary>
        /// Gets the length in bytes of the stream.
        /// </summary>
        /// <exception cref="NotSupportedException">Not supported.</exception>
        public override long Length
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the position within the current stream.
        /// </summary>
        /// <exception cref="NotSupportedException">Not supported.</exception>
        public override long Position
        {
            get
            {
                return this.position;
            }

            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Does nothing, streams support automatic flushing.
        /// </summary>
        public override void Flush()
        {
            // This no-op, streams support automatic flushing.
        }

        /// <summary>
        /// Sets the position within the current stream.
        /// </summary>
        /// <param name="offset">A byte offset relative to the origin parameter.</param>
        /// <param name="origin">A value of type System.IO.SeekOrigin indicating the reference point used to obtain the new position.</param>
        /// <returns>The new position within the current stream.</returns>
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Sets the length of the current stream.
        /// </summary>
        /// <param name="value">The desired length of the current stream in bytes.</param>
        /// <exception cref="NotSupportedException">This operation is not foreseen.</exception>
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reads a sequence of bytes from the current stream and advances the position within the stream by the number of bytes read.
        /// </summary>
        /// <param name="buffer">An array of bytes. When this method returns, the buffer contains the specified byte array with the values between offset and (offset + count - 1) replaced by the bytes read from the current source.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin storing the data read from the current stream.</param>
        /// <param name="count">The maximum number of bytes to be read from the current stream.</param>
        /// <returns>The total number of bytes read into the buffer.</returns>
        /// <exception cref="NotSupportedException">Current stream does not support reading.</exception>
        /// <remarks>This methods blocks until <b>count</b> is read.</remarks>
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (!this.CanRead)
            {
                throw new NotSupportedException();
            }

            var storedBytes = 0;
            while (storedBytes < count)
            {
                // Read byte from source stream, if eof reached lets return all readed bytes.
                var readedByte = this.ReadByteFromSource();
                if (readedByte == -1)
                {
                    break;
                }

                var b = (byte)readedByte;

                if (b == '=')
                {
                    var q = new byte[2];
                    readedByte = this.ReadByteFromSource(true);
                    q[0] = (byte)readedByte;
                    readedByte = this.ReadByteFromSource(true);
                    q[1] = (byte)readedByte;

                    // Periodically CRLF. Just ignore
                    if (q[0] != '\r' && q[1] != '\n')
                    {
                        var c = new char[2];
                        Encoding.ASCII.GetChars(q, 0, 2, c, 0);

                        byte decodedByte;
                        if (byte.TryParse(new string(c), NumberStyles.AllowHexSpecifier, null, out decodedByte))
                        {
                            buffer[offset + storedBytes++] = decodedByte;
                            this.position++;
                        }
                        else
                        {
                            throw new InvalidDataException("Invalid quoted-printable encoded data found.");
                        }
                    }
                }
                else
                {
                    buffer[offset + storedBytes++] = b;
                    this.position++;
                }
            }

            return storedBytes;
        }

        /// <summary>
        /// Writes a sequence of bytes to the current stream and advances the current position within this stream by the number of bytes written.
        /// </summary>
        /// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
        /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.</param>
        /// <param name="count">The number of bytes to be written to the current stream.</param>
        /// <exception cref="NotSupportedException">The current stream instance does not support writing.</exception>
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (!this.CanWrite)
            {
                throw new NotSupportedException();
            }

            var num = 0;
            while (num < count)
            {
                var b = buffer[offset + num++];

                // Insert CRLF if we have bare LF or CR:  RFC 2045 (CRLF as line breaks)
                // Quoted-Printable is a mechanism that is defined to permit encoding MIME body parts consisting of text with CRLF line breaks.
                if (b == 13 || b == 10)
                {
                    this.InsertLineBreak(false);
                    if (b == 13 && num < count && buffer[offset + num] == 10)
                    {
                        num++;
                    }
                }
                else
                {
                    if (b == 61 || b < 32 || b > 126)
                    {
                        // Need to encode bytes <32 or >126 according to RFC 2045-6.7.(2)
                        // insert soft line-break if current line length exceeces max line length.
                        if (this.currentLineLength >= this.maxLineLength - 3)
                        {
                            // Soft line break must be inserted before the "current" character so the
                            // TOTAL line length will not be exceeded by this char encoding.
                            this.InsertLineBreak(true);
                        }

                        this.BaseStream.WriteByte(61);
                        var hexStr = b.ToString("X2");
                        this.BaseStream.WriteByte((byte)hexStr[0]);
                        this.BaseStream.WriteByte((byte)hexStr[1]);
                        this.currentLineLength += 3;
                    }
                    else
                    {
                        // Normal char, append as is.

                        // insert soft line-break if current line length exceeces max line length.
                        if (this.currentLineLength >= this.maxLineLength - 1)
                        {
                            // Soft line break must be inserted before the "current" character so the
                            // TOTAL line length will not be exceeded by this char encoding.
                            this.InsertLineBreak(true);
                        }

                        this.BaseStream.WriteByte(b);
                        this.currentLineLength++;
                    }
                }
            }
        }

        /// <summary>
        /// Inits stream.
        /// </summary>
        protected void Init()
        {
            this.position = 0;
            this.currentLineLength = 0;
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <b>Stream</b> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">If true, releases the managed and un-managed resources; If false, only un-managed.</param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            this.position = -1;
            this.currentLineLength = 0;
            if (disposing && this.closeStream)
            {
                try
                {
                    if (this.BaseStream != null)
                    {
                        this.BaseStream.Close();
                    }
                }
                finally
                {
                    this.stream = null;
                }
            }
        }

        /// <summary>
        /// Reads byte from source stream.
        /// </summary>
        /// <param name="throwOnEof">Specifies if InvalidDataExceptio is thrown if end of stream reached and there is more bytes to read.</param>
        protected int ReadByteFromSource(bool throwOnEof = false)
        {
            var readedByte = this.BaseStream.ReadByte();
            if (readedByte == -1 && throwOnEof)
            {
                throw new InvalidDataException("Invalid quoted-printable encoded data found.");
            }

            return readedByte;
        }

        protected void InsertLineBreak(bool softLineBreak)
        {
            if (softLineBreak)
            {
                this.BaseStream.WriteByte(61);
            }

            this.BaseStream.WriteByte(13);
            this.BaseStream.WriteByte(10);
            this.currentLineLength = 0;
        }

        #region Members Implementation.

        private Stream stream;
        private readonly bool closeStream;
        private int currentLineLength;
        private readonly int maxLineLength = 76;
        private long position = -1;

        #endregion

        #region Constructors Implementation.

        public QuotedPrintableStream(Stream stream, bool closeStream = true)
        {
            this.stream = stream;
            this.closeStream = closeStream;

            this.Init();
        }

        #endregion
    }
}
