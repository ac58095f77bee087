namespace Renmevik.Model.Data
{
	using info.lundin.math;

	/// <summary>
	/// Evaluates an arithmetic expression of numbers, such as "(2.5)*(3)+1", to a double. A text it
	/// cannot parse throws.
	/// </summary>
	public static class DoubleExpressionParser
	{
		public static double Evaluate(string expression)
		{
			return new ExpressionParser().Parse(expression);
		}
	}
}
