/*
 * Expression visitor that swaps one lambda parameter for a given expression and rebuilds the
 * lambda as type TResult without that parameter.
 */
using System.Linq;
using System.Linq.Expressions;

namespace TalroDor.Common.Helpers
{
    public class ReplaceParameterVisitor<TResult> : ExpressionVisitor
    {
        private readonly ParameterExpression _parameter;

        private readonly Expression _replacement;

        public ReplaceParameterVisitor(ParameterExpression parameter, Expression replacement)
        {
            _parameter = parameter;
            _replacement = replacement;
        }

        public Expression<TResult> Visit<T>(Expression<T> node)
        {
            // The comparison is by reference, so only the exact parameter instance is dropped;
            // another instance with the same name stays.
            var parameters = node.Parameters.Where(p => p != _parameter);
            // Expression.Lambda throws if the delegate signature of TResult does not match the
            // remaining parameters and the new body type.
            return Expression.Lambda<TResult>(Visit(node.Body), parameters);
        }

        protected override Expression VisitParameter(ParameterExpression node)
        {
            if (node != _parameter)
            {
                return base.VisitParameter(node);
            }
            // Matching nodes are replaced by the stored expression; all other parameters go
            // through the base handling.
            return _replacement;
        }
    }
}
