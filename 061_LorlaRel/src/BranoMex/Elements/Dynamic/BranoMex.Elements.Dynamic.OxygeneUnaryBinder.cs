/*
 * Binds the unary operators Negate, Not, OnesComplement and UnaryPlus on dynamic operands when
 * they do not bind themselves. The operand is cast to its runtime type so the operator resolves on
 * the real type, and value-type results are boxed to object. An unsupported operator, or a factory
 * method that rejects the operand type, lands in the catch block. That block uses the error
 * suggestion if there is one, or else an expression that rethrows the caught exception.
 */
namespace BranoMex.Elements.Dynamic
{
    using BranoMex.Oxygene.Dynamic;
    using global::System;
    using global::System.Dynamic;
    using global::System.Linq.Expressions;

    public class OxygeneUnaryBinder : UnaryOperationBinder
    {
        public OxygeneUnaryBinder(ExpressionType aType)
          : base(aType)
        {

        }

        public override DynamicMetaObject FallbackUnaryOperation(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
        {
            // The local shares its type's name, so calls such as Expression.Negate still resolve
            // to the static factory methods.
            var Expression = target.Expression;
            try
            {
                // An operand typed as object but holding an int 5 is cast to int first, since
                // Negate has no operator for object.
                if (Expression.Type != target.LimitType)
                {
                    Expression = Expression.Convert(Expression, target.LimitType);
                }
                switch (Operation)
                {
                    case ExpressionType.Negate:
                        Expression = Expression.Negate(Expression);
                        break;
                    case ExpressionType.Not:
                        Expression = Expression.Not(Expression);
                        break;
                    case ExpressionType.OnesComplement:
                        // A bool operand gets a logical Not instead, so ~true gives false.
                        if (Expression.Type == typeof(bool))
                        {
                            Expression = Expression.Not(Expression);
                        }
                        else
                        {
                            Expression = Expression.OnesComplement(Expression);
                        }
                        break;
                    case ExpressionType.UnaryPlus:
                        Expression = Expression.UnaryPlus(Expression);
                        break;
                    default:
                        throw new OxygeneBinderException(BranoMex.Oxygene.Dynamic.Properties.Resources.strInvalidOperator);
                }
                if (Expression.Type.IsValueType)
                {
                    // Boxing gives value-type results the object type expected of the result.
                    Expression = Expression.Convert(Expression, typeof(object));
                }
            }
            catch (Exception ex)
            {
                // The Block ends with a typed null constant so the throwing expression still has
                // type object.
                Expression = ((errorSuggestion != null) ? errorSuggestion.Expression : null) ?? Expression.Block(Expression.Throw(Expression.Constant(ex)), Expression.Constant(null, typeof(object)));
            }

            return new DynamicMetaObject(Expression, OxygeneBinder.Restrict(null, target));
        }
    }
}
