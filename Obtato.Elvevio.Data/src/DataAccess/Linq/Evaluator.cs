/*
 * Turns every parameter-free part of a LINQ expression tree, such as a captured local or a member
 * read on it, into a constant, so a query provider sees plain values. PartialEval makes two
 * passes. Nominator walks the tree bottom-up and collects the nodes that touch no parameter and no
 * IQueryable constant. SubtreeEvaluator then walks top-down and replaces the first collected node
 * it meets on each path by its computed value.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Obtato.Elvevio.Data.DataAccess.Linq
{
    /// <summary>
    /// Evaluates the parts of a query expression that do not depend on its parameters (captured
    /// variables, member reads on them) into constants.
    /// </summary>
    internal static class Evaluator
    {
        public static Expression PartialEval(Expression expression)
        {
            var candidates = new Nominator().Nominate(expression);
            return new SubtreeEvaluator(candidates).Eval(expression);
        }

        /// <summary>
        /// Replaces each nominated subtree by a constant of its value.
        /// </summary>
        private class SubtreeEvaluator : ExpressionVisitor
        {
            private readonly HashSet<Expression> _candidates;

            internal SubtreeEvaluator(HashSet<Expression> candidates)
            {
                _candidates = candidates;
            }

            internal Expression Eval(Expression exp)
            {
                return Visit(exp);
            }

            public override Expression Visit(Expression exp)
            {
                if (exp == null)
                {
                    return null;
                }
                // Candidates nested inside a replaced node are never visited, so only the topmost
                // one of each subtree is computed. For x => x.Price > limit, the closure read of
                // limit becomes a constant while x.Price stays as it is.
                if (_candidates.Contains(exp))
                {
                    return Evaluate(exp);
                }
                return base.Visit(exp);
            }

            private static Expression Evaluate(Expression e)
            {
                if (e.NodeType == ExpressionType.Constant)
                {
                    return e;
                }
                // Each evaluated subtree is compiled into its own parameterless delegate and run
                // once. A constant is returned as it is, which skips that compile.
                var lambda = Expression.Lambda(e);
                return Expression.Constant(lambda.Compile().DynamicInvoke(null), e.Type);
            }
        }

        /// <summary>
        /// Finds the largest subtrees that hold no parameter and no query root constant.
        /// </summary>
        private class Nominator : ExpressionVisitor
        {
            private HashSet<Expression> _candidates;
            private bool _cannotBeEvaluated;

            internal HashSet<Expression> Nominate(Expression expression)
            {
                _candidates = new HashSet<Expression>();
                Visit(expression);
                return _candidates;
            }

            public override Expression Visit(Expression expression)
            {
                if (expression != null)
                {
                    // The flag carried in from earlier siblings is saved and cleared, so this node
                    // is judged only on its own subtree. OR-ing the saved value back lets any
                    // non-evaluable sibling or descendant also mark the parent.
                    bool saveCannotBeEvaluated = _cannotBeEvaluated;
                    _cannotBeEvaluated = false;
                    base.Visit(expression);
                    if (!_cannotBeEvaluated)
                    {
                        if (CanBeEvaluatedLocally(expression))
                        {
                            _candidates.Add(expression);
                        }
                        else
                        {
                            _cannotBeEvaluated = true;
                        }
                    }
                    _cannotBeEvaluated |= saveCannotBeEvaluated;
                }
                return expression;
            }

            private static bool CanBeEvaluatedLocally(Expression expression)
            {
                // A parameter has no value until the query runs, so no subtree holding one can be
                // computed ahead.
                if (expression.NodeType == ExpressionType.Parameter)
                {
                    return false;
                }
                // The query root (a constant holding the query itself) stays for the provider.
                var constant = expression as ConstantExpression;
                if (constant != null && constant.Value is System.Linq.IQueryable)
                {
                    return false;
                }
                return true;
            }
        }
    }
}
