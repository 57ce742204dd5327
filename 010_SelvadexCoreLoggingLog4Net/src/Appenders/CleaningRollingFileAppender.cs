/*
 * Extends log4net's rolling file appender so that each time a log file is opened, a background
 * task sweeps that file's directory, gzipping rolled files older than ArchiveDaysLimit days and
 * deleting those older than DeleteMonthsLimit months.
 */
using System;
using System.IO;
using log4net.Core;
using log4net.Util;
using log4net.Appender;
using System.Threading.Tasks;
using System.IO.Compression;

namespace Selvadex.Core.Logging.Log4Net.Appenders
{
	public class CleaningRollingFileAppender : RollingFileAppender
	{
		/// <summary>
		/// Zero or negative disables archiving; with 7, a rolled file last written 10 days ago is
		/// gzipped on the next open.
		/// </summary>
		public int ArchiveDaysLimit { get;set;}
		/// <summary>
		/// Zero or negative disables deletion; the age check has no extension filter, so it applies
		/// to .gz and .zip files too.
		/// </summary>
		public int DeleteMonthsLimit { get; set; }

		protected override void OpenFile(string fileName, bool append)
		{
			Task.Factory.StartNew(() => CleanFiles(fileName));
			base.OpenFile(fileName, append);
		}


		protected void CleanFiles(string filename)
		{
			var dirName = Path.GetDirectoryName(filename);
			filename = Path.GetFileName(filename);
			if (dirName != null)
			{
				if (!Directory.Exists(dirName))
				{
					Directory.CreateDirectory(dirName);
				}
				else
				{
					foreach (var file in Directory.GetFiles(dirName, filename + ".*"))
					{
						if (ArchiveDaysLimit > 0 && !file.ToLower().EndsWith(".zip") && !file.ToLower().EndsWith(".gz"))
						{
							if (System.IO.File.GetLastWriteTime(file).AddDays(ArchiveDaysLimit) <= DateTime.Now)
							{
								// The original is replaced by its .gz copy, so continue skips the
								// delete check for this file on this pass.
								ArchiveFile(file);
								continue;
							}
						}
						if (DeleteMonthsLimit > 0)
						{
							if (System.IO.File.GetLastWriteTime(file).AddMonths(DeleteMonthsLimit) <= DateTime.Now)
							{
								System.IO.File.Delete(file);
							}
						}
					}
				}
			}
		}

		protected void ArchiveFile(string filename)
		{
			var newName = filename + ".gz";
			using (var r = new StreamReader(filename))
			{
				using (var outFile = System.IO.File.OpenWrite(newName))
				{
					using (var outZip = new GZipStream(outFile, CompressionMode.Compress))
					{
						using (var w = new StreamWriter(outZip))
						{
							CopyRaw(r, w);
						}

					}
				}
			}
			System.IO.File.Delete(filename);
		}


		/// <summary>
		/// Copies in 2048-character chunks, repeating only while the last read filled the whole
		/// buffer.
		/// </summary>
		protected void CopyRaw(TextReader reader, TextWriter writer)
		{
			int charRead;
			do
			{
				var buf = new char[2048];
				charRead = reader.Read(buf, 0, 2048);
				writer.Write(buf, 0, charRead);
				writer.Flush();
			} while (charRead == 2048);
		}



	}
}
