/*
 * Checks logging output by sending it to a target that records each formatted line. The
 * constructor installs that target before each test, and Dispose resets level, filter and target
 * afterward. The shared "static state" collection keeps these tests from running at the same time
 * as others that change the same static context.
 */
using System;
using System.Collections.Generic;
using CALTAVIA.Common.Logging;
using Xunit;

namespace CALTAVIA.Common.Tests
{
    [Collection ("static state")]
    public class LoggingTests : IDisposable
    {
        /// <summary>
        /// Keeps only the formatted text; the other arguments are ignored.
        /// </summary>
        private class RecordingTarget : LogTarget
        {
            public readonly List<string> Lines = new List<string> ();

            public void Log (string name, LogLevel level, DateTime datetime, string formattedMessage, object message, object[] args)
            {
                Lines.Add (formattedMessage);
            }
        }

        private readonly RecordingTarget mTarget = new RecordingTarget ();

        public LoggingTests ()
        {
            LogContext.Target = mTarget;
        }

        public void Dispose ()
        {
            LogContext.Level = LogLevel.DEBUG;
            LogContext.Filter = null;
            LogContext.Target = null;
        }

        [Fact]
        public void LogInfoFormatsTheMessage ()
        {
            var logger = LogContext.GetLogger ("x");
            logger.LogInfo ("sum {0} + {1}", 2, 3);
            // With no arguments, the text is expected to pass through as it is, braces kept, and a
            // null message is expected to print as null.
            logger.LogInfo ("kept {0}");
            logger.LogWarn (null);
            // Each line takes the form [level letter]@logger name-> text, followed by a newline.
            Assert.Equal (new [] {
                "[I]@x-> sum 2 + 3" + Environment.NewLine,
                "[I]@x-> kept {0}" + Environment.NewLine,
                "[W]@x-> null" + Environment.NewLine
            }, mTarget.Lines);
        }

        [Fact]
        public void LevelAndFilterDropMessages ()
        {
            var logger = LogContext.GetLogger ("levels");
            // At WARN, info is dropped and error is kept; NONE drops even errors; and a filter
            // returning false drops a message that the level would let through.
            LogContext.Level = LogLevel.WARN;
            logger.LogInfo ("info");
            logger.LogError ("error");
            LogContext.Level = LogLevel.NONE;
            logger.LogError ("none");
            LogContext.Level = LogLevel.DEBUG;
            LogContext.Filter = (level, text) => !text.Contains ("drop");
            logger.LogDebug ("drop me");
            Assert.Equal (new [] { "[E]@levels-> error" + Environment.NewLine }, mTarget.Lines);
        }

        [Fact]
        public void LoggersAreCachedByName ()
        {
            Assert.Same (LogContext.GetLogger ("cached"), LogContext.GetLogger ("cached"));
            // A logger fetched without a name is expected to be named Global.
            Assert.Equal ("Global", LogContext.GetLogger ().Name);
        }
    }
}
