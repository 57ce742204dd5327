/*
 * Reads a stream through a 1024-byte buffer and splits it into lines of bytes. ReadByte serves
 * bytes from the buffer and refills it when the position reaches the filled length. Read and
 * ReadLine both go through ReadByte. ReadLine ends a line at CR or LF without including it, so
 * "ab\r\ncd" gives "ab", then "cd", then null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace Selvadex.Core.Net.Mail.Streams
{
    public class LineBinaryReader : Stream
    {
        private readonly Stream stream;

        private byte[] buffer;
        private int currPosition;
        private int currLen;
        
        public LineBinaryReader(Stream stream)
        {
            this.stream = stream;
            Init();
        }

        public Stream BaseStream { [DebuggerStepThrough] get { return stream; } }
        public override bool CanRead { get { return true; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return false; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Stops early only at the end of the base stream, and returns 0 once nothing is left.
        /// </summary>
        public override int Read(byte[] buff, int offset, int count)
        {
            int i = 0;
            int c;
            while (i < count && (c = this.ReadByte()) >= 0)
            {
                buff[offset + i++] = (byte)c;
            }
            return i;
        }
        public override int ReadByte()
        {
            // EnsureBuffer refills only after every buffered byte has been served. A refill that
            // reads 0 bytes marks the end, and ReadByte then returns -1.
            if (EnsureBuffer())
            {
                return buffer[currPosition++];
            }
            return -1;
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            throw new NotSupportedException();
        }

        public byte[] ReadLine()
        {
            var line = new List<byte>();
            int c;
            while ((c =this.ReadByte()) >= 0)
            {
                if(c == 13 || c == 10) break;
                line.Add((byte)c);
            }
            if (c == 13)
                this.ReadByte(); //if it is 13 (CR) skip also the following 10 (LF)
            // Returns null only at the end of the stream with nothing read; a blank line gives an
            // empty array.
            if (c < 0 && line.Count == 0)
                return null;
            return line.ToArray();
        }

        public override void Flush()
        {
            throw new NotSupportedException();
        }

        protected void Init()
        {
            buffer = new byte[1024];
            currPosition = 0;
            currLen = 0;
        }

        protected bool ReadBuffer()
        {
            currLen = BaseStream.Read(buffer, 0, buffer.Length);
            currPosition = 0;
            // With currPosition and currLen both 0, EnsureBuffer calls the base stream again on
            // the next read.
            if (currLen == 0) return false;
            return true;
        }
        
        protected bool EnsureBuffer()
        {
            return currPosition == currLen ? ReadBuffer() : true;
        }
        
        protected override void Dispose(bool disposing)
        {
            currPosition = currLen = 0;
            buffer = null;
            // Disposing this reader also disposes the base stream.
            if (disposing && BaseStream != null)
                BaseStream.Dispose();
        }
    }
}
