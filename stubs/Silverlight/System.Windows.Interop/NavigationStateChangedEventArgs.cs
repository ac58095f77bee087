// Stands in for Silverlight's System.Windows.Interop.NavigationStateChangedEventArgs: the
// browser's bookmark (the part of the address after '#') changed from one state to another.
namespace System.Windows.Interop
{
	public partial class NavigationStateChangedEventArgs : EventArgs
	{
		public NavigationStateChangedEventArgs(string previousNavigationState, string newNavigationState)
		{
			PreviousNavigationState = previousNavigationState;
			NewNavigationState = newNavigationState;
		}

		public string PreviousNavigationState { get; private set; }

		public string NewNavigationState { get; private set; }
	}
}
