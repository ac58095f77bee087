using System;
using Renmevik.Common;
using Renmevik.Component.Media;

using Renmevik.Model.Drawing;

namespace Renmevik.Component.MediaCore
{
	/// <summary>
	/// Implementation of a core player using a very generic timed loop
	/// </summary>
	public class GenericCorePlayer : GenericCorePlayerBase
	{
		public GenericCorePlayer(ITimelineObjectFactory timelineObjectFactory, IVisualObjectFactory visualObjectFactory,
		                         IDrawingDevice drawingDevice, IPlatformVideoCapabilities platformVideoCapabilities)
		{
			Init(timelineObjectFactory, visualObjectFactory, drawingDevice, platformVideoCapabilities);
		}

		protected override void DisposeDerived()
		{
			base.DisposeDerived();
		}

		#region Engine methods

		/// <summary>
		/// Returns true because this player drives its own timer instead of an external render
		/// loop.
		/// </summary>
		public override bool HasTimedRenderLoop
		{
			get { return true; }
		}

		/// <summary>
		/// Running means a timer exists; StopEngine clears it and StartEngine creates a new one.
		/// </summary>
		public override bool IsEngineRunning
		{
			get { return m_timer != null; }
		}

		/// <summary>
		/// Resets position, fills the buffer and draws once before the timer starts, so the first
		/// tick already has content ready.
		/// </summary>
		public override void StartEngine()
		{
			// stop engine if already running
			StopEngine();


			// set initial position to 0
			m_position = 0;

			// fill buffer
			FillBuffer();

			// update to make changes take place
			Update();

			// start local timer
			m_timer = new IntervalDispatcherTimer(40, Timer_Tick);
		}

		public override void StopEngine()
		{
			if (m_timer != null)
			{
				m_timer.Cancel();
				m_timer = null;
			}
		}

		/// <summary>
		/// Stop the engine, but not when swtiching between scenes must work to stop the drawing
		/// engine
		/// </summary>
		public override void StopEngine2()
		{
			// it's ok not to stop the clock for this core player because
			// we don't run a core loop, we run an independent timer on its own thread
		}

		private void Timer_Tick()
		{
			// Ticks that arrive after StopEngine has cleared the timer are ignored.
			if (m_timer == null)
			{
				return;
			}

			try
			{
				bool hasChanges = Update();

				// update next buffer to progressively fill the buffer
				// (scale is adjusted when playback speed is different from 1.0)
				int updateFillBufferFrequency = System.Math.Max(m_platformVideoCapabilities.UpdateToFillBufferRatio, 1);
				if (hasChanges && m_ticks % updateFillBufferFrequency == 0)
				{
					FillBuffer();
				}
			}
			catch (Exception)
			{
			}

			// Counts every tick that passed the stop check, whether or not it had changes.
			m_ticks++;
		}

		public override void LockDocument(IObjectBase obj)
		{
			// nothing to do
		}

		public override void UnlockDocument(IObjectBase obj)
		{
			// nothing to do
		}
		#endregion

		#region Fields

		int m_ticks;
		IntervalDispatcherTimer m_timer;

		#endregion
	}
}
