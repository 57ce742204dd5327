/*
 * This writes DataTable contents as semicolon-terminated fields to a wrapped StreamWriter.
 * Write(string) escapes each value and appends ';', so every field, including the last on a line,
 * ends with a separator. Write(DataTable) emits the column names, a line break, then one line per
 * row.
 */
using System.Data;
using System.IO;
using System.Text;

namespace Selvadex.Core.IO
{
    public class CsvWriter : TextWriter
    {
        private readonly StreamWriter innerWriter;

        public CsvWriter(Stream stream)
        {
            this.innerWriter = new StreamWriter(stream);
        }

        public CsvWriter(Stream stream, Encoding encoding)
        {
            this.innerWriter = new StreamWriter(stream, encoding);
        }

        public override Encoding Encoding
        {
            get { return this.innerWriter.Encoding; }
        }

        public virtual void Write(DataRow dataRow)
        {
            foreach (var obj in dataRow.ItemArray)
            {
                // This binds to TextWriter.Write(object), which formats the value and calls
                // Write(string). A DBNull cell formats as an empty string and gives an empty
                // field.
                this.Write(obj);
            }
        }

        public virtual void WriteLine(DataRow dataRow)
        {
            foreach (var obj in dataRow.ItemArray)
            {
                this.Write(obj);
            }

            // WriteLine() writes the newline characters through Write(char), so the line break
            // goes out unescaped and with no separator.
            this.WriteLine();
        }

        public virtual void Write(DataTable dataTable)
        {
            foreach (DataColumn column in dataTable.Columns)
            {
                this.Write(column.ColumnName);
            }

            this.WriteLine();

            foreach (DataRow row in dataTable.Rows)
            {
                this.WriteLine(row);
            }
        }

        public override void Write(char value)
        {
            this.innerWriter.Write(value);
        }

        public override void Write(string value)
        {
            // base.Write(string) breaks the escaped text into Write(char) calls that go straight
            // to innerWriter, so escaping happens exactly once, here.
            base.Write(Escape(value));

            this.Write(';');
        }

        public override void WriteLine(string value)
        {
            // Unlike Write(string), the separator is added before the line break.
            base.WriteLine(Escape(value) + ";");
        }

        private static string Escape(string value)
        {
            if (value == null || value.IndexOfAny(new[] { ';', '"', '\r', '\n' }) < 0)
            {
                return value;
            }

            // Example: a;b"c becomes "a;b""c".
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }

        public override void Flush()
        {
            this.innerWriter.Flush();
            base.Flush();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing innerWriter also closes the stream passed to the constructor.
                this.innerWriter.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
