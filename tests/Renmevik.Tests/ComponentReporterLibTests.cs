/*
 * Tests the reporting library across four areas. A logger drops messages below its level and tags
 * each kept message with the calling method's full name. LogHelper forwards exceptions and async
 * errors to a logger, and ExceptionFactory attaches help data and a caller-based unique id to
 * exceptions. The file logger writes a framed log under the temp folder and limits how many older
 * files remain. RecordingLogger lets the tests see every event the base class passes to Log.
 * Expected method names are ThisClass plus the test's own name, so renaming either changes them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Renmevik.Component.ReporterLib;
using Xunit;

namespace Renmevik.Tests
{
    // The class name must not contain "ReporterLib": the logger skips such frames when it looks for the caller.
    public class ComponentReportingTests
    {
        /// <summary>
        /// Overriding Log captures events only after the base class has filtered them by level, so
        /// Events holds exactly what would be logged.
        /// </summary>
        private class RecordingLogger : ComponentLogger
        {
            public readonly List<LoggingEventArgs> Events = new List<LoggingEventArgs>();

            public RecordingLogger(LoggingLevel loggingLevel) : base(loggingLevel)
            {
            }

            /// <summary>
            /// Log is where the filtered events arrive; storing them in Events is all this override
            /// does.
            /// </summary>
            public override void Log(LoggingEventArgs loggingEventArgs)
            {
                Events.Add(loggingEventArgs);
            }
        }

        /// <summary>
        /// The namespace and class prefix, ending in a dot, that the caller's method name is
        /// appended to.
        /// </summary>
        private const string ThisClass = "Renmevik.Tests.ComponentReportingTests.";

        [Fact]
        public void FactoryCreatesAComponentLogger()
        {
            IComponentLogger logger = ReporterLibFactory.CreateComponentLogger(LoggingLevel.Warning);

            // The factory hands back the concrete ComponentLogger with the level it was given.
            Assert.IsType<ComponentLogger>(logger);
            Assert.Equal(LoggingLevel.Warning, logger.InternalLoggingLevel);
        }

        [Fact]
        public void LoggerKeepsLevelsUpToItsOwnWithTheCallersFrame()
        {
            // At Warning level, Verbose and Info are dropped while Warning and Error are kept,
            // each with its own level.
            var logger = new RecordingLogger(LoggingLevel.Warning);

            logger.LogVerbose("v");
            logger.LogInfo("i");
            logger.LogWarning("w");
            logger.LogError("e");

            Assert.Equal(new[] { "w", "e" }, logger.Events.Select(e => e.Message));
            Assert.Equal(LoggingLevel.Warning, logger.Events[0].Level);
            Assert.Equal(LoggingLevel.Error, logger.Events[1].Level);
            Assert.All(logger.Events, e => Assert.Equal(ThisClass + "LoggerKeepsLevelsUpToItsOwnWithTheCallersFrame", e.MethodName));
        }

        [Fact]
        public void LoggingLevelRules()
        {
            // Error against NoLogging does not log, while Verbose against Verbose does, so equal
            // levels pass.
            Assert.False(LoggingLevelUtils.MustLog(LoggingLevel.Error, LoggingLevel.NoLogging));
            Assert.True(LoggingLevelUtils.MustLog(LoggingLevel.Verbose, LoggingLevel.Verbose));
            var silent = new RecordingLogger(LoggingLevel.NoLogging);
            // Even an error carrying an exception produces no event at NoLogging.
            silent.LogError("e", new Exception("x"));
            Assert.Empty(silent.Events);
        }

        [Fact]
        public void LogHelperLogsThroughTheLoggerFromTheCaller()
        {
            var logger = new RecordingLogger(LoggingLevel.Verbose);

            // None of these three calls logs: the first has a null logger, the second an empty
            // message, and the third async arguments with no error.
            LogHelper.LogException(null, new Exception("ignored"));
            LogHelper.LogError(logger, "");
            LogHelper.LogAsyncArguments(logger, new AsyncCompletedEventArgs(null, false, null));
            Assert.Empty(logger.Events);

            // The context is joined to the exception text with ". Exception is: ". The async
            // arguments log the text of their Error.
            LogHelper.LogException(logger, "ctx", new InvalidOperationException("boom"));
            LogHelper.LogAsyncArguments(logger, new AsyncCompletedEventArgs(new TimeoutException("late"), false, null));

            Assert.Equal(2, logger.Events.Count);
            Assert.StartsWith("ctx. Exception is: System.InvalidOperationException: boom", logger.Events[0].Message);
            Assert.StartsWith("System.TimeoutException: late", logger.Events[1].Message);
            // Both helper paths log at Error level, and both report this test as the caller.
            Assert.All(logger.Events, e => Assert.Equal(LoggingLevel.Error, e.Level));
            Assert.All(logger.Events, e => Assert.Equal(ThisClass + "LogHelperLogsThroughTheLoggerFromTheCaller", e.MethodName));
        }

        [Fact]
        public void ExceptionFactoryAddsHelpDataAndUniqueId()
        {
            // The second argument becomes the tail of the unique id, after the caller's name and "
            // : ".
            Exception e = ExceptionFactory.CreateException("failed", "detail");
            ExceptionFactory.AddHelpData(e, "file", "a.txt");
            // Help data can be added one name and value at a time, or as rows of a two-column
            // array, and both end up in one dictionary.
            ExceptionFactory.AddHelpData(e, new[,] { { "size", "3" } });

            Assert.Equal("failed", e.Message);
            Assert.Equal(ThisClass + "ExceptionFactoryAddsHelpDataAndUniqueId : detail", ExceptionFactory.ReadUniqueId(e));
            Assert.Equal(new Dictionary<string, string> { { "file", "a.txt" }, { "size", "3" } }, ExceptionFactory.ReadHelpData(e));
            // The text form lists help data after "Help Data:" as one "name: value" per line, and
            // ends with "UniqueID:" and the id.
            string text = ExceptionFactory.ExceptionAsString(e);
            Assert.Contains("Help Data:" + Environment.NewLine + "file: a.txt" + Environment.NewLine + "size: 3", text);
            Assert.EndsWith("UniqueID:" + Environment.NewLine + ExceptionFactory.ReadUniqueId(e), text);
        }

        [Fact]
        public void ExceptionFactoryHresultRules()
        {
            // A non-zero HRESULT gives the exception an inner exception and a help entry holding
            // the code as eight hex digits.
            Exception e = ExceptionFactory.CreateException("failed", unchecked((int)0x80070057));
            Assert.Equal("failed", e.Message);
            Assert.NotNull(e.InnerException);
            Assert.Equal("80070057", ExceptionFactory.ReadHelpData(e)["HRESULT"]);

            // Zero is no HRESULT: no help data.
            Exception plain = ExceptionFactory.CreateException(0);
            Assert.Null(ExceptionFactory.ReadHelpData(plain));
            // Without detail text, the unique id is only the caller's name, with no " : " suffix.
            Assert.Equal(ThisClass + "ExceptionFactoryHresultRules", ExceptionFactory.ReadUniqueId(plain));
        }

        [Fact]
        public void FileLoggerWritesToItsFile()
        {
            // A fresh name for each run keeps this test's files apart from others in the shared
            // log folder.
            string name = "RenmevikTest" + Guid.NewGuid().ToString("N");
            string path;
            // The closing line is written when the logger is disposed at the end of this block, so
            // the file is read only after it.
            using (IFileComponentLogger logger = ReporterLibFactory.CreateFileComponentLogger(LoggingLevel.Information, name))
            {
                logger.LogInfo("hello");
                logger.LogVerbose("hidden");
                path = logger.Path;
            }

            string text = File.ReadAllText(path);
            File.Delete(path);
            // The file lies in Renmevik/Log under the temp folder, and its name begins with the
            // given name.
            Assert.StartsWith(Path.Combine(Path.GetTempPath(), "Renmevik", "Log", name), path);
            Assert.StartsWith("Log started", text);
            Assert.Contains("Device SDK", text);
            Assert.Contains("App Version", text);
            // Each entry line shows its level between " : " separators, and Verbose text is left
            // out at Information level.
            Assert.Contains(" : Information : ", text);
            Assert.Contains("hello", text);
            Assert.DoesNotContain("hidden", text);
            Assert.EndsWith("Log closed" + Environment.NewLine, text);
        }

        [Fact]
        public void FileLoggerKeepsTheNewestFiles()
        {
            string name = "RenmevikTest" + Guid.NewGuid().ToString("N");
            string directory = Path.Combine(Path.GetTempPath(), "Renmevik", "Log");
            Directory.CreateDirectory(directory);
            // Creates three files whose timestamp digits sort in the order 1, 2, 3, all earlier
            // than a file made now.
            for (int i = 0; i < 3; i++)
                File.WriteAllText(Path.Combine(directory, name + "2000010" + (i + 1) + "_00_00_00.log"), "");

            using (ReporterLibFactory.CreateFileComponentLogger(LoggingLevel.Error, name))
            {
            }

            // Three pre-made files plus the new one make four, but three remain and the first is
            // the 02 file, so the oldest was removed.
            string[] files = Directory.GetFiles(directory, name + "*.log").Select(Path.GetFileName).OrderBy(f => f).ToArray();
            // The files are deleted before the asserts run, so a failing assert leaves nothing
            // behind.
            foreach (string file in files)
                File.Delete(Path.Combine(directory, file));
            Assert.Equal(3, files.Length);
            Assert.Equal(name + "20000102_00_00_00.log", files[0]);
        }
    }
}
