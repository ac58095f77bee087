/*
 * Pairs a result of any type with the FragmentActivity it belongs to, so both travel together.
 */
using AndroidX.Fragment.App;

namespace Renmevik.Application.EasyCapture
{
    public class ActivityEventResult<T>
    {
        public T Result;
        public FragmentActivity Activity;

        public ActivityEventResult(T result, FragmentActivity activity)
        {
            Result = result;
            Activity = activity;
        }
    }
}
