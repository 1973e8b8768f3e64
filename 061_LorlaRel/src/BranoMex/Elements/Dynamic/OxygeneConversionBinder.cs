/*
 * Converts a dynamic value to the binder's Type when the value's own meta-object declines, using
 * OxygeneBinder.IntConvert from the runtime limit type and restricting the rule on the target. If
 * building the conversion throws, errorSuggestion is used or the rule rethrows that exception.
 */
namespace BranoMex.Elements.Dynamic
{
    using BranoMex.Oxygene.Dynamic;
    using global::System;
    using global::System.Dynamic;
    using global::System.Linq.Expressions;

    public class OxygeneConversionBinder : ConvertBinder
    {
        public OxygeneConversionBinder(Type type, bool @explicit)
            : base(type, @explicit)
        {

        }
        public override DynamicMetaObject FallbackConvert(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
        {
            DynamicMetaObject result;

            try
            {
                result = new DynamicMetaObject(OxygeneBinder.IntConvert(target.Expression, target.LimitType, Type, false), OxygeneBinder.Restrict(null, target));
            }
            catch (Exception ex)
            {
                // Expression.Default(Type) gives the throwing block the binder's target type,
                // which a convert rule's expression must have.
                result = new DynamicMetaObject(
                    (errorSuggestion ?? 
                      new DynamicMetaObject(
                        Expression.Block(Expression.Throw(Expression.Constant(ex)), Expression.Default(Type)),
                        BindingRestrictions.Empty)
                    ).Expression,
                    OxygeneBinder.Restrict(null, target));
            }

            return result;
        }
    }
}
