/*
 * Callback type for reporting an error together with the object that raised it.
 */
namespace Renmevik.Component.Media
{
	using System;

	public delegate void ErrorReportedHandler(object sender, Exception error);
}
