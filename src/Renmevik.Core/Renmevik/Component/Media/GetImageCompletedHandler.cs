/*
 * Callback delivering a WPF ImageSource together with the caller's user-state object.
 */
using System.Windows.Media;

namespace Renmevik.Component.Media
{
	public delegate void GetImageCompletedHandler(ImageSource imageSource, object userState);
}
