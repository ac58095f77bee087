/*
 * Shared string constants: XML element names for value types and for constant, expression and
 * time-code data classes, plus property element names for expressions and the reference time.
 */
using Renmevik.Common;


namespace Renmevik.Model.Data
{
	public class XMLClassNames
	{
		public const string Vector2 = "v2";
		public const string Rect2 = "r2";
		public const string DoubleConstData = "dblcd";
		public const string Vector2ConstData = "v2cd";
		public const string DoubleExpressionData = "dexpr";
		public const string Vector2ExpressionXYData = "v2exprxy";
		public const string Rect2ConstData = "r2cd";
		public const string StringConstData = "strcd";
		public const string TimeCodeData = "timecode";
	}

	public class XMLPropertyNames
	{
		public const string Expression = "exp";
		public const string ExpressionX = "exx";
		public const string ExpressionY = "exy";

		public const string RefTime = "reftime";
	}

}
