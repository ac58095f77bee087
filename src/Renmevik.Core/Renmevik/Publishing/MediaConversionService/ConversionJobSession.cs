/*
 * A list of conversion jobs that reports their combined progress.
 */
using System;
using System.Collections.Generic;
using Renmevik.Component.Media;

namespace Renmevik.Publishing.MediaConversionService
{
	/// <summary>
	/// Class implements IConversionJobSession - collection of several conversion jobs of the same media type
	/// </summary>
	public class ConversionJobSession : List<IMediaConversionJob>, IConversionJobSession
	{
		public ConversionJobSession() :
			base()
		{
		}

        #region IConversionJobSession Implementation

        public Progress SessionProgress
        {
            get
            {
                // Sums Current and Total over all jobs: jobs at 30 of 100 and 50 of 200 give
                // Progress(80, 300); an empty session gives Progress(0, 0).
                double total = 0.0, current = 0.0;
                foreach (IMediaConversionJob job in this)
                {
                    total += job.Progress.Total;
                    current += job.Progress.Current;
                }

                return new Progress(current, total);
            }
        }

		#endregion
	}
}
