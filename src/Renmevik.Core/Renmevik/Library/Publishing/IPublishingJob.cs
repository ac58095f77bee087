using Renmevik.Common;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Library.Publishing
{
/// <summary>
/// A publishing job is a background worker that also states whether it needs network access and
/// which logger it writes to.
/// </summary>
public interface IPublishingJob : IBackgroundWorker
{
	bool RequiresNetwork { get; }

	/// <summary>
	/// Used only for conversion. If true, you MUST put the file
	/// at the given path after the job has completed.
	/// </summary>
	bool IsEndOfChain { get; set; }

	IComponentLogger Logger { get; set; }
}

}
