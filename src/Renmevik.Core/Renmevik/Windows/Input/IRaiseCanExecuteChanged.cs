namespace Renmevik.Windows.Input
{
    /// <summary>
    /// A command whose CanExecuteChanged can be raised on demand.
    /// </summary>
    public interface IRaiseCanExecuteChanged
    {
        void RaiseCanExecuteChanged();
    }
}
