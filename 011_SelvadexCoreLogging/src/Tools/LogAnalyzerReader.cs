using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Selvadex.Core.Utils;

namespace Selvadex.Core.Logging.Tools
{
    /// <summary>
    /// A log analyzer which works with an input structured log message text stream.
    /// </summary>
    public class LogAnalyzerReader : IDisposable
    {
        /// <summary>
        /// Initializes a new <see cref="LogAnalyzerReader"/> instance on the 
        /// passed in log message text stream, using a set of
        /// segment definitions.
        /// </summary>
        /// <param name="baseStream"></param>
        /// <param name="segments"></param>
        public LogAnalyzerReader(Stream baseStream, LogSegment[] segments)
        {
            // Segments must hold at least one entry, because record parsing indexes the last one.
            // StreamReader uses its default encoding detection.
            baseStreamReader = new StreamReader(baseStream);
            Segments = segments;
        }

        /// <summary>
        /// The segment definitions.
        /// </summary>
        public LogSegment[] Segments {get;}

        /// <summary>
        /// Gets/sets a filter function for selecting only matching log message records.
        /// </summary>
        public Func<IList<object>, bool> FilterProc { get; set; }


        /// <summary>
        /// Reads in the next record from the message text stream,
        /// and converts all segments according to their individual
        /// parsing rules.
        /// </summary>
        /// <returns>The next record as list of values.</returns>
        public virtual IList<object> ReadNextRecord()
        {
            IList<object> result;
            // Skips records the filter rejects. Null from the inner read means end of input and is
            // returned as is.
            while ((result = ReadNextRecordInternal()) != null)
            {
                if(FilterProc == null || FilterProc(result))
                {
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Not used.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Reads in the next complete record from the input char stream
        /// and stores its segments in a result list. Continuation lines
        /// are appended to the last segment.
        /// </summary>
        /// <returns>The next record as a list of segments.</returns>
        protected virtual IList<object> ReadNextRecordInternal()
        {
            // A record is one line split into segments, plus any following lines that do not parse
            // as a new record. loopLevel starts at 2. Each continuation line adds one so the loop
            // keeps going, and a line that starts a new record lets the loop run out.
            List<object> result = new List<object>();
            // lines following the first one are appended as long as they do not start a new record
            int loopLevel = 2; // => reads at least 2 lines
            StringBuilder firstSegment = null;
            // Local lookahead. It is set only when a line starts the next record, and it is copied
            // into the field on return so the next call begins with that line.
            string previousLine = null;

            for (; loopLevel > 0; loopLevel--)
            {
                string line;
                if (this.previousLine != null)
                {
                    line = this.previousLine;
                }
                else
                {
                    line = baseStreamReader.ReadLine();
                }

                // EOF, return record and stop unless EOF reached before the first line
                if (line == null)
                {
                    this.previousLine = previousLine;
                    // End of input before any line of this record means there are no more records.
                    if (loopLevel == 2)
                    {
                        return null;
                    }
                    // Writes the gathered continuation text back into the last segment.
                    if (firstSegment != null)
                    {
                        // replace last segment by the collected text content
                        int index = result.Count;
                        result[index - 1] = firstSegment.ToString();
                    }
                    return result;
                }

                // the buffered line has been consumed
                this.previousLine = null;

                using (StringReader segmentReader = new StringReader(line))
                {
                    // read segments for the first time, keep last segment for subsequent line reads
                    if (loopLevel == 2)
                    {
                        // The last segment takes the rest of the line and ignores its separator.
                        for (int i = 0; i < Segments.Length; i++)
                        {
                            string text = ReadNextSegment(segmentReader, Segments[i], (i == Segments.Length - 1));
                            result.Add(CreateOutputValue(text, Segments[i]));
                        }
                        int index = result.Count;
                        // Continuation text is built on the converted value's string form. The
                        // last segment is therefore always returned as a string, whatever its
                        // Type.
                        firstSegment = new StringBuilder(result[index - 1].ToString());
                        continue;
                    }

                    // further line reads => test first segment
                    try
                    {
                        // Probes whether the line opens a new record. Only a FormatException from
                        // the first segment's conversion marks a continuation line; other
                        // exceptions propagate. With a null Type the conversion never throws, so
                        // every line starts a record.
                        string text = ReadNextSegment(segmentReader, Segments[0], (Segments.Length - 1 == 0));
                        CreateOutputValue(text, Segments[0]);
                        // first segment found, store this line as previousLine and replace last segment
                        previousLine = line;
                        int index = result.Count;
                        result[index - 1] = firstSegment.ToString();
                        firstSegment = null;
                        continue;
                    }
                    catch (FormatException)
                    {
                        // first segment not found, keep the lines together
                        loopLevel++;
                        firstSegment.Append(Environment.NewLine);
                        firstSegment.Append(line);
                        continue;
                    }
                }
            }
            this.previousLine = previousLine;
            return result;
        }

        /// <summary>
        /// Reads the next segment from the input string reader.
        /// </summary>
        /// <param name="reader">input string reader</param>
        /// <param name="segment">next segment definition</param>
        /// <param name="isLastSegment">if true, the segment is the last one in message text</param>
        /// <returns>The found next segment content as string.</returns>
        protected virtual string ReadNextSegment(StringReader reader, LogSegment segment, bool isLastSegment)
        {
            if (isLastSegment)
            {
                return reader.ReadToEnd();
            }

            StringBuilder sb = new StringBuilder();
            StringBuilder search = new StringBuilder();
            int readValue;
            // Stops at end of line or at a NUL character.
            while ((readValue = reader.Read()) > (int)'\0')
            {
                char chr = (char) readValue;
                search.Append(chr);
                // Sliding window of Separator.Length characters; characters leaving it go to the
                // result. E.g. separator " | " on "INFO | x" returns "INFO" and leaves the reader
                // at "x". If the separator never appears, the last Separator.Length characters
                // stay in the window and are not returned.
                if (search.Length > segment.Separator.Length)
                {
                    sb.Append(search[0]);
                    search.Remove(0, 1);
                }

                if (StringEquals(search, segment.Separator))
                {
                    break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Compares the content of a string builder with a string if they are equal.
        /// </summary>
        /// <param name="s1">String builder</param>
        /// <param name="s2">String</param>
        /// <returns>true if equal, false otherwise</returns>
        protected bool StringEquals(StringBuilder s1, string s2)
        {
            // Ordinal comparison, character by character.
            if (s1.Length != s2.Length)
            {
                return false;
            }
            for (int i = 0; i < s1.Length; i++)
            {
                if (s1[i] != s2[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Aggregate the read segment content string as a value of a certain
        /// data type.
        /// </summary>
        /// <param name="text">read segment content text</param>
        /// <param name="segment">segment definition</param>
        /// <returns>the parsed text as a value of a certain .NET type</returns>
        protected virtual object CreateOutputValue(string text, LogSegment segment)
        {
            // A segment without a Type keeps its raw text.
            if (segment.Type == null)
            {
                return text;
            }

            return StringUtils.Parse(text, segment.Type);
        }

        //fields
        protected StreamReader baseStreamReader;
        protected string previousLine;
    }

    /// <summary>
    /// Defines a segment within a structured log message, which is
    /// created by the structured log message generator <see cref="Selvadex.Core.Logging.Attributes.LoggingAspect" />.
    /// A segment has a string separator and a certain .NET type to which
    /// the found text is transformed to.
    /// </summary>
    public class LogSegment
    {
        public LogSegment()
        {
        }
        public LogSegment(string separator, Type type)
        {
            // Separator is ignored for the last segment, which always runs to the end of the line.
            Separator = separator;
            Type = type;
        }

        /// <summary>
        /// The separator at the end of the segment.
        /// </summary>
        public string Separator {get; set;}

        /// <summary>
        /// The type to which the found text shall be transformed to.
        /// </summary>
        /// <remarks>
        /// If type == null, returns the parsed text as it is.
        /// </remarks>
        public Type Type {get; set;}
    }
}
