using System.Collections.Generic;
using System.Linq.Expressions;

namespace QuareVel.Reflection
{
    /// <summary>
    /// Reads member names from lambda expressions.
    /// </summary>
    public static class ExpressionHelper
    {
        /// <summary>
        /// Gets the name of the property that <paramref name="expression"/> accesses, e.g. "Name"
        /// for <c>p =&gt; p.Name</c>; nested properties are joined by ".", e.g. "Parent.Address"
        /// for <c>p =&gt; p.Parent.Address</c>.
        /// </summary>
        /// <param name="expression">The lambda expression.</param>
        /// <returns>The property name, or <c>null</c> if the expression accesses no member.</returns>
        public static string GetPropertyName(LambdaExpression expression)
        {
            Expression body = expression.Body;
            // Value types are boxed to object by a conversion around the member access.
            while (body is UnaryExpression unary && (unary.NodeType == ExpressionType.Convert || unary.NodeType == ExpressionType.ConvertChecked))
            {
                body = unary.Operand;
            }

            var names = new List<string>();
            var member = body as MemberExpression;
            while (member != null)
            {
                names.Insert(0, member.Member.Name);
                member = member.Expression as MemberExpression;
            }

            return names.Count == 0 ? null : string.Join(".", names);
        }
    }
}
