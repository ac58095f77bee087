/*
 * Carries a consumer's name, state and buffering level; code outside this assembly can read the
 * state and level but only the assembly can set them, and each setter skips equal values so
 * bindings get a change notification only on a real change.
 */
using Renmevik.Common;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// The token to be used in consumption functions. It serves as unique identifier.
	/// </summary>
	public class ConsumerRegistrationToken : BindableObject
	{
		private string m_threadName;
		private ConsumerState m_state;
		private int m_bufferingLevel;

		/// <summary>
		/// The state starts Inactive and the buffering level starts at zero, so neither raises a
		/// notification until it first changes.
		/// </summary>
		internal ConsumerRegistrationToken(string threadName)
		{
			this.m_threadName = threadName;
			this.m_state = ConsumerState.Inactive;
		}

		internal string ThreadName
		{
			get { return this.m_threadName; }
		}

		public ConsumerState ConsumerState
		{
			get
			{
				return this.m_state;
			}
			internal set
			{
				if (this.m_state == value)
					return;

				this.m_state = value;
				this.RaisePropertyChanged("ConsumerState");
			}
		}

		public int BufferingLevel
		{
			get
			{
				return this.m_bufferingLevel;
			}
			internal set
			{
				if (this.m_bufferingLevel == value)
					return;

				this.m_bufferingLevel = value;
				this.RaisePropertyChanged("BufferingLevel");
			}
		}
	}
}
