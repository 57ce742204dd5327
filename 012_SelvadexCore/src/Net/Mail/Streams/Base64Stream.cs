/*
 * Wraps a stream to encode bytes to base64 on write or decode base64 on read, one group at a time,
 * using FromBase64Transform and ToBase64Transform. Writing gathers 3 input bytes into inputChunk,
 * writes the 4 encoded characters, and breaks lines with CRLF at 76 characters. A leftover 1 or 2
 * bytes wait for the next Write or for Dispose, which encodes them as the padded final group.
 * Reading gathers 4 non-whitespace characters, decodes them, and hands out the result byte by
 * byte. Flush does nothing, so written output is complete only after disposal.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace Selvadex.Core.Net.Mail.Streams
{
    public class Base64Stream : Stream
    {
        private Stream stream;
        
        private readonly bool closeStream;
        private FromBase64Transform decoder;
        private ToBase64Transform encoder;
        /// <summary>
        /// Holds one byte of lookahead from the source, or -1 when none is held. PeekByteFromSource
        /// fills it, and ReadByteFromSource returns it before reading further.
        /// </summary>
        private int currentByte;
        private int currentLineLength;
        private readonly int maxLineLength = 76;

        private int currPos;

        /// <summary>
        /// Partial group carried between calls: up to 3 bytes when writing, or up to 4 characters
        /// when reading.
        /// </summary>
        private List<byte> inputChunk;
        /// <summary>
        /// On read, holds decoded bytes not yet handed to the caller, indexed by currPos; null
        /// means the next group must be decoded.
        /// </summary>
        private byte[] outputBytes;

        public Base64Stream(Stream stream, bool closeStream = true)
        {
            this.stream = stream;
            this.closeStream = closeStream;
            Init();
        }

        public Stream BaseStream { [DebuggerStepThrough] get { return stream; } }
        public override bool CanRead { get { return BaseStream != null && BaseStream.CanRead; } }
        public override bool CanSeek { get { return false; } }
        public override bool CanWrite { get { return BaseStream != null && BaseStream.CanWrite; } }
        public override long Length { get { throw new NotSupportedException(); } }
        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); } 
        }

        public override void Flush() { }
        
        public override long Seek(long offset, SeekOrigin origin)
        {
            throw new NotSupportedException();
        }
        public override void SetLength(long value)
        {
            throw new NotSupportedException();
        }
        
        public override int Read(byte[] buffer, int offset, int count)
        {
            if (!CanRead) throw new NotSupportedException();
            int i = 0;

            while (i < count)
            {
                if (outputBytes == null)
                {
                    outputBytes = DecodeOutputChunk();
                    currPos = 0;
                }
                if (outputBytes == null)
                    break;

                // Copies one decoded byte at a time and decodes the next group when the current
                // one is used up. Fewer than count bytes are returned only when the source has no
                // more characters.
                buffer[offset + i++] = outputBytes[currPos++];
                if (currPos >= outputBytes.Length)
                    outputBytes = null;
            }

            return i;
        }
        public override void Write(byte[] buffer, int offset, int count)
        {
            if (!CanWrite) throw new NotSupportedException();
            int i = 0;
            outputBytes = new byte[encoder.OutputBlockSize];

            while (i < count)
            {
                if (inputChunk == null || inputChunk.Count < 3)
                {
                    int originalCount = inputChunk == null ? 0 : inputChunk.Count;
                    inputChunk = GetBytesChunkFromData(buffer, offset + i, offset + count);
                    // Only bytes newly added to the chunk count as consumed. Example: with 2 bytes
                    // carried over from an earlier Write and a count of 4, 1 byte completes the
                    // group, and the next 3 bytes form another group.
                    i += inputChunk.Count - originalCount;
                }

                if (inputChunk.Count == 3)
                {
                    encoder.TransformBlock(inputChunk.ToArray(), 0, inputChunk.Count, outputBytes, 0);
                    for (int c = 0; c < outputBytes.Length; c++)
                    {
                        // A CRLF is written before any character that would go past 76 on the
                        // line. So 19 groups fill a line, and no break follows the last character.
                        if (currentLineLength >= maxLineLength)
                        {
                            InsertLineBreak();
                        }
                        BaseStream.WriteByte(outputBytes[c]);
                        currentLineLength++;
                    }
                    inputChunk = null;
                }
            }
        }

        protected void Init()
        {
            currentByte = -1;
            currentLineLength = 0;
            inputChunk = null;
            outputBytes = null;
            decoder = new FromBase64Transform();
            encoder = new ToBase64Transform();
        }

        protected override void Dispose(bool disposing)
        {
            // Encodes any leftover bytes while the base stream can still be written, before it may
            // be closed below.
            if (CanWrite)
             		FlushInternal();
            base.Dispose(disposing);
            
            currentByte = -1;
            currentLineLength = 0;
            inputChunk = null;
            outputBytes = null;
            
            if(disposing)
            {
                if (decoder != null) decoder.Clear();
                if (encoder != null) encoder.Clear();
            }
            decoder = null;
            encoder = null;

            // The base stream is closed only when closeStream is true; MultiPartMessage passes
            // false.
            if (disposing && closeStream)
            {
                try
                {
                    if (BaseStream != null)
                    {
                        BaseStream.Close();
                    }
                }
                finally
                {
                    stream = null;
                }
            }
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

        protected List<byte> ReadBytesChunkFromSource()
        {
            if (inputChunk == null)
                inputChunk = new List<byte>();

            int c;
            // Bytes of 32 or below, such as spaces and CR/LF, are skipped, and a 0 or -1 from the
            // source ends the group early.
            while (inputChunk.Count < 4 && (c = ReadByteFromSource()) > 0)
            {
                if (c > 32)
                    inputChunk.Add((byte)c);
            }
            return inputChunk;
        }

        protected List<byte> GetBytesChunkFromData(byte[] input, int pos, int inputLength)
        {
            if (inputChunk == null)
                inputChunk = new List<byte>();
            while (pos < inputLength && inputChunk.Count < 3)
            {
                inputChunk.Add(input[pos++]);
            }
            return inputChunk;
        }

        protected void InsertLineBreak()
        {
            BaseStream.WriteByte(13);
            BaseStream.WriteByte(10);
            currentLineLength = 0;
        }

        protected void FlushInternal()
        {
            if (inputChunk != null && inputChunk.Count > 0)
            {
                outputBytes = encoder.TransformFinalBlock(inputChunk.ToArray(), 0, inputChunk.Count);
                for (int c = 0; c < outputBytes.Length; c++)
                {
                    if (currentLineLength >= maxLineLength)
                    {
                        InsertLineBreak();
                    }
                    BaseStream.WriteByte(outputBytes[c]);
                    currentLineLength++;
                }
                inputChunk = null;
            }
        }

        protected byte[] DecodeOutputChunk()
        {
            outputBytes = new byte[decoder.OutputBlockSize];

            if (inputChunk == null)
                inputChunk = ReadBytesChunkFromSource();

            if (inputChunk.Count == 0) 
                return null;

            int peek = PeekByteFromSource();
            // A full group with more source data after it is decoded as a middle block. A short
            // group, or one at the end of the source, goes through TransformFinalBlock. The peeked
            // byte stays cached for the next group.
            if (inputChunk.Count == 4 && peek >= 0)
            {
                // TransformBlock returns how many bytes it wrote, and only that many are kept.
                outputBytes = outputBytes.Take(decoder.TransformBlock(inputChunk.ToArray(), 0, inputChunk.Count, outputBytes, 0)).ToArray();
            }
            else
            {
                outputBytes = decoder.TransformFinalBlock(inputChunk.ToArray(), 0, inputChunk.Count);
            }
            inputChunk = null;
            return outputBytes;
        }    
    }
}
