// Stand-in for MicroFlow's activities (the MicroFlow package is not served here): Activity<TResult>
// is one step of a flow, run asynchronously; its result can be bound to a flow Variable<TResult>.
using System.Threading.Tasks;

namespace MicroFlow
{
    public abstract partial class Activity
    {
        internal abstract Task<object> Run();
    }

    public abstract partial class Activity<TResult> : Activity
    {
        public abstract Task<TResult> Execute();

        internal override async Task<object> Run()
        {
            return await Execute().ConfigureAwait(false);
        }
    }
}
