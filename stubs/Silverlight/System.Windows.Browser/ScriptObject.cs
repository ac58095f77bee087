// Stands in for Silverlight's System.Windows.Browser.ScriptObject: a JavaScript object of the
// hosting page. There is no script engine here: the object has no properties and no methods.
namespace System.Windows.Browser
{
	public class ScriptObject
	{
		/// <summary>
		/// No script property exists here: null.
		/// </summary>
		public object GetProperty(string name)
		{
			return null;
		}

		public object Invoke(string name, params object[] args)
		{
			throw new InvalidOperationException("No script method '" + name + "': there is no browser page.");
		}
	}
}
