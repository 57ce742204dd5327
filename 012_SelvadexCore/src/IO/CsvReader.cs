/*
 * This reads semicolon-separated text into DataTable objects. ReadHeader turns the first record
 * into column names, and each ReadDataRow call parses the next record into a new row for that
 * table. ReadLineValues parses character by character from the wrapped StreamReader, handling
 * quoted fields and CR, LF or CRLF record ends. Peek and ReadLine pass straight through to the
 * StreamReader and bypass this parsing.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace Selvadex.Core.IO
{
    public class CsvReader : TextReader
    {
        private readonly StreamReader innerReader;

        public CsvReader(Stream stream)
        {
            this.innerReader = new StreamReader(stream);
        }

        public CsvReader(Stream stream, Encoding encoding)
        {
            this.innerReader = new StreamReader(stream, encoding);
        }

        public Encoding CurrentEncoding
        {
            get
            {
                return this.innerReader.CurrentEncoding;
            }
        }

        public override int Peek()
        {
            return this.innerReader.Peek();
        }

        public override string ReadLine()
        {
            return this.innerReader.ReadLine();
        }

        public DataTable ReadHeader()
        {
            var result = new DataTable();

            var headerColumns = this.ReadLineValues();
            // Null is returned only at end of stream. An empty line still yields one column, whose
            // empty name DataTable replaces with a default name.
            if (headerColumns == null)
            {
                return null;
            }

            foreach (var headerColumn in headerColumns)
            {
                result.Columns.Add(headerColumn);
            }

            return result;
        }

        public DataRow ReadDataRow(DataTable dataTable)
        {
            // NewRow does not add the row to dataTable.Rows, so callers must add it. A record with
            // more cells than columns makes the indexer below throw.
            var result = dataTable.NewRow();

            var cells = this.ReadLineValues();
            if (cells == null)
            {
                return null;
            }

            for (var i = 0; i < cells.Count; i++)
            {
                result[i] = cells[i];
            }

            return result;
        }

        protected IList<string> ReadLineValues()
        {
            IList<string> result = null;
            var value = new StringBuilder();
            int intRead;
            var insideQuotes = false;
            var lastChar = '\0';
            var currentChar = '\0';
            var prevChar = '\0';
            while ((intRead = this.innerReader.Read()) >= 0)
            {
                prevChar = currentChar;
                currentChar = (char)intRead;
                // A line break ends the record even inside quotes. A quoted field therefore cannot
                // span lines; insideQuotes stays true and the check below throws.
                if (currentChar == '\r' || currentChar == '\n')
                {
                    break;
                }

                if (currentChar == '"')
                {
                    // two jede uvozovky za sebou - jenom jedna se cte
                    if (prevChar == '"' && !insideQuotes)
                    {
                        // Example: "a""b" reads as a"b. The second quote closes quoting, and the
                        // third follows a quote while outside, so one quote is kept and quoting
                        // reopens until the last quote.
                        insideQuotes = !insideQuotes;
                        value.Append(lastChar = currentChar);
                    }
                    else
                    {
                        if (insideQuotes)
                        {
                            insideQuotes = false;
                        }
                        else
                        {
                            insideQuotes = true;
                        }
                    }
                }
                else if (currentChar == ';' && !insideQuotes)
                {
                    // A separator outside quotes ends a field. Quotes need not surround a whole
                    // field, so x"y;z" reads as the single field xy;z.
                    if (result == null)
                    {
                        result = new List<string>();
                    }

                    result.Add(value.ToString());
                    value.Clear();
                }
                else
                {
                    value.Append(lastChar = currentChar);
                }
            }

            // The loop stopped on the CR without reading further, so a following LF is consumed
            // here. This makes CRLF count as one record end.
            if (intRead == '\r' && this.innerReader.Peek() == '\n')
            {
                this.innerReader.Read();
            }

            if (insideQuotes)
            {
                throw new IOException("Unclosed quotes detected while reading CSV source stream.");
            }

            // A line ending always adds a final field, even an empty one, so "a;" followed by a
            // newline gives [a, ""]. At end of stream with no pending text nothing is added, so
            // "a;" at end of stream gives [a], and an empty remainder returns null.
            if (intRead >= 0 || value.Length > 0)
            {
                if (result == null)
                {
                    result = new List<string>();
                }

                result.Add(value.ToString());
            }

            return result;
        }
    }
}
