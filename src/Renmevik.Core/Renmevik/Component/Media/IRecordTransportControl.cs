/*
 * Record commands with an optional preroll on start and an optional delay on stop, both defaulting
 * to 0.
 */
using System;

namespace Renmevik.Component.Media
{
	#region IRecordTransportControl

	public interface IRecordTransportControl : IControlInterface
	{
		void	StartRecord		(Int64 preroll = 0);
		void	StopRecord		(Int64 delay = 0);
		void    CancelRecord    ();
		bool	IsRecording		{ get; }
	}

	#endregion
}
