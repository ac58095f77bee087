using System;

namespace Renmevik.Component.TaggingSession
{
    /// <summary>
    /// What every callback of the *Ex wrappers shares: the error path, and Kill, after which the
    /// callback is no longer wanted.
    /// </summary>
    public interface IAsyncCallbackBase
    {
        void HandleError(Exception exception);

        void Kill();
    }

    /// <summary>
    /// Callback of an operation that has no result.
    /// </summary>
    public interface IAsyncCallback : IAsyncCallbackBase
    {
        void HandleResult();
    }

    /// <summary>
    /// Callback of an operation that gives a result of type T.
    /// </summary>
    public interface IAsyncCallback<T> : IAsyncCallbackBase
    {
        void HandleResult(T result);
    }
}
