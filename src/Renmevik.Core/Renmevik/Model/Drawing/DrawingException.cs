using System;

namespace Renmevik.Model.Drawing
{
	/// <summary>
	/// Raised when the drawing model is misused, for example a node added to a second parent.
	/// </summary>
	public class DrawingException : Exception
	{
		public DrawingException(string message)
			: base(message)
		{
		}
	}
}
