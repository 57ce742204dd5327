/*
 * Copies all text from a reader to a writer in chunks of up to 2048 characters, flushing after
 * each chunk, until Read returns zero.
 */
using System.IO;

namespace Selvadex.Core.Utils
{
    public static class StreamUtils
    {
        public static void CopyTo(this TextReader reader, TextWriter writer)
        {
            int cnt;
            do
            {
                char[] buffer = new char[2048];
                cnt = reader.Read(buffer, 0, 2048);
                writer.Write(buffer, 0, cnt);
                writer.Flush();
            } while (cnt > 0);
        }
    }
}
