/*
 * Contract for one playable audio source with transport controls, volume and position, plus
 * failure and end events.
 */
using System;

namespace Renmevik.Component.Media
{
	public interface IAudioElement : IDisposable, IAudioElementEvents
	{
		void Play();

		void Pause();

		void Stop();

		Uri Source { get; set; }

		bool AutoPlay { get; set; }

		double Volume { get; set; }

		long Position { get; }

		long Duration { get; }
	}
}
