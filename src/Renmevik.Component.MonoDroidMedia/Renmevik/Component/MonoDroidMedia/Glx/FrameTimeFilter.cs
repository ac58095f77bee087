using System;
using System.Collections.Generic;
using Renmevik.Component.Media;

namespace Renmevik.Component.MonoDroidMedia.Glx
{
	using Math = System.Math;
	/// <summary>
	/// Drop or duplicate frames to enforce the correct output frame rate.
	/// A timestamp is pushed to the frame rate converter for each (input) frame.
	/// The figures out the number of output frames the be produces and calls the provided action for 
	/// each frame.
	/// </summary>
	public class FrameTimeFilter
	{
		double m_externalInputFramerate = 0;
		double m_computedInputFramerate = 0;
		double m_inputFramerate = 0;
		double m_outputFramerate = 0;

		/// <summary>
		/// double.MinValue marks "no frame seen yet"; SetFramerates restores this marker whenever a
		/// rate changes.
		/// </summary>
		double m_firstInputFrameTime = double.MinValue;
		double m_lastInputFrameTime = double.MinValue;
		double m_inputDeltaSum = double.MinValue;
		double m_inputDeltaMean = double.MinValue;
		int m_inputFrameCount = 0;

		double m_firstOutputFrameTime = double.MinValue;
		double m_lastOutputFrameTime = double.MinValue;
		int m_frameCount = 0;

		List<double> m_inputDeltas;
		List<InputDeltaDescriptor> m_inputDeltaDescriptors;


		public FrameTimeFilter ()
		{
			m_inputDeltas = new List<double> ();
			m_inputDeltaDescriptors = new List<InputDeltaDescriptor> ();

			m_computedInputFramerate = 0;
		}

		/// <summary>
		/// Set an input frame rate that is obtained from exterior means.
		/// Only if the component can not estimate the input frame rate its self 
		/// should this method be called.
		/// </summary>
		public void SetExternalInputFramerate (double inputFramerate)
		{
			m_externalInputFramerate = inputFramerate;
			UpdateInputFramerate ();
		}

		public void SetOutputFramerate (double outputFramerate)
		{
			SetFramerates (m_inputFramerate, outputFramerate);
		}

		private void UpdateInputFramerate ()
		{
			// A measured input rate always wins over the external one once it exists.
			if (m_computedInputFramerate > 0) {
				SetFramerates (m_computedInputFramerate, m_outputFramerate);
			} else {
				SetFramerates (m_externalInputFramerate, m_outputFramerate);
			}


		}

		private void SetFramerates (double inputFramerate, double outputFramerate)
		{
			// An unchanged pair returns early, so the output timeline is not reset needlessly.
			if (inputFramerate == m_inputFramerate && outputFramerate == m_outputFramerate)
				return;

			Logger.LogInfo ("****************************");
			Logger.LogInfo (string.Format ("**************************** framerates changed input={0} output={1}",
					inputFramerate, outputFramerate));
			Logger.LogInfo ("****************************");
			m_inputFramerate = inputFramerate;
			m_outputFramerate = outputFramerate;

			// Output timing is restarted after any rate change so old spacing is not compared
			// against the new rates.
			m_firstInputFrameTime = double.MinValue;
			m_lastInputFrameTime = double.MinValue;
			m_firstOutputFrameTime = double.MinValue;
			m_lastOutputFrameTime = double.MinValue;
			m_frameCount = 0;
		}


		/// <summary>
		/// Get the input frame rate.
		/// </summary>
		/// <returns>framerate</returns>
		public double GetInputFrameRate ()
		{
			return m_inputFramerate;
		}


		/// <summary>
		/// Get the frame rate that has been measured.
		/// </summary>
		/// <returns>framerate</returns>
		public double GetComputedOutputFrameRate ()
		{
			// Returns 0 until at least one spaced output frame has been counted after a reset.
			if (m_lastOutputFrameTime <= m_firstOutputFrameTime || m_frameCount <= 0) {
				return 0;
			}
			var delta = (m_lastOutputFrameTime - m_firstOutputFrameTime) / m_frameCount;
			var outputFramerate = 1 / delta;
			return outputFramerate;
		}

		/// <summary>
		/// Add a frame time, might produce zero, one or several (nearly) equally spaced times (in nanoseconds) .
		/// Returns 1 when the provided action was invoked, 0 when the frame was dropped.
		/// </summary>
		/// <param name="frameTimeNs">the frame time</param>
		/// <param name="frameTimeFilterAction"></param>
		/// <returns>1 if a frame was output, otherwise 0</returns>
		public int AddFrameTime (long frameTimeNs, FrameTimeFilterAction frameTimeFilterAction)
		{
			var inputFrameTime = Util.NsToSecs (frameTimeNs);

			if (m_firstInputFrameTime == double.MinValue) {
				// computation of input framerate
				m_firstInputFrameTime = inputFrameTime;
				m_inputDeltaSum = 0;
				m_inputDeltaMean = 0;
			} else {
				var inputFrameDelta = inputFrameTime - m_lastInputFrameTime;
				m_inputDeltaSum += inputFrameDelta;
				m_inputDeltas.Add (inputFrameDelta);
			}
			// The estimate is attempted on every frame until it succeeds, and is then frozen;
			// later deltas are collected but never used.
			if (m_computedInputFramerate == 0) {
				// This can change the input rate, and SetFramerates then resets the output
				// timeline, so the next frame restarts it below.
				ComputeInputFramerate ();
			}
			m_lastInputFrameTime = inputFrameTime;

			// computation of output framerate
			if (m_firstOutputFrameTime == double.MinValue) {
				m_firstOutputFrameTime = inputFrameTime;
				m_lastOutputFrameTime = inputFrameTime;
				frameTimeFilterAction.Invoke (frameTimeNs, null);
				return 1;
			}

			// With no usable rate on either side every frame is passed through unchanged.
			if (m_inputFramerate <= 0 || m_outputFramerate <= 0) {

				// pass thru
				m_lastOutputFrameTime = inputFrameTime;
				frameTimeFilterAction.Invoke (frameTimeNs, null);
				return 1;
			}

			var outputDelta1 = 1 / m_outputFramerate;
			var inputDelta1 = 1 / m_inputFramerate;
			var delta = Math.Min (inputDelta1, outputDelta1);
			var expectedOutputFrameTime1 = m_lastOutputFrameTime + outputDelta1;
			// A frame within a quarter of the smaller period of the expected time counts as on
			// time. For 30 fps in and 25 fps out, delta is 1/30 s and tolerance about 8.3 ms.
			var tolerance = delta / 4;

			if (inputFrameTime < expectedOutputFrameTime1 - tolerance) {
				// drop the frame and do nothing
				return 0;
			}

			if (inputFrameTime < expectedOutputFrameTime1 + tolerance) {
				// good spot, output one frame
				m_lastOutputFrameTime = inputFrameTime;
				++m_frameCount;
				frameTimeFilterAction.Invoke (frameTimeNs, null);
				return 1;
			}
			// here computedOutputFrameTime > inputFrameTime + tolerance

			// number of expected frame cardinality: 0, 1, 2, 3, ... between lastOutputFrameTime and inputFrameTime
			var remainder = (inputFrameTime - m_lastOutputFrameTime) / outputDelta1;
			var nbFramesToOutput = Math.Round (remainder);

			// check if remainder is close to an integer
			if (Math.Abs (remainder - nbFramesToOutput) < 0.1) {
				// good spot, produce several frames
				m_lastOutputFrameTime = inputFrameTime;
				// Only one action call is made even though several periods are counted;
				// m_frameCount advances by all of them.
				m_frameCount += (int)nbFramesToOutput;
				frameTimeFilterAction.Invoke (frameTimeNs, null);
				return 1;
			}

			// remainder is not close to an integer
			// how many frames to output
			var nbFramesToOutputInt = (int)Math.Floor (remainder);
			if (nbFramesToOutputInt >= 1) {
				// The emitted time snaps to the output grid instead of the input time, so drift
				// does not build up.
				var computedOutputFrameTime = m_lastOutputFrameTime + nbFramesToOutputInt * outputDelta1;
				var outputFrameTimeNs = Util.SecsToNs (computedOutputFrameTime);
				m_lastOutputFrameTime = computedOutputFrameTime;
				m_frameCount += nbFramesToOutputInt;
				frameTimeFilterAction.Invoke (outputFrameTimeNs, null);
				return 1;
			}

			// Here we have remainder < 1, where m_lastOutputFrameTime, m_frameCount are unchanged.
			// We need do nothing to respect input rate over output rate.
			return 0;
		}




		/// <summary>
		/// Estimate the input framerate.
		/// Delta is the delta between 2 consecutive frames.
		/// The result is somewhat strict. It only work if all frames are strictly
		/// equaly spaced. There a downward the result tend to to  be slighly lesser then the actual frame rate.
		/// </summary>
		void ComputeInputFramerate ()
		{
			var numSamples = m_inputDeltas.Count;
			// At least 100 deltas are needed before an estimate is attempted.
			if (numSamples < 100)
				return;

			var tolerance = 0.001;	// 1 ms

			var idds = new List<InputDeltaDescriptor> ();

			// Group the deltas into descriptors.
			for (var sampleIndex = 0; sampleIndex < numSamples; sampleIndex++) {
				InputDeltaDescriptor idd = null;

				var delta = m_inputDeltas [sampleIndex];
				// find an idd that accepts this delta
				for (var index = 0; index < idds.Count; index++) {
					InputDeltaDescriptor iddTmp = idds [index];

					if (Math.Abs (delta - iddTmp.Delta) < tolerance) {
						idd = iddTmp;
						break;
					}
				}

				// did not find an idd, create one
				if (idd == null) {
					// create an idd
					idd = new InputDeltaDescriptor ();
					idd.Delta = delta;
					idd.DeltaSum = 0;

					var doInsert = false;
					// Insert an idd before an idd with larger Delta!
					// I want the list of idds sorted by increasing Delta.
					for (var index = 0; index < idds.Count; index++) {
						var iddTmp = idds [index];

						if (idd.Delta < iddTmp.Delta) {
							idds.Insert (index, idd);
							doInsert = true;
							break;
						}
					}

					if (!doInsert)
						idds.Add (idd);
				}

				idd.Deltas.Add (delta);
				idd.DeltaSum += delta;
				idd.DeltaMean = idd.DeltaSum / idd.Count;
				// Delta tracks the running mean, so the group's matching centre moves as members
				// are added.
				idd.Delta = idd.DeltaMean;
			}

			Logger.LogInfo ("---------------------- ComputeInputFramerate phase 1 ------------------------");
			for (var index = 0; index < idds.Count; index++) {
				var idd = idds [index];
				Logger.LogInfo (string.Format ("InputDeltaDescriptor[{0}] n={1} deltaMean={2:F5} frameRate={3:F5}", index,
						idd.Count, idd.DeltaMean, idd.Framerate));
			}


			Logger.LogInfo ("---------------------- ComputeInputFramerate phase 2: merge close neighbors ------------------------");
			// Merge neighbors if closer then tolerance
			for (var index = 0; index < idds.Count - 1; index++) {
				InputDeltaDescriptor iddL = idds [index];
				InputDeltaDescriptor iddH = idds [index + 1];

				if (Math.Abs (iddL.DeltaMean - iddH.DeltaMean) < tolerance) {
					Logger.LogInfo (string.Format ("Merge [{0}] into [{1}]", index, (index + 1)));
					iddH.Merge (iddL);
				}

				Logger.LogInfo (string.Format ("InputDeltaDescriptor[{0}] n={1} deltaMean={2:F5} frameRate={3:F5}", index,
						iddL.Count, iddL.DeltaMean, iddL.Framerate));
			}

			Logger.LogInfo ("---------------------- ComputeInputFramerate phase 3: remove outliers ------------------------");
			// Remove outliers from the group of deltas
			for (var index = 0; index < idds.Count; index++) {
				InputDeltaDescriptor idd = idds [index];
				// Trims roughly the lowest 5% and highest 5% of each group's sorted deltas. Empty
				// groups return early.
				idd.RemoveOutliers (0.05, 0.95);

				Logger.LogInfo (string.Format ("InputDeltaDescriptor[{0}] n={1} deltaMean={2:F5} frameRate={3:F5}", index,
						idd.Count, idd.DeltaMean, idd.Framerate));
			}

			Logger.LogInfo ("---------------------- ComputeInputFramerate phase 4: select best idd ------------------------");
			var lowLevelIndex = -1;
			var highCount = 0;
			var highLevelIndex = -1;

			for (var index = 0; index < idds.Count; index++) {
				InputDeltaDescriptor idd = idds [index];
				if (idd.Count > highCount) {
					highCount = idd.Count;
					highLevelIndex = index;
				}

				// lowLevelIndex is the first group, by smallest delta, that holds more than a
				// quarter of all samples. highLevelIndex is the largest group.
				if (lowLevelIndex < 0 && idd.Count > numSamples / 4) {
					lowLevelIndex = index;
				}
			}

			// Prefers the smaller-delta group, meaning the higher frame rate, of the two
			// candidates. If no group passes the quarter threshold, the largest group is used.
			var selectedIndex = Math.Min (highLevelIndex, lowLevelIndex);
			if (lowLevelIndex < 0) {
				selectedIndex = highLevelIndex;
			}

			var selectedIdd = idds [selectedIndex];

			// Choose the lowest deltaMean.
			m_computedInputFramerate = selectedIdd.Framerate;
			Logger.LogInfo (string.Format ("Selected InputDeltaDescriptor[{0}]. m_computedInputFramerate={1:F5}",
					selectedIndex, m_computedInputFramerate));
			// Applies the new estimate immediately. This resets the output timeline in the middle
			// of AddFrameTime.
			UpdateInputFramerate ();
		}


		class InputDeltaDescriptor
		{
			public double Delta = 0;
			public double DeltaSum = 0;
			public double DeltaMean = 0;

			public List<double> Deltas = new List<double> ();

			public int Count {
				get { return Deltas.Count; }
			}

			public double Framerate {
				get {
					if (DeltaMean <= 0)
						return 0;
					return 1.0 / DeltaMean;
				}
			}

			void Clear()
			{
				Delta = 0;
				DeltaSum = 0;
				DeltaMean = 0;
				Deltas.Clear ();
			}

			public void ComputeMean()
			{
				var count = Deltas.Count;
				if (count == 0) {
					Delta = 0;
					DeltaSum = 0;
					DeltaMean = 0;
					return;
				}

				var sum = 0.0;
				for (int i = 0; i < count; i++)
				{
					sum += Deltas[i];	
				}
				DeltaSum = sum;
				DeltaMean = sum / count;
				Delta = DeltaMean;
			}

			public void RemoveOutliers(double lowPercentile, double highPercentile)
			{
				var count = Deltas.Count;

				// I need not be too accurate here, IE floor is probably not neccessary
				var imin = (int)Math.Floor (count * lowPercentile);

				// I need not be too accurate here, IE ciel is probably not neccessary
				var imax = (int)Math.Ceiling (count * highPercentile);

				// Small groups, where both bounds reach the ends of the list, are left untouched.
				if (imin <= 0 && imax >= count) {
					return;
				}

				if (imin > imax)
					return;

				var deltas = new List<double> ();
				deltas.AddRange (this.Deltas);
				deltas.Sort ();

				this.Deltas.Clear ();

				for (var index = imin; index <= imax; index++) {
					Deltas.Add (deltas [index]);
				}

				ComputeMean ();
			}

			public void Merge(InputDeltaDescriptor idd)
			{
				this.Deltas.AddRange (idd.Deltas);
				// Recomputes the sum, mean and Delta from the combined list, not by averaging the
				// two means.
				ComputeMean ();
				//clear the deltas that are merged
				idd.Clear();
			}
		}

	}
}
