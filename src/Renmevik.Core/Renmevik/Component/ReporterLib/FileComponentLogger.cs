/*
 * Writes log entries to a timestamped text file under the system temp folder, on top of the level
 * filtering and call-site lookup of ComponentLogger. Either constructor calls OpenFile, which
 * trims older files with the same prefix, opens the new file, wraps it in a synchronized writer
 * and writes a header with runtime, device and app details. The inherited LogError, LogWarning,
 * LogInfo and LogVerbose methods build a LoggingEventArgs and pass it to the overridden Log, which
 * formats one line and writes it through that shared writer. Dispose writes a closing footer and
 * releases both writers, after which Log writes nothing.
 */
using System;
using System.Globalization;
using System.Text;
using System.IO;
using Android.OS;
using Android.App;
using Android.Content.PM;
using Android.Content;
using Environment = System.Environment;

namespace Renmevik.Component.ReporterLib
{
    /// <summary>
    /// Logger class for logging to file
    /// </summary>
    public class FileComponentLogger : ComponentLogger, IFileComponentLogger
    {
        //
        // M E M B E R S
        //

        //
        // F I E L D S
        //
        static private int MAXLOGFILE = 3;
        /// <summary>
        /// Full path of the current log file, set once by OpenFile; it includes the creation
        /// timestamp, so each logger instance gets its own file name.
        /// </summary>
        private string m_filePath;
        private TextWriter m_textWriter;
        /// <summary>
        /// Thread-safe wrapper around m_textWriter; Log and the header use it so lines from several
        /// threads do not interleave.
        /// </summary>
        private TextWriter m_synchronizedTextWriter;



        /// <summary>
        /// File path 
        /// </summary>
        virtual public string Path
        {
            get { return m_filePath; }
        }



        /// <summary>
        /// Constructor for the FileComponentLogger class
        /// </summary>
        /// <param name="loggingLevel"></param>
        /// <param name="fileName"></param>
        public FileComponentLogger(LoggingLevel loggingLevel, string fileName) :
            base(loggingLevel)
        {
            OpenFile(fileName);
        }



        /// <summary>
        /// Constructor for the FileComponentLogger class
        /// </summary>
        /// <param name="loggingLevel"></param>
        public FileComponentLogger(LoggingLevel loggingLevel) :
            base(loggingLevel)
        {
            // Default file name prefix, so log files become FileComponentLogger<timestamp>.log.
            OpenFile("FileComponentLogger");
        }



        /// <inheritdoc/>
        override public void Log(LoggingEventArgs loggingEventArgs)
        {
            base.Log(loggingEventArgs);
            // MustLog returns true when the entry level is at or below the configured level, e.g.
            // Warning (2) passes under Information (3) but Verbose (4) does not.
            if (!LoggingLevelUtils.MustLog(loggingEventArgs.Level, InternalLoggingLevel))
                return;
            // Null once Dispose has run, so logging after disposal is silently ignored.
            if (m_synchronizedTextWriter == null)
                return;

            base.Log(loggingEventArgs);

            // Uses the current culture, so the date format in each line can differ between
            // devices.
            string date = DateTime.Now.ToString();
            var stringBuilder = new StringBuilder();
            if (loggingEventArgs != null)
            {
                // LoggingEventArgs sets Filename to "Unknown" when the stack frame has no file
                // name or no method, so such lines show the method name instead of a file and line
                // number.
                if (loggingEventArgs.Filename == null || loggingEventArgs.Filename == "Unknown")
                {
                    stringBuilder.AppendFormat("{0} : {1} : Thread({2}-'{3}') : '{4}' : {5}",
                                                        date,
                                                        loggingEventArgs.Level.ToString(),
                                                        loggingEventArgs.ThreadId, loggingEventArgs.ThreadName,
                                                        loggingEventArgs.MethodName,
                                                        loggingEventArgs.Message);
                }
                else
                {
                    stringBuilder.AppendFormat("{0} : {1} : Thread({2}-'{3}') : '{4}' ({5}) : {6}",
                                                        date,
                                                        loggingEventArgs.Level.ToString(),
                                                        loggingEventArgs.ThreadId, loggingEventArgs.ThreadName,
                                                        loggingEventArgs.Filename,
                                                        loggingEventArgs.LineNumber,
                                                        loggingEventArgs.Message);
                }
            }
            else
            {
                stringBuilder.AppendFormat("{0} : UnknownFile (-1) : Unknown", date);
            }

            // Each line is flushed at once so the file stays current if the process ends abruptly;
            // write failures are swallowed so logging never throws into the caller.
            try
            {
                m_synchronizedTextWriter.WriteLine(stringBuilder.ToString());
                m_synchronizedTextWriter.Flush();
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Open the file for writing
        /// </summary>
        /// <param name="fileName"></param>
        private void OpenFile(string fileName)
        {
            string directoryName = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Renmevik"), "Log");
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            // The pattern matches any .log file whose name begins with fileName; sorting by name
            // orders them by timestamp because the yyyyMMdd_HH_mm_ss suffix sorts chronologically.
            string[] files = Directory.GetFiles(directoryName, fileName + "*.log");
            Array.Sort(files);
            // Deletes the oldest files so that, with MAXLOGFILE = 3, at most two old files remain
            // beside the new one; e.g. 5 files gives i = 0..2, removing 3 and keeping 2. With
            // fewer than 3 files the loop does not run.
            for (int i = 0; i <= files.Length - MAXLOGFILE; i++)
            {
                File.Delete(files[i]);
            }

            var time = DateTime.Now.ToString("yyyyMMdd_HH_mm_ss", CultureInfo.InvariantCulture);
            m_filePath = System.IO.Path.Combine(directoryName, fileName + time + ".log");
            // FileShare.ReadWrite lets other processes open the log while this writer holds it.
            m_textWriter = new StreamWriter(File.Open(m_filePath, FileMode.OpenOrCreate,
                FileAccess.ReadWrite, FileShare.ReadWrite));

            m_synchronizedTextWriter = TextWriter.Synchronized(m_textWriter);
            m_synchronizedTextWriter.WriteLine("Log started");
            m_synchronizedTextWriter.WriteLine(string.Format("User name      : '{0}'", Environment.UserName));
            m_synchronizedTextWriter.WriteLine(string.Format("Machine name   : '{0}'", Environment.MachineName));
            m_synchronizedTextWriter.WriteLine(string.Format("Version        : '{0}'", Environment.Version));
            m_synchronizedTextWriter.WriteLine(string.Format("OS Version     : '{0}'", Environment.OSVersion));
            m_synchronizedTextWriter.WriteLine(string.Format("Processor count: '{0}'", Environment.ProcessorCount));
            m_synchronizedTextWriter.WriteLine(string.Format("Working set    : '{0}'", Environment.WorkingSet));
            m_synchronizedTextWriter.WriteLine(string.Format("Device Manufacturer : '{0}'", Build.Manufacturer));
            m_synchronizedTextWriter.WriteLine(string.Format("Device Model        : '{0}'", Build.Model));
            m_synchronizedTextWriter.WriteLine(string.Format("Device Product      : '{0}'", Build.Product));
            m_synchronizedTextWriter.WriteLine(string.Format("Device              : '{0}'", Build.Device));
            m_synchronizedTextWriter.WriteLine(string.Format("Device SDK          : '{0}'", (int)Build.VERSION.SdkInt));
            // Querying the Android application context and package info may fail; any exception
            // only omits the app lines, and the header still ends with the separator.
            try
            {
                Context context = global::Android.App.Application.Context.ApplicationContext;
                if (context != null)
                {
                    // Stays 0 when the context has no ApplicationInfo.
                    int targetSdkVersion = 0;
                    ApplicationInfo appInfo = context.ApplicationInfo;
                    if (appInfo != null)
                    {
                        targetSdkVersion = (int)appInfo.TargetSdkVersion;
                    }
                    m_synchronizedTextWriter.WriteLine(string.Format("App Target SDK      : '{0}'", targetSdkVersion));

                    String versionName = context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
                    m_synchronizedTextWriter.WriteLine(string.Format("App Version         : '{0}'", versionName));
                }
            }
            catch (Exception)
            {
            }
            m_synchronizedTextWriter.WriteLine("---------------------------------------");
            m_synchronizedTextWriter.Flush();
        }



        /// <summary>
        /// Standard IDisposable implementation
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }



        /// <summary>
        /// Standard IDisposable implementation
        /// </summary>
        /// <param name="disposing"></param>
        virtual protected void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Release here all managed resources
                if (m_textWriter != null)
                {
                    // The footer is written through the unwrapped writer, which is disposed first
                    // so the footer is flushed to the file before it closes.
                    m_textWriter.WriteLine("---------------------------------------");
                    m_textWriter.WriteLine("Log closed");
                    m_textWriter.Dispose();
                    m_textWriter = null;
                }
                if (m_synchronizedTextWriter != null)
                {
                    m_synchronizedTextWriter.Dispose();
                    // Clearing the fields makes a second Dispose do nothing and makes Log return
                    // early.
                    m_synchronizedTextWriter = null;
                }
            }
        }
    }
}
