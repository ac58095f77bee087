using System;
using System.Collections.Generic;

namespace Renmevik.Publishing.MediaGenerationService
{
	public class MediaGenerationJobSession
		: List<IMediaGenerationJob>
		, IMediaGenerationJobSession
	{
		/// <summary>
		/// Gets the current progress of the whole session as the average
		/// of the progress of all jobs in this session.
		/// </summary>
		public double SessionProgress
		{
			get
			{
				int jobCount = 0;
				double totalProgress = 0.0d;
				foreach (var job in this)
				{
					totalProgress += job.Progress;
					++jobCount;
				}

				// An empty session reports 1.0, so waiting on its progress finishes at once
				// instead of dividing by zero.
				if (jobCount == 0)
				{
					return 1.0d;
				}

				return totalProgress / jobCount;
			}
		}
	}
}
