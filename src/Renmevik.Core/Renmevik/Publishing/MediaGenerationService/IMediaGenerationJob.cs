/*
 * Declares a background worker job that is configured through write-only media manager and segment
 * setters and carries a readable and settable logger.
 */
using Renmevik.Component.ReporterLib;
using Renmevik.Common;
using Renmevik.Library.Base;
using Renmevik.Model.Session;

namespace Renmevik.Publishing.MediaGenerationService
{
	public interface IMediaGenerationJob
		: IBackgroundWorker
	{
		#region implemented

		IComponentLogger Logger { get; set; }
		IMediaManager MediaManager { set; }
		Segment Segment { set; }


		#endregion
	}
}
