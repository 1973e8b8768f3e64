/*
 * Builds the dynamic rule for a binary operator when an operand's own meta-object leaves the
 * operation to this binder. FallbackBinaryOperation switches on Operation and the runtime limit
 * types of both operands to choose a result type: string concatenation for Add with a string or
 * char pair, PromoteTypes for arithmetic and comparisons, integral-or-Boolean checks for bitwise
 * operators and integral checks for modulo and shifts. Both operand expressions are then converted
 * with OxygeneBinder.IntConvert and combined into the matching Expression node, boxed to object if
 * needed. Rejected combinations become a rule that throws OxygeneBinderException at run time
 * unless the caller supplied errorSuggestion.
 */
namespace BranoMex.Elements.Dynamic
{
    using BranoMex.Oxygene.Dynamic;
    using Properties = BranoMex.Oxygene.Dynamic.Properties;
    using global::System;
    using global::System.Dynamic;
    using global::System.Linq;
    using global::System.Linq.Expressions;
    using global::System.Text;
    using global::System.Reflection;

    public class OxygeneBinaryBinder : BinaryOperationBinder
    {
        /// <summary>
        /// The operator kind given here becomes the base class's Operation, the only binder state
        /// FallbackBinaryOperation reads.
        /// </summary>
        public OxygeneBinaryBinder(ExpressionType aType)
            : base(aType)
        {

        }
        /// <summary>
        /// Picks the common type two operands are converted to before an arithmetic or comparison
        /// node is built, or null when there is none. A type that is assignable from the other wins
        /// outright, so Int32 with Int32 returns Int32 without ranking. Otherwise each primitive
        /// integer or float gets a width rank (8-bit 1, 16-bit 2, 32-bit 3, 64-bit 4, Single 5,
        /// Double 6), the larger rank decides the result, and isUnsigned chooses the unsigned
        /// integer of that width.
        /// </summary>
        private static Type PromoteTypes(Type left, Type right)
        {
            if (left.IsAssignableFrom(right))
                return left;
            if (right.IsAssignableFrom(left))
                return right;

            int rank1;
            int rank2;
            // Set only by an unsigned left operand and cleared by a signed right integer; an
            // unsigned right operand never sets it. So UInt32 with Int16 gives Int32 (rank 3, flag
            // cleared), Int32 with UInt32 also gives Int32, and UInt16 with Byte gives UInt16.
            bool isUnsigned = false;

            // Signed and unsigned integers of the same width share a rank, so only isUnsigned
            // tells them apart in the result.
            switch (Type.GetTypeCode(left))
            {
                case TypeCode.Single:
                    // single
                    rank1 = 5;
                    break;
                case TypeCode.Double:
                    // double
                    rank1 = 6;
                    break;
                case TypeCode.Byte:
                    // Byte
                    rank1 = 1;
                    isUnsigned = true;
                    break;
                case TypeCode.Int16:
                    // Int16
                    rank1 = 2;
                    break;
                case TypeCode.Int32:
                    // integer
                    rank1 = 3;
                    break;
                case TypeCode.Int64:
                    // Int64
                    rank1 = 4;
                    break;
                case TypeCode.SByte:
                    // sbyte
                    rank1 = 1;
                    break;
                case TypeCode.UInt16:
                    // UInt16
                    rank1 = 2;
                    isUnsigned = true;
                    break;
                case TypeCode.UInt32:
                    // uinteger/cardinal
                    rank1 = 3;
                    isUnsigned = true;
                    break;
                case TypeCode.UInt64:
                    // UInt64
                    rank1 = 4;
                    isUnsigned = true;
                    break;
                // Left is not one of the ranked numeric types (Decimal, Char, Boolean or any other
                // type): the answer comes from implicit operator lookups between the two types
                // instead, tried with right before left as the first argument; no operator either
                // way means no common type.
                default:
                    if (OxygeneInvokeMemberBinder.GetImplicitOperator(right, left) != null)
                        return left;
                    else if (OxygeneInvokeMemberBinder.GetImplicitOperator(left, right) != null)
                        return right;
                    else
                        return null;
            }

            switch (Type.GetTypeCode(right))
            {
                case TypeCode.Single:
                    // single
                    rank2 = 5;
                    break;
                case TypeCode.Double:
                    // double
                    rank2 = 6;
                    break;
                case TypeCode.Byte:
                    // Byte
                    rank2 = 1;
                    break;
                case TypeCode.Int16:
                    // Int16
                    rank2 = 2;
                    isUnsigned = false;
                    break;
                case TypeCode.Int32:
                    // integer
                    rank2 = 3;
                    isUnsigned = false;
                    break;
                case TypeCode.Int64:
                    // Int64
                    rank2 = 4;
                    isUnsigned = false;
                    break;
                case TypeCode.SByte:
                    // sbyte
                    rank2 = 1;
                    isUnsigned = false;
                    break;
                case TypeCode.UInt16:
                    // UInt16
                    rank2 = 2;
                    break;
                case TypeCode.UInt32:
                    // uinteger/cardinal
                    rank2 = 3;
                    break;
                case TypeCode.UInt64:
                    // UInt64
                    rank2 = 4;
                    break;
                // A ranked left operand with an unranked right one, such as Int32 with Decimal or
                // DateTime, has no common type; the caller turns the null into an invalid-operands
                // rule.
                default:
                    return null;
            }

            // Example: Int16 with Int64 has ranks 2 and 4, so Int64; Int64 with Single gives
            // Single, since both float ranks outrank every integer rank.
            switch (Math.Max(rank1, rank2))
            {
                case 1:
                    // Byte or sbyte
                    return isUnsigned ? typeof(Byte) : typeof(SByte);
                case 2:
                    // Int16
                    return isUnsigned ? typeof(UInt16) : typeof(Int16);
                case 3:
                    // integer
                    return isUnsigned ? typeof(UInt32) : typeof(Int32);
                case 4:
                    // Int64
                    return isUnsigned ? typeof(UInt64) : typeof(Int64);
                case 5:

                    return typeof(Single);

                default:
                    // Only rank 6 reaches here, since both ranks lie between 1 and 6.
                    return typeof(Double);
            }
        }


        /// <summary>
        /// Called by the DLR when the target's meta-object does not bind the operator itself. The
        /// method works in two passes over Operation: the first chooses the result type and, for
        /// comparisons, a separate operand type promAs, or returns a failure rule; the second
        /// builds the Expression node from the converted operands. All paths except TypeIs restrict
        /// the rule by applying OxygeneBinder.Restrict to the target and then to the argument.
        /// </summary>
        public override DynamicMetaObject FallbackBinaryOperation(DynamicMetaObject target, DynamicMetaObject arg, DynamicMetaObject errorSuggestion)
        {
            // expr starts as the target's expression, is replaced by its converted form and then
            // by the operation node, or by a throwing expression in the catch, and is what the
            // final return wraps.
            var expr = target.Expression;
            Type type;

            try
            {
                // LimitType is the runtime type of each operand's value, so the chosen types and
                // conversions fit the actual values rather than the static type of the call site.
                Type type1 = target.LimitType;
                Type type2 = arg.LimitType;
                Type promAs = null;
                switch (Operation)
                {
                    case ExpressionType.Add:
                    case ExpressionType.AddChecked:
                        // Any mix of string and char, including char with char, is typed as
                        // string; one string operand is enough too, so Int32 plus string becomes a
                        // concatenation with the Int32 operand passed to IntConvert for string.
                        // Otherwise numeric promotion applies.
                        if (((type1 == typeof(string)) || (type1 == typeof(char))) && ((type2 == typeof(string)) || (type2 == typeof(char))))
                            type = typeof(string);
                        else if (type1 == typeof(string) || type2 == typeof(string))
                            type = typeof(string);
                        else
                            type = PromoteTypes(type1, type2);
                        break;
                    case ExpressionType.Divide:
                        // Integral operands stay integral: with two Int32 values Expression.Divide
                        // truncates, so 7 / 2 gives 3.
                        type = PromoteTypes(type1, type2);
                        break;
                    case ExpressionType.Multiply:
                    case ExpressionType.MultiplyChecked:
                        type = PromoteTypes(type1, type2);
                        break;
                    case ExpressionType.Subtract:
                    case ExpressionType.SubtractChecked:
                        type = PromoteTypes(type1, type2);
                        break;

                    // Bitwise and logical AND accept only integral or Boolean operands on both
                    // sides. The result has the left operand's type and the right operand is
                    // converted to it, so Int32 & Int64 is computed as Int32.
                    case ExpressionType.And:
                    case ExpressionType.AndAlso:
                        {
                            switch (Type.GetTypeCode(type1))
                            {
                                case TypeCode.Byte:
                                case TypeCode.SByte:
                                case TypeCode.Int16:
                                case TypeCode.UInt16:
                                case TypeCode.Int32:
                                case TypeCode.UInt32:
                                case TypeCode.Int64:
                                case TypeCode.UInt64:
                                case TypeCode.Boolean:
                                    {
                                        // Char, Decimal, floating types, strings and any other
                                        // type on the right reach the failure rule.
                                        switch (Type.GetTypeCode(type2))
                                        {
                                            case TypeCode.Byte:
                                            case TypeCode.SByte:
                                            case TypeCode.Int16:
                                            case TypeCode.UInt16:
                                            case TypeCode.Int32:
                                            case TypeCode.UInt32:
                                            case TypeCode.Int64:
                                            case TypeCode.UInt64:
                                            case TypeCode.Boolean:
                                                {
                                                    type = type1;
                                                    break;
                                                }
                                            default:
                                                {
                                                    // Failure rule: the caller's errorSuggestion if
                                                    // given, else a block that throws
                                                    // OxygeneBinderException with the invalid-operands
                                                    // message. The trailing null constant gives the
                                                    // block type object, the return type a binary
                                                    // operation rule must have.
                                                    var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperands))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                                                    // Only the suggestion's expression is kept; its
                                                    // restrictions are replaced by those
                                                    // OxygeneBinder.Restrict builds from the target and
                                                    // then the argument.
                                                    var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                                                    return x;
                                                }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new [] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperands))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                                        var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                                        return x;
                                    }
                            }
                            break;
                        }
                    case ExpressionType.Or:
                    case ExpressionType.OrElse:
                    // Or, OrElse and ExclusiveOr use the same operand check as the AND group, with
                    // the left type as the result.
                    case ExpressionType.ExclusiveOr:
                        switch (Type.GetTypeCode(type1))
                        {
                            case TypeCode.Byte:
                            case TypeCode.SByte:
                            case TypeCode.Int16:
                            case TypeCode.UInt16:
                            case TypeCode.Int32:
                            case TypeCode.UInt32:
                            case TypeCode.Int64:
                            case TypeCode.UInt64:
                            case TypeCode.Boolean:
                                {
                                    switch (Type.GetTypeCode(type2))
                                    {
                                        case TypeCode.Byte:
                                        case TypeCode.SByte:
                                        case TypeCode.Int16:
                                        case TypeCode.UInt16:
                                        case TypeCode.Int32:
                                        case TypeCode.UInt32:
                                        case TypeCode.Int64:
                                        case TypeCode.UInt64:
                                        case TypeCode.Boolean:
                                            {
                                                type = type1;
                                                break;
                                            }
                                        default:
                                            {
                                                var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperands))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                                                var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                                                return x;
                                            }
                                    }
                                    break;
                                }
                            default:
                                {
                                    var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperands))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                                    var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                                    return x;
                                }
                        }
                        break;

                    case ExpressionType.GreaterThan:
                    case ExpressionType.GreaterThanOrEqual:
                    case ExpressionType.LessThan:
                    case ExpressionType.LessThanOrEqual:
                    case ExpressionType.NotEqual:
                    case ExpressionType.Equal:
                        // Comparisons keep two types: promAs is the common type both operands are
                        // converted to, while type becomes Boolean and only signals success.
                        // Example: Int16 < Double converts both sides to Double and yields a
                        // Boolean, later boxed.
                        promAs = PromoteTypes(type1, type2);
                        type = promAs == null ? null : typeof(Boolean);
                        break;

                    // Modulo and shifts accept integral types only; Boolean is rejected here,
                    // unlike in the bitwise group. The right operand is converted to the left
                    // type, except a shift count, which is converted to Int32.
                    case ExpressionType.Modulo:
                    case ExpressionType.LeftShift:
                    case ExpressionType.RightShift:
                        {
                            switch (Type.GetTypeCode(type1))
                            {
                                case TypeCode.Byte:
                                case TypeCode.SByte:
                                case TypeCode.Int16:
                                case TypeCode.UInt16:
                                case TypeCode.Int32:
                                case TypeCode.UInt32:
                                case TypeCode.Int64:
                                case TypeCode.UInt64:
                                    {
                                        // Boolean, Char, Decimal and floating types on either side
                                        // reach the failure rule.
                                        switch (Type.GetTypeCode(type2))
                                        {
                                            case TypeCode.Byte:
                                            case TypeCode.SByte:
                                            case TypeCode.Int16:
                                            case TypeCode.UInt16:
                                            case TypeCode.Int32:
                                            case TypeCode.UInt32:
                                            case TypeCode.Int64:
                                            case TypeCode.UInt64:
                                                {
                                                    type = type1;
                                                    break;
                                                }
                                            default:
                                                {
                                                    var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperands))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                                                    var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                                                    return x;
                                                }
                                        }
                                        break;
                                    }
                                default:
                                    {
                                        var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperands))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                                        var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                                        return x;
                                    }
                            }
                            break;
                        }

                    case ExpressionType.TypeIs:
                        // The right operand must be a Type value; the rule tests the target
                        // against it and adds an instance restriction on that exact Type object.
                        // This rule is returned at once, so it skips the operand conversion and
                        // boxing below. A non-Type operand throws, and the catch turns that into a
                        // throwing rule.
                        if (arg.Value is Type)
                            return new DynamicMetaObject(Expression.TypeIs(target.Expression, arg.Value as Type), OxygeneBinder.Restrict(null, target).Merge(BindingRestrictions.GetInstanceRestriction(arg.Expression, arg.Value)));
                        throw new OxygeneBinderException(Properties.Resources.strInvalidOperator);

                    default:
                        {
                            // Any other operator kind, such as Power, gets a failure rule with the
                            // invalid-operator message.
                            var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperator))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                            var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                            return x;
                        }
                }

                // type is null when PromoteTypes found no common type, for example Int32 with
                // DateTime.
                if (type == null)
                {
                    var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperands))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                    var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                    return x;
                }
                // Outside comparisons the operands are converted to the result type itself.
                if (promAs == null)
                    promAs = type;

                // n1 holds the argument's expression and is converted in the same way as the
                // target.
                var n1 = arg.Expression;

                // Conversion is skipped when the expression already has the needed static type;
                // otherwise IntConvert receives the limit type as the source type to convert from.
                if (expr.Type != promAs)
                    expr = OxygeneBinder.IntConvert(expr, type1, promAs, true);

                // A shift count goes to Int32 whatever the left type, since Expression.LeftShift
                // and RightShift take an Int32 count; Int64 << Int16 converts the left side to
                // Int64 and the count to Int32.
                var argAs = (Operation == ExpressionType.LeftShift || Operation == ExpressionType.RightShift) ? typeof(Int32) : promAs;
                if (n1.Type != argAs)
                    n1 = OxygeneBinder.IntConvert(n1, type2, argAs, true);

                switch (Operation)
                {
                    case ExpressionType.Add:
                    case ExpressionType.AddChecked:
                        // String results use String.Concat(string, string) because Expression.Add
                        // is not defined for strings.
                        if (promAs == typeof(string))
                            expr = Expression.Call(typeof(String).GetMethod("Concat", new Type[] { typeof(string), typeof(string) }), expr, n1);
                        else
                            expr = Expression.Add(expr, n1);
                        break;
                    case ExpressionType.And:
                        expr = Expression.And(expr, n1);
                        break;
                    case ExpressionType.AndAlso:
                        expr = Expression.AndAlso(expr, n1);
                        break;
                    case ExpressionType.GreaterThan:
                        expr = Expression.GreaterThan(expr, n1);
                        break;
                    case ExpressionType.GreaterThanOrEqual:
                        expr = Expression.GreaterThanOrEqual(expr, n1);
                        break;
                    case ExpressionType.LessThan:
                        expr = Expression.LessThan(expr, n1);
                        break;
                    case ExpressionType.LessThanOrEqual:
                        expr = Expression.LessThanOrEqual(expr, n1);
                        break;
                    case ExpressionType.NotEqual:
                        expr = Expression.NotEqual(expr, n1);
                        break;
                    case ExpressionType.Equal:
                        expr = Expression.Equal(expr, n1);
                        break;
                    case ExpressionType.Modulo:
                        expr = Expression.Modulo(expr, n1);
                        break;
                    case ExpressionType.LeftShift:
                        expr = Expression.LeftShift(expr, n1);
                        break;
                    case ExpressionType.RightShift:
                        expr = Expression.RightShift(expr, n1);
                        break;
                    case ExpressionType.ExclusiveOr:
                        expr = Expression.ExclusiveOr(expr, n1);
                        break;
                    case ExpressionType.Or:
                        expr = Expression.Or(expr, n1);
                        break;
                    case ExpressionType.OrElse:
                        expr = Expression.OrElse(expr, n1);
                        break;
                    case ExpressionType.Divide:
                        expr = Expression.Divide(expr, n1);
                        break;
                    case ExpressionType.Multiply:
                    case ExpressionType.MultiplyChecked:
                        expr = Expression.Multiply(expr, n1);
                        break;
                    case ExpressionType.Subtract:
                    case ExpressionType.SubtractChecked:
                        expr = Expression.Subtract(expr, n1);
                        break;
                    default:
                        {
                            var suggestion = errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(Properties.Resources.strInvalidOperator))), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty);
                            var x = new DynamicMetaObject(suggestion.Expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
                            return x;
                        }
                }
            }
            catch (Exception ex)
            {
                // Exceptions raised while binding, for example by a conversion or an Expression
                // factory rejecting the operand types, are captured: without errorSuggestion the
                // rule rethrows that same exception object each time it runs. The null tail keeps
                // the block typed as object.
                expr = (errorSuggestion ?? new DynamicMetaObject(Expression.Block(Expression.Throw(Expression.Constant(ex)), Expression.Constant(null, typeof(Object))), BindingRestrictions.Empty)).Expression;
            }

            // The rule's type must be object, the binder's return type, so results such as Boolean
            // or Int32 are boxed; string results and the failure blocks are already
            // reference-typed.
            if (expr.Type.IsValueType)
                expr = Expression.Convert(expr, typeof(object));

            // The final rule carries restrictions from both operands, so it is reused only where
            // the tests OxygeneBinder.Restrict builds for target and argument hold.
            return new DynamicMetaObject(expr, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
        }
    }
}
