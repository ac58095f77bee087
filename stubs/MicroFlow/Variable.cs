// Stand-in for MicroFlow's Variable<T> (the MicroFlow package is not served here): a flow value
// that takes the result of each activity node it is bound to, as that node completes.
namespace MicroFlow
{
    public sealed partial class Variable<T>
    {
        internal Variable(T initialValue)
        {
            CurrentValue = initialValue;
        }

        public T CurrentValue { get; private set; }

        public void BindToResultOf<TActivity>(ActivityNode<TActivity> node) where TActivity : Activity<T>, new()
        {
            node.AddResultHandler(result => CurrentValue = (T)result);
        }
    }
}
