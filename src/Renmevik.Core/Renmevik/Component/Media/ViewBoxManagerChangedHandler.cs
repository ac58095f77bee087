namespace Renmevik.Component.Media
{
	/// <summary>
	/// Signals that a particular view bow manager has changed
	/// </summary>
	/// <param name="sender">The view box manager that has changed</param>
	public delegate void ViewBoxManagerChangedHandler(IViewBoxManager sender);
}
