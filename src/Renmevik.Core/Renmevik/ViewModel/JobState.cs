/*
 * Lifecycle states a job reports through IJobViewModel.JobState.
 */
namespace Renmevik.ViewModel
{
    public enum JobState
    {
        Waiting,
        Progressing,
        Error,
        Completed,
        Cancelled
    }
}
