/*
 * Splits a raw multipart body into parts by watching the byte flow for the Boundary sequence.
 * Bytes pass through until the boundary matches. Then the rest of the boundary line is swallowed,
 * ReadByte returns -1, and eop is set; a trailing "--" also sets eof. Bytes taken while a match is
 * still being tried are held in boundaryBuffer and replayed if the match fails. With no Boundary
 * set, the stream passes bytes straight through. Peek and read share a one-byte lookahead kept in
 * currentByte.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace Selvadex.Core.Net.Mail.Streams
{
    public class MultiPartMessageStream : Stream
    {
        private Stream stream;
        private bool eof = false;
        /// <summary>
        /// eop marks that the current part has reached its boundary, and eof that the closing
        /// boundary ending in "--" was seen; Read stops on either.
        /// </summary>
        private bool eop = false;
        private List<byte> boundaryBuffer = new List<byte>();
        /// <summary>
        /// Index of the next buffered byte to replay after a failed boundary match, or -1 when no
        /// replay is in progress.
        /// </summary>
        private int boundaryBufferPos = -1;
        private int currentByte = -1;

        public MultiPartMessageStream(Stream stream)
        {
            this.stream = stream;
        }

        public Stream BaseStream { [DebuggerStepThrough] get { return stream; } }
        public byte[] Boundary { get; set; }

        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }

        public override void Flush()
        {
            throw new NotSupportedException();
        }
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }
        public override int ReadByte()
        {
            if (Boundary == null || Boundary.Length == 0)
                return BaseStream.ReadByte();

            if (boundaryBufferPos >= 0)
            {
                if (boundaryBufferPos >= boundaryBuffer.Count)
                {
                    boundaryBufferPos = -1;
                    boundaryBuffer = new List<byte>();
                }
                else
                {
                    return boundaryBuffer[boundaryBufferPos++];
                }
            }

            //loop while it is starting of match
            while (boundaryBuffer.Count < Boundary.Length
                && Boundary[boundaryBuffer.Count] == PeekByteFromSource())
            {
                boundaryBuffer.Add((byte)ReadByteFromSource());
            }

            if (BoundaryBufferMatch())
            {//skip the rest of the boundary line
                // The match returns -1 only once. A later ReadByte reads on into the next part,
                // while Read stays stopped until MoveToNextPart clears eop.
                this.eop = true;
                boundaryBuffer.Clear();

                int i;
                // Example: after "\r\n--b", the rest "--\r\n" is read up to the LF, and its
                // leading "--" sets eof.
                while ((i = ReadByteFromSource()) >= 0 && i != '\n')//read up to the LF
                {
                    boundaryBuffer.Add((byte)i);
                }
                //last boundary ends with "--"
                if (boundaryBuffer.Count >= 2
                    && boundaryBuffer[0] == '-'
                    && boundaryBuffer[1] == '-')
                {
                    this.eof = true;
                }
                    
                boundaryBuffer.Clear();
                boundaryBufferPos = -1;
                return -1;
            }

            // Example: with boundary "\r\n--b" and source "\r\ny", '\r' and '\n' are buffered, and
            // 'y' fails to match and stays cached. This call returns '\r', and the next returns
            // '\n' before matching resumes at 'y'.
            if (boundaryBuffer.Count > 0)
            {
                boundaryBufferPos = 1;
                return boundaryBuffer[0];
            }
            
            return ReadByteFromSource();
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int c, i = 0;
            while (!eof && !eop && i < count
                && (c = this.ReadByte()) >= 0)
            {
                buffer[offset + i++] = (byte)c;
            }
            return i;
        }

        /// <summary>
        /// Clears the end-of-part flag and reports whether another part follows; after the closing
        /// boundary it keeps returning false.
        /// </summary>
        public bool MoveToNextPart()
        {
            eop = false;
            return !eof;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            // The base stream is dropped here but not disposed.
            base.Dispose(disposing);
            stream = null;
            eof = eop = false;
            boundaryBuffer = null;
            boundaryBufferPos = -1;
            currentByte = -1;
        }

        protected int PeekByteFromSource()
        {
            if (currentByte >= 0) return currentByte;
            return currentByte = BaseStream.ReadByte();
        }

        protected int ReadByteFromSource()
        {
            if (currentByte >= 0)
            {
                int b = currentByte;
                currentByte = -1;
                return b;
            }
            return BaseStream.ReadByte();
        }

        private bool BoundaryBufferMatch()
        {
            if (boundaryBuffer.Count != Boundary.Length) return false;
            bool isMatch = !Boundary.Where((t, i) => boundaryBuffer[i] != t).Any();
            return isMatch;
        }
    }
}
