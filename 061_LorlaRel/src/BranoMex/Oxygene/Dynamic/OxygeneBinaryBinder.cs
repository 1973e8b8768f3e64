/*
 * Binds dynamic binary operators when the operand's own meta-object declines. It picks a result
 * type from the operator and the operands' runtime types, converts both operands to one shared
 * type through OxygeneBinder.IntConvert, and then builds the matching expression tree.
 * GetCompatibleType2 supplies the shared type for arithmetic and comparisons, and IsOrdinal gates
 * the bitwise, shift and modulo operators. Fail turns unsupported cases into a rule that throws
 * OxygeneBinderException when it runs. Every returned rule, whether it succeeds or fails, is
 * restricted to the runtime types (or null-ness) of both operands.
 */
using System.Dynamic;
using System.Linq.Expressions;
using System;
using BranoMex.Oxygene.Dynamic.Properties;

namespace BranoMex.Oxygene.Dynamic
{
    /// <summary>
    /// OxygeneBinder.BinaryOperation creates one of these per operator; the operator is fixed at
    /// construction and read back through Operation.
    /// </summary>
    public class OxygeneBinaryBinder : BinaryOperationBinder
    {
        /// <summary>
        /// Returns the type both operands are converted to, or null when there is none. An
        /// assignable pair returns the wider type at once. Otherwise numeric type codes are ranked
        /// from SByte/Byte at 1 to Double at 6, and the higher rank wins. An unsigned result comes
        /// only from an unsigned a paired with a b that is not a signed integer. Examples: a =
        /// byte, b = ushort gives ushort; a = byte, b = int gives int; a = int, b = uint gives int;
        /// a = uint, b = float gives float.
        /// </summary>
        private Type GetCompatibleType2(Type a, Type b)
        {
            if (a.IsAssignableFrom(b))
                return a;
            else if (b.IsAssignableFrom(a))
                return b;

	        int typeOrderA = 0;
            int typeOrderB = 0;
            // swap is raised only by an unsigned a, and the second switch clears it for every
            // signed integer b.
            bool swap = false;

            switch (Type.GetTypeCode(a))
            {
                case TypeCode.Double:
                    typeOrderA = 6;
                    break;
                case TypeCode.SByte:
                    typeOrderA = 1;
                    break;
                case TypeCode.Byte:
                    swap = true;
                    typeOrderA = 1;
                    break;
                case TypeCode.Int16:
                    typeOrderA = 2;
                    break;
                case TypeCode.UInt16:
                    typeOrderA = 2;
                    swap = true;
                    break;
                case TypeCode.Int32:
                    typeOrderA = 3;
                    break;
                case TypeCode.UInt32:
                    typeOrderA = 3;
                    swap = true;
                    break;
                case TypeCode.Int64:
                    typeOrderA = 4;
                    break;
                case TypeCode.UInt64:
                    swap = true;
                    typeOrderA = 4;
                    break;
                case TypeCode.Single:
                    typeOrderA = 5;
                    break;
                // An a outside the ranked numerics (bool, char, decimal, strings, other classes
                // and structs) is resolved only through implicit operators. a wins if
                // GetImplicitOperator(b, a) finds one, then b if the reversed lookup does;
                // otherwise there is no common type.
                default:
                    if (OxygeneInvokeMemberBinder.GetImplicitOperator(b, a) != null)
                        return a;
                    else if (OxygeneInvokeMemberBinder.GetImplicitOperator(a, b) != null)
                        return b;
                    else
                        return null;
            }

            switch (Type.GetTypeCode(b))
            {
                case TypeCode.Double:
                    typeOrderB = 6;
                    break;
                case TypeCode.SByte:
                    typeOrderB = 1;
                    swap = false;
                    break;
                case TypeCode.Byte:
                    typeOrderB = 1;
                    break;
                case TypeCode.Int16:
                    typeOrderB = 2;
                    swap = false;
                    break;
                case TypeCode.UInt16:
                    typeOrderB = 2;
                    break;
                case TypeCode.Int32:
                    typeOrderB = 3;
                    swap = false;
                    break;
                case TypeCode.UInt32:
                    typeOrderB = 3;
                    break;
                case TypeCode.Int64:
                    typeOrderB = 4;
                    swap = false;
                    break;
                case TypeCode.UInt64:
                    typeOrderB = 4;
                    break;
                case TypeCode.Single:
                    typeOrderB = 5;
                    break;
                // A numeric a with a non-numeric b gets no operator lookup, so for example int
                // with decimal yields null.
                default:
                    return null;
            }

            // The wider rank decides, and float and double ignore swap.
            switch (typeOrderA > typeOrderB ? typeOrderA : typeOrderB)
            {
                case 1:
                    if (swap)
                        return typeof(byte);
                    else
                        return typeof(sbyte);
                case 2:
                    if (swap)
                        return typeof(ushort);
                    else
                        return typeof(short);
                case 3:
                    if (swap)
                        return typeof(uint);
                    else
                        return typeof(int);
                case 4:
                    if (swap)
                        return typeof(ulong);
                    else
                        return typeof(long);
                case 5:
                    return typeof(float);
                case 6:
                    return typeof(double);
            }
            return null;
        }

        public OxygeneBinaryBinder(ExpressionType aType) : base(aType)
        {
        }

        #region Overrides of BinaryOperationBinder

        /// <summary>
        /// Works in three stages: choose the result type (and, for comparisons, the type the
        /// operands are compared in), convert both operands to that type, then emit the operator.
        /// An exception thrown while building is caught and becomes a rule that rethrows it when
        /// executed. This includes the OxygeneBinderException raised for a bad TypeIs argument.
        /// </summary>
        public override DynamicMetaObject FallbackBinaryOperation(DynamicMetaObject target, DynamicMetaObject arg, DynamicMetaObject errorSuggestion)
        {
            Expression expr = target.Expression;
            Type t, a, result = null, operandType = null;
            Expression e2;
            try
            {
                // The runtime types drive the type choice. The expressions themselves may carry
                // another static type, which is why they go through IntConvert below.
                t = target.LimitType;
                a = arg.LimitType;

                #region Determine result type

                switch (Operation)
                {
                    case ExpressionType.Add: // +
                    case ExpressionType.AddChecked:
                        // String concatenation wins whenever either side is a string, and two
                        // chars concatenate as well. For example, 'a' + 'b' gives "ab", because
                        // IntConvert turns each char into new string(c, 1). A char paired with a
                        // number falls through to GetCompatibleType2.
                        if ((t == typeof (string) || t == typeof (char)) &&
                            (a == typeof (string) || a == typeof (char)))
                            result = typeof (string);
                        else if ((t == typeof (string)) || (a == typeof (string)))
                            result = typeof (string);
                        else
                            result = GetCompatibleType2(t, a);
                        break;
                    case ExpressionType.And: // &, & bool
                    case ExpressionType.AndAlso: // &&, & bool
                    case ExpressionType.ExclusiveOr: // ^
                    case ExpressionType.Or: // | , | bool
                    case ExpressionType.OrElse: // || , || bool
                        // Bitwise and boolean operators need integer, enum or bool operands and
                        // keep the left operand's type. So int & long is computed as int, with the
                        // long narrowed by an unchecked Expression.Convert.
                        if (IsOrdinal(t, true) && IsOrdinal(a, true))
                            result = t;
                        else
                            return Fail(target, arg, errorSuggestion, Resources.strInvalidOperands);
                        break;

                    case ExpressionType.Divide: // /
                    case ExpressionType.Multiply: // *
                    case ExpressionType.MultiplyChecked:
                    case ExpressionType.Subtract: // -
                    case ExpressionType.SubtractChecked:
                        result = GetCompatibleType2(t, a);
                        break;

                    case ExpressionType.Equal: // =
                    case ExpressionType.GreaterThan: // >
                    case ExpressionType.GreaterThanOrEqual: // >=
                    case ExpressionType.LessThan: // <
                    case ExpressionType.LessThanOrEqual: // <=
                    case ExpressionType.NotEqual: // <>
                        // Comparisons yield bool but are evaluated in the common type, which
                        // operandType carries into the conversion step. For example, int < double
                        // compares two doubles.
                        operandType = GetCompatibleType2(t, a);
                        result = operandType == null ? null : typeof(bool);
                        break;

                    case ExpressionType.LeftShift: // asl
                    case ExpressionType.Modulo: // %
                    case ExpressionType.RightShift: // asr
                        // Shifts and modulo reject bool and, like the bitwise group, keep the left
                        // operand's type.
                        if (IsOrdinal(t, false) && IsOrdinal(a, false))
                            result = t;
                        else
                            return Fail(target, arg, errorSuggestion, Resources.strInvalidOperands);
                        break;

                    case ExpressionType.TypeIs:
                        // The right operand must be a Type instance. The instance restriction ties
                        // the rule to that exact Type object, so a different type on the right
                        // rebinds. A non-Type value throws, and the catch below turns that into a
                        // throwing rule.
                        if (arg.Value is Type)
                            return new DynamicMetaObject(Expression.TypeIs(target.Expression, arg.Value as Type),
                                                         OxygeneBinder.Restrict(null, target)
                                                                      .Merge(BindingRestrictions.GetInstanceRestriction(arg.Expression,
                                                                                                                        arg.Value)));
                        else
                            throw new OxygeneBinderException(Resources.strInvalidOperator);

                    default:
                        return Fail(target, arg, errorSuggestion, Resources.strInvalidOperator);
                }

                #endregion

                // Null means GetCompatibleType2 found no shared type for this operand pair.
                if (result == null)
                    return Fail(target, arg, errorSuggestion, Resources.strInvalidOperands);

                Type rt = operandType;

                if (rt == null)
                    rt = result;

                Expression e1 = expr;
                e2 = arg.Expression;

                // Conversion is skipped only when an expression already has the static type rt.
                // Otherwise IntConvert casts first to the runtime type (t or a) and then to rt.
                // For example, a boxed int added to a double becomes Convert(Convert(x, int),
                // double).
                if (e1.Type != rt)
                    e1 = OxygeneBinder.IntConvert(e1, t, rt, true);

                if (e2.Type != rt)
                    e2 = OxygeneBinder.IntConvert(e2, a, rt, true);

                switch (Operation)
                {
                    case ExpressionType.Add:
                    case ExpressionType.AddChecked:
                        // string.Concat(string, string) needs two strings, which the conversion
                        // above already produced: chars become one-character strings and other
                        // values use ToString.
                        if (rt == typeof (string))
                            expr = Expression.Call(typeof (string).GetMethod("Concat", new[] {typeof (string), typeof (string)}), e1, e2);
                        else
                            expr = Expression.Add(e1, e2);
                        break;

                    case ExpressionType.And:
                        expr = Expression.And(e1, e2);
                        break;
                    case ExpressionType.AndAlso:
                        expr = Expression.AndAlso(e1, e2);
                        break;
                    case ExpressionType.Divide:
                        expr = Expression.Divide(e1, e2);
                        break;
                    case ExpressionType.Equal:
                        expr = Expression.Equal(e1, e2);
                        break;
                    case ExpressionType.ExclusiveOr:
                        expr = Expression.ExclusiveOr(e1, e2);
                        break;
                    case ExpressionType.GreaterThan:
                        expr = Expression.GreaterThan(e1, e2);
                        break;
                    case ExpressionType.GreaterThanOrEqual:
                        expr = Expression.GreaterThanOrEqual(e1, e2);
                        break;
                    case ExpressionType.LeftShift:
                        // Expression.LeftShift needs an int shift count. The count is therefore
                        // taken from arg.Expression and converted to int, not taken from e2, which
                        // was converted to the left operand's type.
                        expr = Expression.LeftShift(e1, arg.Expression.Type == typeof(int) ? arg.Expression : OxygeneBinder.IntConvert(arg.Expression, a, typeof(int), true));
                        break;
                    case ExpressionType.LessThan:
                        expr = Expression.LessThan(e1, e2);
                        break;
                    case ExpressionType.LessThanOrEqual:
                        expr = Expression.LessThanOrEqual(e1, e2);
                        break;
                    case ExpressionType.Modulo:
                        expr = Expression.Modulo(e1, e2);
                        break;
                    case ExpressionType.Multiply:
                    case ExpressionType.MultiplyChecked:
                        expr = Expression.Multiply(e1, e2);
                        break;
                    case ExpressionType.NotEqual:
                        expr = Expression.NotEqual(e1, e2);
                        break;
                    case ExpressionType.Or:
                        expr = Expression.Or(e1, e2);
                        break;
                    case ExpressionType.OrElse:
                        expr = Expression.OrElse(e1, e2);
                        break;
                    case ExpressionType.RightShift:
                        expr = Expression.RightShift(e1, arg.Expression.Type == typeof(int) ? arg.Expression : OxygeneBinder.IntConvert(arg.Expression, a, typeof(int), true));
                        break;
                    case ExpressionType.Subtract:
                    case ExpressionType.SubtractChecked:
                        expr = Expression.Subtract(e1, e2);
                        break;

                    default:
                        return Fail(target, arg, errorSuggestion, Resources.strInvalidOperator);
                }
            }
            catch (Exception ex)
            {
                // errorSuggestion takes precedence. Otherwise the caught exception object is
                // embedded and rethrown each time the rule runs, and a null object constant gives
                // the block a type.
                expr = (errorSuggestion != null ? errorSuggestion.Expression : null) ?? Expression.Block(Expression.Throw(Expression.Constant(ex)), Expression.Constant(null, typeof(object)));
            }

            // BinaryOperationBinder's return type is object, so int, bool and other value-type
            // results are boxed.
            if (expr.Type.IsValueType)
                expr = Expression.Convert(expr, typeof (object));

            // The rule is reused only while both operands keep the same runtime types, or stay
            // null.
            return new DynamicMetaObject(expr, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Accepts the eight integer type codes, and bool only when aAllowBoolean is set.
        /// Type.GetTypeCode reports an enum's underlying type, so enums count as ordinal too; char,
        /// floating types and decimal are rejected.
        /// </summary>
        private static bool IsOrdinal(Type aType, bool aAllowBoolean)
        {
            switch (Type.GetTypeCode(aType))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                    return true;
                case TypeCode.Boolean:
                    return aAllowBoolean;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Yields a rule rather than throwing at bind time. Unless errorSuggestion supplies an
        /// expression, the rule throws a new OxygeneBinderException carrying message and is typed
        /// object. It gets the same restrictions as a successful rule, so the failure is cached per
        /// operand-type pair.
        /// </summary>
        private static DynamicMetaObject Fail(DynamicMetaObject target, DynamicMetaObject arg, DynamicMetaObject errorSuggestion, string message)
        {
            Expression expression = errorSuggestion != null ? errorSuggestion.Expression : null;
            if (expression == null)
                expression = Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(string) }), Expression.Constant(message))),
                                              Expression.Constant(null, typeof(object)));
            return new DynamicMetaObject(expression, OxygeneBinder.Restrict(OxygeneBinder.Restrict(null, target), arg));
        }

        #endregion
    }
}
