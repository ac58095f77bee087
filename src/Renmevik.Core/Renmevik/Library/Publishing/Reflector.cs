using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Renmevik.Library.Publishing
{
	/// <summary>
	/// Names a member of T from an expression, e.g. Reflector&lt;Job&gt;.GetMember(j =&gt; j.State).Name,
	/// so that property-change notifications are not spelled as strings.
	/// </summary>
	public static class Reflector<T>
	{
		public static MemberInfo GetMember<TResult>(Expression<Func<T, TResult>> expression)
		{
			return (expression.Body as MemberExpression).Member;
		}
	}
}
