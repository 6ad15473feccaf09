using System;
using System.Linq.Expressions;

namespace PelbeNo.Common.Extensions
{
    public static class ExpressionExtensions
    {
        /// <summary>
        /// Gets the name of a passed in expression's target property.
        /// </summary>
        /// <typeparam name="T">Any type.</typeparam>
        /// <param name="expression">The expression.</param>
        /// <returns>The name of the target property.</returns>
        public static string GetName<T>(this Expression<T> expression)
        {
            if (expression == null)
                throw new ArgumentNullException(nameof(expression));
            if (expression.NodeType != ExpressionType.Lambda)
                throw new ArgumentException("Value must be a lamda expression", nameof(expression));
            // A Unary body is accepted because a value-type member in an object-returning lambda
            // is wrapped in a Convert node, e.g. x => x.Id.
            if (!(expression.Body is MemberExpression ||
                  expression.Body is UnaryExpression))
                throw new ArgumentException("The body of the expression must be a memberref", nameof(expression));

            // The unary operand must itself be a member access, or this cast throws
            // InvalidCastException.
            var member = expression.Body is MemberExpression
            ? (MemberExpression) expression.Body
            : (MemberExpression) ((UnaryExpression) expression.Body).Operand;

            // Only the last member is named: x => x.A.B gives "B".
            return member.Member.Name;
        }
    }
}
