using System;
using System.Linq.Expressions;

namespace QuareVel.ViewModel
{
    /// <summary>
    /// Names the property that an expression such as <c>() => this.Name</c> reads, so that change
    /// notifications name their properties without strings.
    /// </summary>
    public static class ViewModelPropertyUtility
    {
        /// <summary>
        /// Gets the name of the property read by <paramref name="propertyExpression"/>.
        /// </summary>
        /// <exception cref="ArgumentException">The expression reads no property.</exception>
        public static string GetName<T>(Expression<Func<T>> propertyExpression)
        {
            var member = propertyExpression == null ? null : propertyExpression.Body as MemberExpression;
            if (member == null)
            {
                throw new ArgumentException("The expression reads no property.", "propertyExpression");
            }

            return member.Member.Name;
        }
    }
}
