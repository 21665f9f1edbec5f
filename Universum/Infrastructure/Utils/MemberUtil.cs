/*
 * Turns a lambda such as a => a.Title into the name or reflection member it touches, so member
 * names can be written without string literals. The generic class fixes the parameter type, and
 * every overload ends in ParseMemberInfo.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Universum.Infrastructure.Utils
{
	public static class MemberUtil<TType>
	{
		public static string MemberName<TResult>(Expression<Func<TType, TResult>> member)
		{
			return MemberUtil.MemberName(member);
		}

	}
	
	internal static class MemberUtil
	{
		public static string MemberName<TType, TResult>(Expression<Func<TType, TResult>> member)
		{
			return MemberInfo(member).Name;
		}

		public static MemberInfo MemberInfo<TType, TResult>(Expression<Func<TType, TResult>> member)
		{
			return ParseMemberInfo(member);
		}

		public static string MemberName<TType>(Expression<Action<TType>> member)
		{
			return MemberInfo(member).Name;
		}

		public static MemberInfo MemberInfo<TType>(Expression<Action<TType>> member)
		{
			return ParseMemberInfo(member);
		}

		static MemberInfo ParseMemberInfo(Expression expression)
		{
			// Nested lambdas are unwrapped first. Example: a => a.Title is a MemberAccess giving
			// Title, a => a.ToString() is a Call giving ToString, and a => a.Id + 1 is an Add and
			// throws NotSupportedException.
			while (expression.NodeType == ExpressionType.Lambda)
				expression = ((LambdaExpression)expression).Body;

			switch (expression.NodeType)
			{
				case ExpressionType.MemberAccess:
					return ((MemberExpression)expression).Member;
				case ExpressionType.Call:
					return ((MethodCallExpression)expression).Method;
				default:
					throw new NotSupportedException("Unable to parse " + expression.NodeType);
			}
		}
	}
}
