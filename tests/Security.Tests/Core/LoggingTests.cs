/*
 * Tests for the logging layer: the service facade, the log aspect, per-logger level overrides, the
 * log file reader and the cleaning file appender. Every test writes through one log4net
 * MemoryAppender that is set up once per process, and it keeps events from earlier tests, so
 * assertions filter by logger name or skip the events already there. Tests also replace the static
 * LoggingService.Service, which is why the collection turns off parallel runs. The appender test
 * works in its own temporary folder and deletes it when done.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Threading;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using Selvadex.Core.Aspects;
using Selvadex.Core.Logging;
using Selvadex.Core.Logging.Attributes;
using Selvadex.Core.Logging.Helpers;
using Selvadex.Core.Logging.Log4Net;
using Selvadex.Core.Logging.Log4Net.Appenders;
using Selvadex.Core.Logging.ObjectLogFormatters;
using Selvadex.Core.Logging.Services;
using Selvadex.Core.Logging.Tools;
using Xunit;

namespace Security.Tests.Core
{
    /// <summary>
    /// Tests in this collection share the static LoggingService.Service and the process-wide
    /// log4net setup, so they must run one at a time.
    /// </summary>
    [CollectionDefinition("LoggingService", DisableParallelization = true)]
    public class LoggingServiceCollection { }

    [Collection("LoggingService")]
    public class LoggingTests
    {
        /// <summary>
        /// Built once when the class is first used, so the configuration and the formatter
        /// registration happen before any test logs.
        /// </summary>
        private static readonly MemoryAppender Memory = Configure();

        private static MemoryAppender Configure()
        {
            var memory = new MemoryAppender();
            // Sends every logger's events to the memory appender through the root logger.
            BasicConfigurator.Configure(memory);
            // Every Card argument the aspect logs is rendered by CardFormatter, which hides all
            // but the last digits.
            ObjectLogFormatterFactory.RegisterLogFormatter(typeof(Card), new CardFormatter());
            return memory;
        }

        /// <summary>
        /// Returns only the rendered messages of the logger named after the type, in order.
        /// Exception details are not part of the rendered text.
        /// </summary>
        private static string[] Logged(Type type)
        {
            return Memory.GetEvents().Where(e => e.LoggerName == type.FullName).Select(e => e.RenderedMessage).ToArray();
        }

        public class Card { public string Number; }

        public class Signed
        {
            public string Sign(Card card, int count) { return "ok"; }
        }

        public class Helped { }

        public class Overridden { }

        public class Overriding { public override string ToString() { return "o"; } }

        [Fact]
        public void Logging_service_facade_writes_through_log4net_appender()
        {
            // Setting the service to null makes the getter return an EmptyLoggingService rather
            // than null.
            LoggingService.Service = null;
            Assert.IsType<EmptyLoggingService>(LoggingService.Service);
            Assert.False(new ConfigLoggingService().IsDebugEnabled(null));
            LoggingService.Service = new Log4NetLoggingService(false);
            var log = LoggingService.Service.CreateLogger(typeof(Helped));
            Assert.True(log.IsInfoEnabled());
            log.InfoFormat("signed {0}", 3);
            log.Error("failed", new InvalidOperationException("x"));
            Assert.Equal(new[] { "signed 3", "failed" }, Logged(typeof(Helped)));
        }

        /// <summary>
        /// With Response only, the argument list renders empty as 'Sign(  )'. The two spaces after
        /// "Exiting" are part of the expected format.
        /// </summary>
        [Theory]
        [InlineData(LogDataBehavior.RequestResponse, "Entering 'Sign( ****1234, 2 )'", "Exiting  'Sign( ****1234, 2 )' : result = ok")]
        [InlineData(LogDataBehavior.Request, "Entering 'Sign( ****1234, 2 )'", "Exiting  'Sign( ****1234, 2 )'")]
        [InlineData(LogDataBehavior.Response, "Entering 'Sign(  )'", "Exiting  'Sign(  )' : result = ok")]
        public void Log_aspect_writes_entry_and_exit_with_chosen_data(LogDataBehavior behavior, string entering, string exiting)
        {
            LoggingService.Service = new Log4NetLoggingService(false);
            var aspect = new LogAttribute(behavior) { Level = LogLevel.Info };
            aspect.RuntimeInitialization(typeof(Signed).GetMethod("Sign"));
            // The card "99991234" is logged as "****1234": the formatter drops the first four
            // characters and adds four asterisks.
            var e = new MethodExecutionEventArgs(new Signed(), new object[] { new Card { Number = "99991234" }, 2 }, null);
            // Counts the events already in the shared appender, so only this run's entry and exit
            // lines are compared.
            var before = Logged(typeof(Signed)).Length;
            aspect.OnEnter(e);
            e.ReturnValue = "ok";
            aspect.OnSuccess(e);
            Assert.Equal(new[] { entering, exiting }, Logged(typeof(Signed)).Skip(before));
        }

        [Fact]
        public void Log_aspect_initializes_on_an_overriding_method()
        {
            LoggingService.Service = new Log4NetLoggingService(false);
            var aspect = new LogAttribute { Level = LogLevel.Info };
            // GetMethod finds the override declared on Overriding, so the logger is named after
            // Overriding and the new lines can be read with Last().
            aspect.RuntimeInitialization(typeof(Overriding).GetMethod("ToString"));
            var e = new MethodExecutionEventArgs(new Overriding(), new object[0], null) { ReturnValue = "o" };
            aspect.OnSuccess(e);
            Assert.Equal("Exiting  'ToString(  )' : result = o", Logged(typeof(Overriding)).Last());
        }

        private class CardFormatter : IObjectLogFormatter
        {
            /// <summary>
            /// Assumes a non-null Card. A Number shorter than four characters makes Substring throw
            /// ArgumentOutOfRangeException.
            /// </summary>
            public string Log(object o) { return "****" + ((Card)o).Number.Substring(4); }
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Log_aspect_logs_exception_and_swallows_it_when_asked(bool ignoreException)
        {
            LoggingService.Service = new Log4NetLoggingService(false);
            var aspect = new LogAttribute(LogDataBehavior.RequestResponse, ignoreException);
            aspect.RuntimeInitialization(typeof(Signed).GetMethod("Sign"));
            // A null card argument is passed, so the exception path must log even when an argument
            // is null.
            var e = new MethodExecutionEventArgs(new Signed(), new object[] { null, 1 }, null) { Exception = new TimeoutException() };
            aspect.OnException(e);
            // With ignoreException set, OnException clears e.Exception so the exception is
            // swallowed. Otherwise it is kept. The exception is logged either way.
            Assert.Equal(ignoreException, e.Exception == null);
            Assert.Contains(Memory.GetEvents(), ev => ev.LoggerName == typeof(Signed).FullName && ev.ExceptionObject is TimeoutException);
        }

        [Fact]
        public void Log_overrides_scope_changes_level_for_one_logger_on_this_thread()
        {
            var service = new Log4NetLoggingService(false);
            var log = service.CreateLogger(typeof(Overridden));
            // Only the Overridden logger is raised to Error inside the scope: Warn is off for it,
            // while the Helped logger still allows Debug. Disposing the scope restores Warn.
            using (new LogOverridesScope(typeof(Overridden), LogLevel.Error))
            {
                Assert.False(service.IsWarnEnabled(log));
                Assert.True(service.IsErrorEnabled(log));
                Assert.True(service.IsDebugEnabled(service.CreateLogger(typeof(Helped))));
            }
            Assert.True(service.IsWarnEnabled(log));
        }

        [Fact]
        public void Log_analyzer_reader_joins_continuation_lines_and_filters()
        {
            var text = "2020-01-02 10:00:00|INFO|first\n2020-01-02 10:00:01|ERROR|boom\n   at Sign()\n2020-01-02 10:00:02|INFO|last\n";
            // Three fields per record: a DateTime ending at "|", a string ending at "|", and the
            // rest of the line.
            var segments = new[] { new LogSegment("|", typeof(DateTime)), new LogSegment("|", null), new LogSegment(null, null) };
            using (var reader = new LogAnalyzerReader(new MemoryStream(Encoding.UTF8.GetBytes(text)), segments))
            {
                // Drops the first INFO record. The filter sees the parsed fields by index.
                reader.FilterProc = r => (string)r[1] == "ERROR" || (string)r[2] == "last";
                var record = reader.ReadNextRecord();
                Assert.Equal(new DateTime(2020, 1, 2, 10, 0, 1), record[0]);
                // "   at Sign()" does not start a new record, so it is joined to the message field
                // of the record before it with Environment.NewLine.
                Assert.Equal("boom" + Environment.NewLine + "   at Sign()", record[2]);
                Assert.Equal("last", reader.ReadNextRecord()[2]);
                Assert.Null(reader.ReadNextRecord());
            }
        }

        [Fact]
        public void Cleaning_appender_archives_old_logs_and_deletes_expired_ones()
        {
            var dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // app.log.1 is ten days old, past the five-day archive limit. The zip is three
                // months old, past the one-month delete limit.
                string old = Path.Combine(dir, "app.log.1"), expired = Path.Combine(dir, "app.log.0.zip");
                File.WriteAllText(old, "old entry");
                File.WriteAllText(expired, "x");
                File.SetLastWriteTime(old, DateTime.Now.AddDays(-10));
                File.SetLastWriteTime(expired, DateTime.Now.AddMonths(-3));
                var appender = new CleaningRollingFileAppender { File = Path.Combine(dir, "app.log"), ArchiveDaysLimit = 5, DeleteMonthsLimit = 1, Layout = new SimpleLayout() };
                appender.ActivateOptions();
                // Cleanup finishes after ActivateOptions returns, so the test polls for up to 100
                // × 50 ms = 5 s.
                for (var i = 0; i < 100 && (File.Exists(old) || File.Exists(expired)); i++) Thread.Sleep(50);
                appender.Close();
                Assert.False(File.Exists(old));
                Assert.False(File.Exists(expired));
                // The archived copy is app.log.1.gz, and it must decompress to the original text.
                using (var r = new StreamReader(new GZipStream(File.OpenRead(old + ".gz"), CompressionMode.Decompress)))
                    Assert.Equal("old entry", r.ReadToEnd());
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
