// Stand-in for MicroFlow's SyncActivity (the MicroFlow package is not served here): an activity
// with no result that runs at once.
using System.Threading.Tasks;

namespace MicroFlow
{
    public abstract partial class SyncActivity : Activity<object>
    {
        protected abstract void ExecuteActivity();

        public sealed override Task<object> Execute()
        {
            ExecuteActivity();
            return Task.FromResult<object>(null);
        }
    }
}
