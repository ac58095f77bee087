using System;
using System.Linq.Expressions;

namespace Renmevik.Common
{
	/// <summary>
	/// Names a property from a lambda, so change notifications are compared with a name the
	/// compiler checks: GetPropertyName&lt;IShareViewModel&gt;(p =&gt; p.HasAddChannelHeadlineView)
	/// gives "HasAddChannelHeadlineView".
	/// </summary>
	public static class ReflectionHelper
	{
		public static string GetPropertyName<T>(Expression<Func<T, object>> property)
		{
			Expression body = property.Body;

			// A value-type property is boxed to object, which wraps it in a conversion.
			UnaryExpression conversion = body as UnaryExpression;
			if (conversion != null)
				body = conversion.Operand;

			return ((MemberExpression)body).Member.Name;
		}
	}
}
