/*
 * This wraps a stream and copies every byte read from or written to it into an in-memory
 * TempStream, so the data can be read a second time. While RepeatedReading is false, reads, seeks
 * and Position go to the base stream. Setting it to true rewinds TempStream and switches reads and
 * seeking to the recorded copy. Writes always go to both streams, whichever mode is active.
 */
namespace Selvadex.Core.IO
{
    using System.IO;

    public class RepeatableStream : Stream
    {
        private readonly Stream baseStream;
        private bool repeatedReading;

        public RepeatableStream(Stream baseStream)
        {
            this.baseStream = baseStream;
            this.TempStream = new MemoryStream();
        }

        public bool RepeatedReading
        {
            get
            {
                return this.repeatedReading;
            }

            set
            {
                // Only switching the mode on rewinds TempStream. Switching it off leaves
                // TempStream at its replay position, so later base reads are recorded from that
                // position onward.
                if (value)
                {
                    this.TempStream.Flush();
                    this.TempStream.Position = 0;
                }

                this.repeatedReading = value;
            }
        }

        public MemoryStream TempStream
        {
            get;
            private set;
        }

        public override bool CanRead
        {
            get
            {
                if (this.RepeatedReading == false)
                {
                    return this.baseStream.CanRead;
                }

                return this.TempStream.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                if (this.RepeatedReading == false)
                {
                    return this.baseStream.CanSeek;
                }

                return this.TempStream.CanRead;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return this.baseStream.CanWrite;
            }
        }

        public override long Length
        {
            get
            {
                if (this.RepeatedReading == false)
                {
                    return this.baseStream.Length;
                }

                return this.TempStream.Length;
            }
        }

        public override long Position
        {
            get
            {
                if (this.RepeatedReading == false)
                {
                    return this.baseStream.Position;
                }

                return this.TempStream.Position;
            }

            set
            {
                if (this.RepeatedReading)
                {
                    this.TempStream.Position = value;
                }
                else
                {
                    // Seeking the base stream does not move TempStream, so bytes read after a seek
                    // are recorded in read order, not by their position in the source.
                    this.baseStream.Position = value;
                }
            }
        }

        public override void Flush()
        {
            this.baseStream.Flush();
            this.TempStream.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            if (this.RepeatedReading)
            {
                return this.TempStream.Seek(offset, origin);
            }

            return this.baseStream.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            // Only the base stream is resized; TempStream keeps its length.
            this.baseStream.SetLength(value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (this.RepeatedReading)
            {
                return this.TempStream.Read(buffer, offset, count);
            }

            var result = this.baseStream.Read(buffer, offset, count);
            // Only the count actually read is copied. At end of stream result is 0 and nothing is
            // recorded.
            this.TempStream.Write(buffer, offset, result);
            return result;
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            this.baseStream.Write(buffer, offset, count);
            // In replay mode, writes still reach the base stream, and the TempStream copy is
            // written at the current replay position.
            this.TempStream.Write(buffer, offset, count);
        }
    }
}
