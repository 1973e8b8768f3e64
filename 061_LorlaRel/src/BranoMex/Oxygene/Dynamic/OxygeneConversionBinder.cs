/*
 * Binds dynamic conversions to a fixed target type by passing the operand's runtime type and the
 * target type to OxygeneBinder.IntConvert, restricting the rule to that runtime type.
 */
using System.Dynamic;
using System.Linq.Expressions;
using System;

namespace BranoMex.Oxygene.Dynamic
{
    public class OxygeneConversionBinder : ConvertBinder
    {
        #region Overrides of ConvertBinder

        public override DynamicMetaObject FallbackConvert(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
        {

            try
            { 
                // Passing Explicit for aCheckCast makes explicit casts check the type, while
                // implicit ones let non-numeric reference targets use TypeAs (null on mismatch).
                return new DynamicMetaObject(OxygeneBinder.IntConvert(target.Expression, target.LimitType, Type, Explicit),
                                             OxygeneBinder.Restrict(null, target));
            }
            catch (Exception ex)
            {
                // If the conversion cannot be built, errorSuggestion is used or the rule rethrows
                // the caught exception. Expression.Default(Type) gives the block the target type
                // the convert site expects.
                return new DynamicMetaObject((errorSuggestion != null ? errorSuggestion.Expression : null) ?? Expression.Block(Expression.Throw(Expression.Constant(ex)),
                                                                                               Expression.Default(Type)),
                                                 OxygeneBinder.Restrict(null, target));
            }
        }

        #endregion

        public OxygeneConversionBinder(Type type, bool @explicit) : base(type, @explicit)
        {
        }
    }
}
