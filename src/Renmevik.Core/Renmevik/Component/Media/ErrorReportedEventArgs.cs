using System;

namespace Renmevik.Component.Media
{
	/// <summary>
	/// Arguments of the error reported by a media stream composer.
	/// </summary>
	public class ErrorReportedEventArgs : EventArgs
	{
	}
}
