/*
 * A single-method sink that accepts log text as strings.
 */
namespace Renmevik.Component.Media
{
	#region ILogger

	public interface ILogger
	{
		void Log(string s);
	}

	#endregion
}
