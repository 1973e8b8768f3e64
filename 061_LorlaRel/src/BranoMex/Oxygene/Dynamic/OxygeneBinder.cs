/*
 * Holds the shared pieces of the dynamic binding layer: exceptions raised when binding fails or is
 * ambiguous, helpers that build binding restrictions and conversion expressions, and factory
 * methods that map an operation and its flags to a concrete CallSiteBinder. The binary and
 * conversion binders both call Restrict and IntConvert. As a result, their rules are keyed on
 * runtime operand types, and their operands pass through the same conversion rules.
 */
using System.Dynamic;
using System.Linq.Expressions;
using System.Reflection;
using System;
using BranoMex.Oxygene.Dynamic.Properties;
using BranoMex.Elements.Dynamic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;

namespace BranoMex.Oxygene.Dynamic
{
    /// <summary>
    /// Thrown by generated rules when an operator or operand combination is not supported; the
    /// message comes from the resource strings.
    /// </summary>
    public class OxygeneBinderException : Exception
    {
        public OxygeneBinderException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        public OxygeneBinderException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public OxygeneBinderException(string message) : base(message)
        {
        }

        public OxygeneBinderException()
        {
        }
    }

    public class OxygeneAmbigiousOverloadException : Exception
    {
        private MethodBase[] mMethode;

        public OxygeneAmbigiousOverloadException(MethodBase[] aMethode)
        {
            mMethode = aMethode;
        }

        /// <summary>
        /// Formats the resource text with the candidates' signatures joined by commas. Message is
        /// not overridden, so only ToString shows the candidates.
        /// </summary>
        public override string ToString()
        {
            return string.Format(Resources.strAmbigiousOverload, string.Join(",", mMethode.Select(a => a.ToString()).ToArray()));
        }
    }

    public static class OxygeneBinder
    {
        #region Helper methods

        /// <summary>
        /// Ensures that a <see cref="BindingRestrictions"/> object exists.
        /// </summary>
        /// <param name="aPrev">BindingRestrictions to add to</param>
        /// <param name="aNew">Additional restrictions to add</param>
        /// <returns>Non-null BindingRestrictions object</returns>
        internal static BindingRestrictions Restrict(BindingRestrictions aPrev, DynamicMetaObject aNew)
        {
            // A value known to be null gets an instance restriction on null, because a type
            // restriction never matches null. Otherwise the rule is tied to the exact runtime
            // type. A null aPrev starts from Empty, which is how callers begin a chain.
            var restrictions = (aPrev ?? BindingRestrictions.Empty)
                .Merge(aNew.HasValue && aNew.Value == null
                           ? BindingRestrictions.GetInstanceRestriction(aNew.Expression, null)
                           : BindingRestrictions.GetTypeRestriction(aNew.Expression, aNew.LimitType));
            return restrictions;
        }

        /// <summary>
        /// Converts aExpr, whose runtime type is aCurrType, to aType. Branches are tried in order:
        /// object source, string to numeric via Parse, anything to string, numeric or aCheckCast,
        /// non-nullable value-type target, and finally TypeAs, which yields null on mismatch. The
        /// inner Convert to aCurrType unboxes to the exact runtime type before the outer Convert.
        /// This is needed because unboxing a boxed int straight to long would fail. By-ref targets
        /// convert to their element type.
        /// </summary>
        internal static Expression IntConvert(Expression aExpr, Type aCurrType, Type aType, bool aCheckCast)
        {
            if (aCurrType == typeof (object))
                return Expression.Convert(Expression.Convert(aExpr, aCurrType), aType.IsByRef ? aType.GetElementType() : aType);
            // Example: the string "42" with aType int becomes int.Parse("42"), and text that does
            // not parse throws when the rule runs.
            if ((aCurrType == typeof (string)) &&
                (Type.GetTypeCode(aType) == TypeCode.Byte ||
                 Type.GetTypeCode(aType) == TypeCode.SByte ||
                 Type.GetTypeCode(aType) == TypeCode.Int16 ||
                 Type.GetTypeCode(aType) == TypeCode.UInt16 ||
                 Type.GetTypeCode(aType) == TypeCode.Int32 ||
                 Type.GetTypeCode(aType) == TypeCode.UInt32 ||
                 Type.GetTypeCode(aType) == TypeCode.Int64 ||
                 Type.GetTypeCode(aType) == TypeCode.UInt64 ||
                 Type.GetTypeCode(aType) == TypeCode.Double ||
                 Type.GetTypeCode(aType) == TypeCode.Single ||
                 Type.GetTypeCode(aType) == TypeCode.Decimal
                )
                )
                return Expression.Call(aType.GetMethod("Parse", new Type[] { typeof(string) }), Expression.Convert(aExpr, typeof(string)));
            else if ((aType == typeof (string)) && (aCurrType != aType))
            {
                // A char becomes a one-character string through new string(c, 1); any other value
                // uses its virtual ToString.
                if (aCurrType == typeof (char))
                    return Expression.New(typeof (string).GetConstructor(new Type[] {typeof (char), typeof (int)}),
                        Expression.Convert(aExpr, typeof(char)), Expression.Constant(1));
                else
                    return Expression.Call(aExpr, typeof(object).GetMethod("ToString", new Type[] { }));
            }
            else if (
                (aCheckCast || (Type.GetTypeCode(aType) == TypeCode.Byte ||
                 Type.GetTypeCode(aType) == TypeCode.SByte ||
                 Type.GetTypeCode(aType) == TypeCode.Int16 ||
                 Type.GetTypeCode(aType) == TypeCode.UInt16 ||
                 Type.GetTypeCode(aType) == TypeCode.Int32 ||
                 Type.GetTypeCode(aType) == TypeCode.UInt32 ||
                 Type.GetTypeCode(aType) == TypeCode.Int64 ||
                 Type.GetTypeCode(aType) == TypeCode.UInt64 ||
                 Type.GetTypeCode(aType) == TypeCode.Double ||
                 Type.GetTypeCode(aType) == TypeCode.Single ||
                 Type.GetTypeCode(aType) == TypeCode.Decimal
                )) ||
                (Type.GetTypeCode(aCurrType) == TypeCode.Byte ||
                 Type.GetTypeCode(aCurrType) == TypeCode.SByte ||
                 Type.GetTypeCode(aCurrType) == TypeCode.Int16 ||
                 Type.GetTypeCode(aCurrType) == TypeCode.UInt16 ||
                 Type.GetTypeCode(aCurrType) == TypeCode.Int32 ||
                 Type.GetTypeCode(aCurrType) == TypeCode.UInt32 ||
                 Type.GetTypeCode(aCurrType) == TypeCode.Int64 ||
                 Type.GetTypeCode(aCurrType) == TypeCode.UInt64 ||
                 Type.GetTypeCode(aCurrType) == TypeCode.Double ||
                 Type.GetTypeCode(aCurrType) == TypeCode.Single ||
                 Type.GetTypeCode(aCurrType) == TypeCode.Decimal
                ))
                return Expression.Convert(Expression.Convert(aExpr, aCurrType), aType.IsByRef ? aType.GetElementType() : aType);
            else if ((aType.IsByRef ? aType.GetElementType() : aType).IsValueType &&
                     Nullable.GetUnderlyingType(aType.IsByRef ? aType.GetElementType() : aType) == null)
                return Expression.Convert(Expression.Convert(aExpr, aCurrType), aType.IsByRef ? aType.GetElementType() : aType);
            else
                return Expression.TypeAs(Expression.Convert(aExpr, aCurrType), aType.IsByRef ? aType.GetElementType() : aType);
        }


        #endregion

        #region Factory methods

        /// <summary>
        /// The operator alone shapes the binder; operand types are read from the runtime values
        /// when the site binds.
        /// </summary>
        public static CallSiteBinder BinaryOperation(OxygeneBinderFlags aFlags, ExpressionType aOperator, OxygeneArgument aArg1, OxygeneArgument aArg2)
        {
            return new OxygeneBinaryBinder(aOperator);
        }

        public static CallSiteBinder UnaryOperation(OxygeneBinderFlags aflags, ExpressionType aOperator, OxygeneArgument aArg)
        {
            return new OxygeneUnaryBinder(aOperator);
        }

        public static CallSiteBinder Convert(OxygeneBinderFlags aFlags, Type aTarget)
        {
            // The IsCast flag marks the conversion as explicit, and it reaches IntConvert as
            // aCheckCast, which selects Convert over TypeAs for reference targets.
            return new OxygeneConversionBinder(aTarget, (aFlags & OxygeneBinderFlags.IsCast) != OxygeneBinderFlags.None);
        }

        public static CallSiteBinder Invoke(OxygeneBinderFlags aFlags, OxygeneArgument[] aArgs)
        {
            // A plain invocation is an InvokeMember with an empty name, no flags and no type
            // arguments.
            return InvokeMember(OxygeneBinderFlags.None, "", null, aArgs);
        }

        public static CallSiteBinder InvokeMember(OxygeneBinderFlags aFlags, string aName, Type[] aTypeArgs, OxygeneArgument[] aArgs)
        {
            // ResultDiscarded is tested first, so it selects a setter even when a Constrained flag
            // is also set. One argument (the value) means a member set, and any other count means
            // an indexer set. A null aArgs counts as zero arguments.
            if ((aFlags & OxygeneBinderFlags.ResultDiscarded) != OxygeneBinderFlags.None)
            {
                if ((aArgs != null ? aArgs.Length : 0) == 1)
                    return new OxygeneSetMemberBinder(aFlags, aName, aArgs != null ? aArgs.Length : 0, aTypeArgs);
                else
                    return new OxygeneSetIndexBinder(aFlags, aName, aArgs, aTypeArgs);
            }
            else if ((aFlags & (OxygeneBinderFlags.ConstrainedToCompileTime1 | OxygeneBinderFlags.ConstrainedToRuntime1)) != 0)
            {
                // With a Constrained flag the call is a read: no arguments means a member get and
                // any arguments an indexer get. Every remaining call is a method invocation.
                if ((aArgs != null ? aArgs.Length : 0) == 0)
                    return new OxygeneGetMemberBinder(aFlags, aName, aArgs != null ? aArgs.Length : 0, aTypeArgs);
                else
                    return new OxygeneGetIndexBinder(aFlags, aName, aArgs, aTypeArgs);
            }
            else
                return new OxygeneInvokeMemberBinder(aFlags, aName, aArgs != null ? aArgs.Length : 0, aTypeArgs);
        }
        #endregion
    }
}
