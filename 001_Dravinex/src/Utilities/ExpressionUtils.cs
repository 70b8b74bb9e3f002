using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Dravinex.Utilities
{
	/// <summary>
	/// <see cref="Expression"/> 的工具类。
	/// </summary>
	public static class ExpressionUtils
	{
		/// <summary>
		/// 获取与 <paramref name="expression"/> 关联的 <see cref="MemberInfo"/>。
		/// 比如可以很方便地获取成员的名称。
		/// </summary>
		/// <param name="expression">一个 <see cref="Expression"/>。</param>
		/// <typeparam name="T">指定的类型。</typeparam>
		/// <typeparam name="TProperty">返回的类型。</typeparam>
		/// <exception cref="ArgumentNullException"><paramref name="expression"/> 是 null。</exception>
		/// <exception cref="ArgumentException">参数表达式的类型无效，体无效或产生的对象类型不能强制转换为 System.Object 类型。</exception>
		/// <returns>返回与 <paramref name="expression"/> 绑定的 <see cref="MemberInfo"/> 对象。</returns>
		public static MemberInfo GetMember<T, TProperty>(this Expression<Func<T, TProperty>> expression)
		{
			if (expression == null)
				throw new ArgumentNullException("expression");
			// One unary layer is stripped, such as the conversion added when a value-type member
			// is boxed to object, so x => (object)x.Id still yields Id.
			var memberExpression = RemoveUnary(expression.Body);
			// The result is null when the body is not a member access, for example a method call
			// or a constant.
			return memberExpression == null ? null : memberExpression.Member;
		}

		/// <summary>
		/// 获取与 <paramref name="expression"/> 关联的 <see cref="MemberInfo"/>。
		/// 比如可以很方便地获取成员的名称。
		/// </summary>
		/// <param name="expression">一个 <see cref="Expression"/>。</param>
		/// <exception cref="ArgumentNullException"><paramref name="expression"/> 是 null。</exception>
		/// <exception cref="ArgumentException">参数表达式的类型无效，体无效或产生的对象类型不能强制转换为 System.Object 类型。</exception>
		/// <returns>返回与 <paramref name="expression"/> 绑定的 <see cref="MemberInfo"/> 对象。</returns>
		public static MemberInfo GetMember(this LambdaExpression expression)
		{
			if (expression == null)
				throw new ArgumentNullException("expression");
			var memberExpression = RemoveUnary(expression.Body);
			return memberExpression == null ? null : memberExpression.Member;
		}

		/// <summary>
		/// Only a single unary layer is unwrapped, so nested conversions yield null.
		/// </summary>
		private static MemberExpression RemoveUnary(Expression toUnwrap)
		{
			var unaryExpression = toUnwrap as UnaryExpression;
			return unaryExpression == null ? toUnwrap as MemberExpression : unaryExpression.Operand as MemberExpression;
		}
	}
}
