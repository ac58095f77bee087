namespace Renmevik.Component.TaggingSession
{
    /// <summary>
    /// Keeps the callbacks of pending operations so that they can all be killed at once.
    /// </summary>
    public interface ICallbackManager
    {
        int Count { get; }

        void AddCallback(IAsyncCallbackBase callback);

        void RemoveCallback(IAsyncCallbackBase callback);

        void KillAll();
    }
}
