namespace Renmevik.Component.Media
{
	/// <summary>
	/// Notification that a particular property changed
	/// </summary>
	/// <param name="propertyName">The name of the changed property</param>
	public delegate void PreviewControlPropertyChangedHandler(string propertyName);
}
