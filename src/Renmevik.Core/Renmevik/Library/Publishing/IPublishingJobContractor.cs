/*
 * Exposes read-only progress of a job split among several contractors.
 */
namespace Renmevik.Library.Publishing
{
	public interface IPublishingJobContractor
	{
		int NbrOfContractors { get; }
		int CurrentContractor { get; }
		double CurrentContractorProgress { get; }
	}
}
