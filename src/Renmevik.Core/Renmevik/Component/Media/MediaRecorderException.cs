/*
 * Recorder exception carrying a MediaRecorderErrorType, which also decides whether the recorded
 * file is still usable and is appended to the message.
 */
namespace Renmevik.Component.Media
{
	using System;

	public class MediaRecorderException : MediaComponentException
	{
		private MediaRecorderErrorType m_errorType;

		public MediaRecorderException(MediaRecorderErrorType errorType)
		{
			m_errorType = errorType;
		}

		public MediaRecorderException(MediaRecorderErrorType errorType, string message)
			: base(message)
		{
			m_errorType = errorType;
		}

		public MediaRecorderException(MediaRecorderErrorType errorType, string message, Exception innerException)
			: base(message, innerException)
		{
			m_errorType = errorType;
		}

		public MediaRecorderErrorType ErrorType
		{
			get { return m_errorType; }
			set { m_errorType = value; }
		}

		/// <summary>
		/// True only for the three error types listed, the cases in which the file written so far
		/// counts as valid.
		/// </summary>
		public bool IsRecordedFileValid
		{
			get
			{
				return ErrorType == MediaRecorderErrorType.WriteErrorValidFile
					|| ErrorType == MediaRecorderErrorType.RecordingInterruptedValidFile
					|| ErrorType == MediaRecorderErrorType.MaxRecordingDurationExceeded;
			}
		}

		public override string Message
		{
			get
			{
				// Reads the current error type, so a change made through the setter shows up, e.g.
				// "Write failed - Code is WriteErrorValidFile".
				return string.Format("{0} - Code is {1}", base.Message, this.m_errorType.ToString());
			}
		}
	}
}
