namespace System.Windows.Threading
{
    // Summary:
    //     Provides services for managing the queue of work items for a thread.
    public sealed class Dispatcher
    {
        private Android.OS.Handler m_uihandler;

        // Summary:
        //     Initializes a new instance of the System.Windows.Threading.Dispatcher class.
        public Dispatcher()
        {
            m_uihandler = new Android.OS.Handler();
        }

        public DispatcherOperation BeginInvoke(Action a)
        {
            // Android.OS.Handler built with no Looper binds to the Looper of the constructing
            // thread, so create this Dispatcher on the UI thread for work to run there.
            m_uihandler.Post(a);
            // The returned operation carries no state and cannot cancel or track the posted
            // action.
            return new DispatcherOperation();
        }
    }

    public class DispatcherOperation
    {
       public DispatcherOperation()
       {
       }
    }
}
