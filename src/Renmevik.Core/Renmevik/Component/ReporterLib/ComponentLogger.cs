using System;
using System.Linq;
using System.Diagnostics;

namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Base class for logger classes
    /// </summary>
    public class ComponentLogger : IComponentLogger
    {
        //
        // M E M B E R S
        //


        //
        // F I E L D S
        //
        private LoggingLevel m_internalLogginglevel;


        //
        // C O N S T R U C T O R S
        //

        /// <summary>
        /// Constructor for the ComponentLogger class
        /// </summary>
        /// <param name="loggingLevel"></param>
        public ComponentLogger(LoggingLevel loggingLevel = LoggingLevel.NoLogging)
        {
            m_internalLogginglevel = loggingLevel;
        }



        //
        // P R O P E R T I E S
        //


        /// <summary>
        /// Logging level
        /// </summary>
        virtual public LoggingLevel InternalLoggingLevel
        {
            get => m_internalLogginglevel;
            set => m_internalLogginglevel = value;
        }



        //
        // M E T H O D S
        //

        #region IComponentLogger Members InheritDoc

        /// <inheritdoc/>
        virtual public void LogError(string message, Exception exception)
        {
            // Passing 1 skips this wrapper frame, so the frame search starts at whoever called
            // into the logger.
            LogError(message, exception, 1);
        }

        /// <inheritdoc/>
        virtual public void LogError(Exception exception)
        {
            LogError(exception, 1);
        }

        /// <inheritdoc/>
        virtual public void LogError(string message)
        {
            LogError(message, 1);
        }



        /// <inheritdoc/>
        virtual public void LogWarning(string message)
        {
            LogWarning(message, 1);
        }



        /// <inheritdoc/>
        virtual public void LogVerbose(string message)
        {
            LogVerbose(message, 1);
        }



        /// <inheritdoc/>
        virtual public void LogInfo(string message)
        {
            LogInfo(message, 1);
        }



        /// <inheritdoc/>
        virtual public void Log(LoggingEventArgs loggingEventArgs)
        {
        }

        #endregion



        #region IComponentLogger members with skipFramesCount InheritDoc

        /// <inheritdoc/>
        virtual public void LogError(string message, Exception exp, int skipFramesCount)
        {
            // A null exception formats as an empty string here, because ExceptionAsString returns
            // null for it.
            string msg = string.Format("{0}. Exception is: {1}", message, ExceptionFactory.ExceptionAsString(exp));
            LogError(msg, skipFramesCount);
        }

        /// <inheritdoc/>
        virtual public void LogError(Exception exp, int skipFramesCount)
        {
            string msg = ExceptionFactory.ExceptionAsString(exp);
            LogError(msg, skipFramesCount);
        }

        /// <inheritdoc/>
        virtual public void LogError(string message, int skipFramesCount)
        {
            // The level check comes before the stack walk, so filtered-out messages never pay for
            // building StackFrame objects.
            if (!LoggingLevelUtils.MustLog(LoggingLevel.Error, InternalLoggingLevel))
                return;
            StackFrame sf = InterestingStackFrame(skipFramesCount);
            Log(CreateLogginEventArgs(message, LoggingLevel.Error, sf));
        }

        /// <inheritdoc/>
        virtual public void LogWarning(string message, int skipFramesCount)
        {
            if (!LoggingLevelUtils.MustLog(LoggingLevel.Warning, InternalLoggingLevel))
                return;
            StackFrame sf = InterestingStackFrame(skipFramesCount);
            Log(CreateLogginEventArgs(message, LoggingLevel.Warning, sf));
        }

        /// <inheritdoc/>
        virtual public void LogVerbose(string message, int skipFramesCount)
        {
            if (!LoggingLevelUtils.MustLog(LoggingLevel.Verbose, InternalLoggingLevel))
                return;
            StackFrame sf = InterestingStackFrame(skipFramesCount);
            Log(CreateLogginEventArgs(message, LoggingLevel.Verbose, sf));
        }

        /// <inheritdoc/>
        virtual public void LogInfo(string message, int skipFramesCount)
        {
            if (!LoggingLevelUtils.MustLog(LoggingLevel.Information, InternalLoggingLevel))
                return;
            StackFrame sf = InterestingStackFrame(skipFramesCount);
            Log(CreateLogginEventArgs(message, LoggingLevel.Information, sf));
        }

        #endregion



        //
        // P R I V A T E   M E T H O D S
        //

        /// <summary>
        /// Extract most usefull StackFrame in the Stack, by removing all the "Common Reporter" and logger interface frames
        /// </summary>
        /// <param name="skipFramesCount"></param>
        /// <returns></returns>
        private StackFrame InterestingStackFrame(int skipFramesCount)
        {
            // Five frames from skipFramesCount upwards are probed; a call chain deeper than that
            // inside the logger still reports a logger frame.
            var sf1 = new StackFrame(skipFramesCount, true);
            var sf2 = new StackFrame(skipFramesCount + 1, true);
            var sf3 = new StackFrame(skipFramesCount + 2, true);
            var sf4 = new StackFrame(skipFramesCount + 3, true);
            var sf5 = new StackFrame(skipFramesCount + 4, true);
            StackFrame[] sfArr = new StackFrame[] { sf1, sf2, sf3, sf4, sf5 };

            StackFrame interestingStackFrame = null;
            foreach (StackFrame sf in sfArr)
            {
                // Assigned before the checks, so if every frame is skipped the last probed frame
                // is returned rather than null.
                interestingStackFrame = sf;
                if (sf == null)
                    continue;
                var m = sf.GetMethod();
                if (m == null)
                    continue;
                var type = m.ReflectedType;
                if (type == null)
                    continue;
                var interfaces = type.GetInterfaces();
                // Frames whose type implements IComponentLogger are skipped, so logger subclasses,
                // including FileComponentLogger, are never reported as the source.
                if (interfaces != null && interfaces.Count() > 0 && interfaces.Contains(typeof(IComponentLogger)))
                    continue;
                // Any type whose full name contains "ReporterLib" is skipped too, which covers
                // LogHelper and ExceptionFactory in this namespace.
                if ((!string.IsNullOrEmpty(type.FullName)) && type.FullName.Contains("ReporterLib"))
                    continue;
                break;
            }

            return interestingStackFrame;
        }

        /// <summary>
        /// Create a new instance of the LoggingEventArgs
        /// </summary>
        /// <param name="message"></param>
        /// <param name="level"></param>
        /// <param name="stackFrame"></param>
        /// <returns></returns>
        private LoggingEventArgs CreateLogginEventArgs(string message, LoggingLevel level, StackFrame stackFrame)
        {
            LoggingEventArgs eaLoggingEvent = new LoggingEventArgs(message, level, stackFrame);
            return eaLoggingEvent;
        }
    }
}
