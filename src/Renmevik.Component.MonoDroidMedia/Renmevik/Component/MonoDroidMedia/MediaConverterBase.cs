/*
 * Holds the state and progress reporting shared by media converters: derived classes implement
 * Start, CancelAndCleanUp and CleanUp and drive State, which raises StateChanged only on real
 * transitions. UpdateProgress ignores regressions and throttles ProgressChanged to one-percent
 * steps, posting to the dispatcher off its thread. Disposal cancels a running conversion,
 * otherwise it only cleans up.
 */
using System;
using Renmevik.Common;
using Renmevik.Component.Media;

namespace Renmevik.Component.MonoDroidMedia
{
	public abstract class MediaConverterBase : DisposableObject, IMediaConverter
	{
		#region Members

		protected IConversionDocument m_conversionDocument;
		/// <summary>
		/// Passed to StateChanged whenever m_conversionDocument is null.
		/// </summary>
		protected IConversionDocument m_conversionDocumentForNotification;

		protected MediaConverterState m_state;
		protected Progress m_progress;

		#endregion Members

		#region Lifecycle

		public MediaConverterBase()
		{
			m_state = MediaConverterState.Idle;
		}

		protected override void DisposeDerived()
		{
			Logger.LogInfo(">>>>>>>>>>>>>>>>>>>>>>>>>>> MediaConverterBase.DisposeDerived");
			// Disposing mid-conversion goes through cancellation with Cancelled as target state;
			// otherwise only cleanup runs.
			if( m_state == MediaConverterState.Converting )
			{
				Logger.LogInfo("  MediaConverterBase.DisposeDerived: still converting, before Cancel");
				this.CancelAndCleanUp(MediaConverterState.Cancelled, null);
				Logger.LogInfo("  MediaConverterBase.DisposeDerived: still converting, after Cancel");
			}
			else
			{
				Logger.LogInfo("  MediaConverterBase.DisposeDerived: before Cleanup");
				this.CleanUp();
				Logger.LogInfo("  MediaConverterBase.DisposeDerived: after Cleanup");
			}
		}

		#endregion Lifecycle

		#region Commands

		public event MediaConverterStateChangedHandler StateChanged;
		public event MediaConverterProgressChangedHandler ProgressChanged;

		#endregion Commands

		#region IMediaConverter

		public virtual void Cancel()
		{
			this.CancelAndCleanUp(MediaConverterState.Cancelled, null);
		}

		public virtual void Reset()
		{
			if (State == MediaConverterState.Converting)
				throw new MediaComponentException("MediaConverterBase.Reset() cannot be called while Converting, please Cancel() first and wait for the Cancelled state being notified");

			// Idle as target state returns the converter to its start; progress is then zeroed and
			// reported.
			this.CancelAndCleanUp(MediaConverterState.Idle, null);
			m_progress.Current = 0;
			this.UpdateProgress(0);
		}

		public abstract void Start(IConversionDocument conversionDocument);

		public MediaConverterState State
		{
			get => m_state;
            protected set
			{
				// Assigning the current state is a no-op, so listeners get each transition once
				// with old and new values.
				if (m_state == value)
					return;

				var oldState = m_state;
				m_state = value;

				if (StateChanged != null)
                    StateChanged(this, m_conversionDocument ?? m_conversionDocumentForNotification, oldState, m_state);
			}
		}

		public Progress Progress => m_progress;
		public Exception Error { get; private set; }

        protected void SetState(MediaConverterState newState, Exception error)
        {
            // Error is set first so StateChanged handlers read the matching error.
            Error = error;
            State = newState;
        }

        protected void SetStateAsync(MediaConverterState newState, Exception error)
        {
            // The change and its StateChanged are queued to run later on the dispatcher.
            ExtendedDispatcher.Dispatcher.BeginInvoke((Action)(() => SetState(newState, error)));
        }

        #endregion IMediaConverter

        #region Progress

        protected abstract void CancelAndCleanUp(MediaConverterState newState, Exception error);
        protected abstract void CleanUp();

        protected double m_lastNotifiedProgressRatio;

        protected void UpdateProgress(double convertedBytes)
		{
			// Progress only moves forward; a smaller byte count is dropped.
			if (convertedBytes < m_progress.Current)
			{
				return;
			}

			m_progress.Current = convertedBytes;

			// Fire the notification only when there is real change
			var ratio = m_progress.Ratio;
			// Example: last notified 0.42, ratio 0.425 is skipped, 0.43 fires; 0 and 1 fire
			// regardless of step.
			if ((ratio == 0 || ratio == 1 || System.Math.Abs(ratio - m_lastNotifiedProgressRatio) >= 0.01) && ProgressChanged != null)
			{
                Logger.Log($"MediaConverter.UpdateProgress={m_progress.Current}/{m_progress.Total}");
				Logger.Log("MediaConverter.UpdateProgress before notification");
                // The posted path repeats the null check because handlers may be removed before it
                // runs.
                if (ExtendedDispatcher.Dispatcher.CheckAccess())
                    ProgressChanged(this);
                else
				    ExtendedDispatcher.Dispatcher.BeginInvoke((Action) (() =>
				    {
					    ProgressChanged?.Invoke(this);
				    }));

                m_lastNotifiedProgressRatio = ratio;
				Logger.Log("MediaConverter.UpdateProgress after notification");
			}
		}

        #endregion Progress
    }
}
