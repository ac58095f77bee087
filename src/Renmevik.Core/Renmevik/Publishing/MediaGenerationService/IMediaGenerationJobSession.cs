/*
 * A list of media generation jobs that also reports one combined progress value.
 */
using System.Collections.Generic;

namespace Renmevik.Publishing.MediaGenerationService
{
	public interface IMediaGenerationJobSession
		: IList<IMediaGenerationJob>
	{
		double SessionProgress { get; }
	}
}
