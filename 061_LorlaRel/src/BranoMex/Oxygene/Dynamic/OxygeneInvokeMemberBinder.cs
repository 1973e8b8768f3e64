/*
 * Resolves a dynamic member call by reflection: method calls, field and property reads and writes,
 * constructor calls and delegate invocation. FallbackInvokeMember reads the binder flags and
 * collects the candidate members, either on a Type passed as the target value or on the target's
 * runtime type. FindMatch maps each argument to a parameter, including packing into a params array
 * and skipping defaulted parameters. It ranks the fitting candidates with BetterFunctionMember,
 * which uses BetterConversionFromExpression, GetTypeDistance and IsMoreSpecific.
 * BuildExpressionFromMatches turns the winner into an object-typed expression, guarded by
 * restrictions on the target and every argument. fName is instance state that each fallback call
 * resets and may then replace.
 */
#pragma warning disable 1591

namespace BranoMex.Oxygene.Dynamic
{
    #region Using
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Dynamic;
    using BranoMex.Oxygene.Dynamic;
    #endregion

    public partial class OxygeneInvokeMemberBinder : InvokeMemberBinder
    {
        /// <summary>
        /// Bit flags tested in FallbackInvokeMember. ExplicitStatic means target.Value is a Type.
        /// Getter or Setter selects field and property access. Event turns a missing method into a
        /// null result instead of a failure.
        /// </summary>
        internal OxygeneBinderFlags fFlags;
        /// <summary>
        /// Explicit generic type arguments. FindMatch drops candidates whose generic arity differs
        /// from this array's length, and FixGen substitutes these types for generic parameters by
        /// position.
        /// </summary>
        internal Type[] fTypeArgs;
        /// <summary>
        /// Name being resolved. FallbackInvokeMember resets it from Name on each call and may
        /// replace it with the default member name or with "Invoke". It is read by EqualName.
        /// </summary>
        internal String fName;

        /// <summary>
        /// The base binder is created with ignoreCase true and a CallInfo holding aCount positional
        /// arguments and no argument names.
        /// </summary>
        public OxygeneInvokeMemberBinder(OxygeneBinderFlags aFlags, String aName, Int32 aCount, Type[] aTypeArgs)
            : base(aName, true, new CallInfo(aCount))
        {
            fFlags = aFlags;
            fName = aName;
            fTypeArgs = aTypeArgs;
        }

        #region Static Version

        /// <summary>
        /// Collects the public getter (or setter when aSet) of every indexed property, that is, one
        /// with index parameters. Names are compared case-insensitively through ToUpper, and a null
        /// aName matches every indexed property. Static properties are always searched; instance
        /// ones only when aStatic is false, since BindingFlags.Default adds no bits.
        /// </summary>
        static internal List<MethodBase> GetIndexedPropertAccessors(Type aType, String aName, Boolean aSet, Boolean aStatic)
        {
            var lProperties = aType.GetProperties(
                                 BindingFlags.Static
                               | (aStatic ? BindingFlags.Default : BindingFlags.Instance)
                               | BindingFlags.Public
                               | BindingFlags.FlattenHierarchy)
                                    ?.Where(a => (a.GetIndexParameters().Length > 0) && ((aName == null) || (a.Name.ToUpper() == aName.ToUpper())))
                                     .ToArray();

            // Null means no property matched. A non-null list may still be empty when the matching
            // properties lack the requested public accessor, for example a read-only indexer asked
            // for its setter.
            if ((lProperties == null) || (lProperties.Length == 0)) return null;

            var lResult = new List<MethodBase>();
            if (lProperties != null)
                foreach (var lProperty in lProperties)
                {
                    // Passing false returns only public accessors, so a property with a private
                    // setter contributes nothing for a set.
                    var lMethod = aSet ? lProperty.GetSetMethod(false) : lProperty.GetGetMethod(false);

                    if (lMethod != null)
                        lResult.Add(lMethod);
                }

            return lResult;
        }

        /// <summary>
        /// Returns the element type of arrays, pointers and byref types, and the single type
        /// argument of a generic type. For example int[] gives int and List&lt;string&gt; gives
        /// string. Single throws InvalidOperationException for a type with two arguments such as
        /// Dictionary&lt;K,V&gt;. Any other type is returned unchanged.
        /// </summary>
        static internal Type GetIndexedEntryType(Type aType)
        {
            if (aType.HasElementType)
                return aType.GetElementType();
            else
            if (aType.IsGenericType)
                return aType.GetGenericArguments().Single();

            return aType;
        }

        /// <summary>
        /// Like GetIndexedPropertAccessors, but it matches aName case-insensitively through
        /// ToLower, searches either static or instance properties but not both, and does not filter
        /// on index parameters. Named indexed properties therefore appear too. Note the argument
        /// order: aStatic comes before aSet. aName must be non-null because ToLower is called on
        /// it.
        /// </summary>
        static internal List<MethodBase> GetPropertyAccessors(Type aType, String aName, Boolean aStatic, Boolean aSet)
        {
            var lProperties = aType.GetProperties(
                                                      (aStatic ? BindingFlags.Static : BindingFlags.Instance)
                                                    | BindingFlags.Public
                                                    | BindingFlags.FlattenHierarchy)
                                     ?.Where(a => a.Name.ToLower() == aName.ToLower())
                                      .ToArray();

            if ((lProperties == null) || (lProperties.Length == 0)) return null;

            var lResult = new List<MethodBase>();
            if (lProperties != null)
                foreach (var lProperty in lProperties)
                {
                    var lMethod = aSet ? lProperty.GetSetMethod(false) : lProperty.GetGetMethod(false);

                    if (lMethod != null)
                        lResult.Add(lMethod);
                }

            return lResult;
        }

        /// <summary>
        /// Builds the same restriction set as FallbackInvokeMember, so the failure rule is cached
        /// for the same target and argument types. The result is errorSuggestion's expression when
        /// one is given. Otherwise it is a block that throws OxygeneBinderException(msg) and ends
        /// in a null object constant, so the block's type is object.
        /// </summary>
        static internal DynamicMetaObject Failure(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion, string msg)
        {
            var r = OxygeneBinder.Restrict(null, target);
            // A null argument array is treated as empty.
            foreach (var a in args ?? new DynamicMetaObject[0])
                r = OxygeneBinder.Restrict(r, a);

            return new DynamicMetaObject(errorSuggestion?.Expression ?? Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneBinderException).GetConstructor(new[] { typeof(String) }), Expression.Constant(msg))), Expression.Constant(null, typeof(object))), r);
        }

        /// <summary>
        /// Picks the overload that fits args. The result is null when no candidate fits. When the
        /// choice is ambiguous it is a tuple carrying only a throwing expression in Item3.
        /// Otherwise it carries the chosen method and one converted expression per declared
        /// parameter. aPosibilities is modified in place when type arguments are given.
        /// </summary>
        static internal Tuple<MethodBase, Expression[], Expression> FindMatch(Type[] aTypeArgs, List<MethodBase> aPosibilities, DynamicMetaObject[] args)
        {
            // With explicit type arguments, a candidate whose generic arity differs is removed,
            // non-generic methods included. The loop runs backwards so that RemoveAt does not skip
            // the next element.
            if ((aTypeArgs?.Length ?? 0) > 0)
                for (int g = aPosibilities.Count - 1; g >= 0; g--)
                    if ((aPosibilities[g].GetGenericArguments()?.Length ?? 0) != (aTypeArgs?.Length ?? 0))
                        aPosibilities.RemoveAt(g);

            // lMappings[m][t] holds the parameter index that argument t binds to, and stays null
            // for a rejected candidate. lOffsets[m] holds the index of the first argument packed
            // into the params array, or -1 if none was packed.
            var lMappings = new int[aPosibilities.Count][];
            var lOffsets = new int[aPosibilities.Count];

            for (var m = 0; m < (aPosibilities.Count); m++)
            {
                lOffsets[m] = -1;
                var lParameters = aPosibilities[m].GetParameters();

                // lOptPar adds one for each Optional flag and one for each HasDefault flag, giving
                // the lower bound used by the count check below.
                int lOptPar = 0;
                bool PossibleParams = false;

                for (int lc = 0; lc < (lParameters.Length); lc++)
                {
                    if (((UInt32)lParameters[lc].Attributes & (UInt32)ParameterAttributes.Optional) != 0)
                        lOptPar++;

                    if (((UInt32)lParameters[lc].Attributes & (UInt32)ParameterAttributes.HasDefault) != 0)
                        lOptPar++;
                }

                // Without a ParamArray on the last parameter, the argument count must lie between
                // required and total. For example, with three parameters of which one has a
                // default, two or three arguments pass and any other count skips the candidate. A
                // params method skips this count check and is judged by the mapping loop alone.
                if ((lParameters.Length == 0) || ((lParameters[lParameters.Length - 1].GetCustomAttributes(typeof(System.ParamArrayAttribute), false)?.Length ?? 0) == 0))
                {
                    if ((args.Length >= (lParameters.Length - lOptPar)) && (args.Length <= lParameters.Length))
                        PossibleParams = false;
                    else
                        continue;
                }
                else
                    PossibleParams = true;

                // x is a cursor over parameters that only moves forward. Each argument either
                // binds directly to parameter x, joins the params array, or lets x skip past
                // defaulted parameters until one fits. If none of these works, the candidate is
                // rejected.
                var lMapping = new int[args.Length];

                var x = 0;
                var lIsParams = false;
                for (int t = 0; t < (args.Length); t++)
                {
                    var lParamLoopBroken = false;

                    while (x < (lParameters.Length))
                    {
                        var lExpected = lParameters[x];
                        // Generic parameters are replaced by the explicit type arguments, and
                        // byref types are unwrapped so that ref and out parameters compare on
                        // their element type.
                        var lExpectedType = FixGen(aTypeArgs, lExpected.ParameterType);
                        if (lExpectedType.IsByRef)
                            lExpectedType = lExpectedType.GetElementType();

                        // The last parameter of a params method binds directly only to the last
                        // argument. Example: M(int a, params object[] r) called with (1, "x",
                        // "y"). Argument 0 binds to a. "x" is not the last argument, so it goes
                        // into r with offset 1. "y" then also goes into r, because lIsParams
                        // blocks any further direct binding.
                        if (!lIsParams && !(((x == lParameters.Length - 1) && PossibleParams) && (t < (args.Length - 1))) && OxygeneInvokeMemberBinder.IsCompatibleParameterType(args[t].LimitType, lExpectedType))
                        {
                            lParamLoopBroken = true;
                            lMapping[t] = x;
                            x++;
                            break;
                        }

                        // x is not advanced here, so every later argument is tested against the
                        // same params element type.
                        if (((lExpectedType.IsArray && PossibleParams) && (x == lParameters.Length - 1)) && OxygeneInvokeMemberBinder.IsCompatibleParameterType(args[t].LimitType, lExpectedType.GetElementType()))
                        {
                            lParamLoopBroken = true;
                            lMapping[t] = x;
                            lIsParams = true;
                            if (lOffsets[m] == -1)
                                lOffsets[m] = t;
                            break;
                        }

                        // A parameter with a default value that this argument does not fit is
                        // skipped, and the same argument is tried on the next parameter. Only
                        // HasDefault allows this skip, not Optional alone.
                        if (((UInt32)lExpected.Attributes & (UInt32)ParameterAttributes.HasDefault) != 0)
                        {
                            x++;
                            continue;
                        }

                        break;
                    }

                    // The argument fit no remaining parameter, so x is set to -1 to reject the
                    // candidate.
                    if (!lParamLoopBroken)
                    {
                        x = -1;
                        break;
                    }
                }

                if (x == -1)
                    continue;

                lMappings[m] = lMapping;
            }


            // A candidate replaces the current best when BetterFunctionMember, given the best
            // first and the candidate second, returns true. The winner therefore depends on this
            // pairwise test in list order.
            var lBest = -1;

            for (int i = 0; i < (aPosibilities.Count); i++)
            {
                if (lMappings[i] == null)
                    continue;
                if (lBest == -1)
                    lBest = i;
                else
                if (OxygeneInvokeMemberBinder.BetterFunctionMember(aTypeArgs, args, aPosibilities[lBest], lMappings[lBest], lOffsets[lBest], aPosibilities[i], lMappings[i], lOffsets[i]))
                    lBest = i;
            }

            // Any other viable candidate that the winner does not strictly beat makes the call
            // ambiguous. The list starts with the winner, followed by each such rival.
            List<MethodBase> lAmbigious = null;
            for (int i = 0; i < (aPosibilities.Count); i++)
            {
                if ((lMappings[i] != null) && (i != lBest))
                    if (!OxygeneInvokeMemberBinder.BetterFunctionMember(aTypeArgs, args, aPosibilities[i], lMappings[i], lOffsets[i], aPosibilities[lBest], lMappings[lBest], lOffsets[lBest]))
                    {
                        if (lAmbigious == null)
                        {
                            lAmbigious = new List<MethodBase>();
                            lAmbigious.Add(aPosibilities[lBest]);
                        }
                        lAmbigious.Add(aPosibilities[i]);
                    }
            }

            // The ambiguity is reported at run time: Item3 throws
            // OxygeneAmbigiousOverloadException with the candidates, and the trailing null
            // constant makes the block typed object.
            if (lAmbigious != null)
                return new Tuple<MethodBase, Expression[], Expression>(null, null, Expression.Block(Expression.Throw(Expression.New(typeof(OxygeneAmbigiousOverloadException).GetConstructor(new[] { typeof(MethodBase[]) }), Expression.Constant(lAmbigious.ToArray()))), Expression.Constant(null, typeof(object))));

            // No candidate survived mapping. FallbackInvokeMember turns this null into a Failure
            // result.
            if (lBest == -1)
                return null;
            List<Expression> lParams = null;
            var lMethod = aPosibilities[lBest];
            var lMParams = lMethod.GetParameters();
            Expression[] lActualParams = new Expression[lMParams.Length];
            var lMapping1 = lMappings[lBest];
            // Arguments from the params offset onward are converted to the array's element type
            // and collected. All other arguments are converted to their mapped parameter's type
            // with OxygeneBinder.IntConvert and stored in that parameter's slot.
            for (int m = 0; m < (args.Length); m++)
            {
                Expression lExpression = args[m].Expression;

                if ((lOffsets[lBest] != -1) && (m >= lOffsets[lBest]))
                {
                    lExpression = OxygeneBinder.IntConvert(lExpression, args[m].LimitType, lMParams[lMParams.Length - 1].ParameterType.GetElementType(), true);
                    if (lParams == null)
                        lParams = new List<Expression>();
                    lParams.Add(lExpression);
                }
                else
                {
                    lExpression = OxygeneBinder.IntConvert(lExpression, args[m].LimitType, lMParams[lMapping1[m]].ParameterType, true);
                    lActualParams[lMapping1[m]] = lExpression;
                }
            }

            // The packed arguments become a single array-creation expression in the last parameter
            // slot.
            if (lParams != null)
                lActualParams[lActualParams.Length - 1] = Expression.NewArrayInit(lMParams[lMParams.Length - 1].ParameterType.GetElementType(), lParams);
            for (int k = 0; k < (lActualParams.Length); k++)
            {
                // An optional parameter whose type has an element type (byref, array or pointer)
                // and that no argument filled gets a constant of that element type.
                if ((lActualParams[k] == null) && lMParams[k].IsOptional && (lMParams[k].ParameterType.GetElementType() != null))
                    lActualParams[k] = Expression.Constant(lMParams[k].RawDefaultValue, lMParams[k].ParameterType.GetElementType());

                // Any slot still empty belongs to a parameter the mapping skipped, and it receives
                // a constant built from the parameter's RawDefaultValue.
                if (lActualParams[k] == null)
                    lActualParams[k] = Expression.Constant(lMParams[k].RawDefaultValue, lMParams[k].ParameterType);
            }
            return new Tuple<MethodBase, Expression[], Expression>(lMethod, lActualParams, null);
        }

        /// <summary>
        /// Replaces a generic parameter by the explicit type argument at its
        /// GenericParameterPosition. For example, M&lt;T&gt;(T x) with [string] maps T to string.
        /// Only a bare generic parameter is replaced, so List&lt;T&gt; stays unchanged. A missing
        /// type argument leaves the type as is, and null stays null.
        /// </summary>
        static internal Type FixGen(Type[] aTypeArgs, Type aType)
        {
            if (aType == null)
                return null;
            if (aType.IsGenericParameter)
            {
                var lIndex = aType.GenericParameterPosition;
                if (lIndex < (aTypeArgs?.Length ?? 0))
                    return aTypeArgs[lIndex];
            }

            return aType;
        }

        /// <summary>
        /// A loose fit test. Any integer or float type fits float and double. Any integer fits any
        /// integer, narrowing included, so Int64 fits Byte. Char or string fits string. After that,
        /// plain assignability or an exact op_Implicit decides. Decimal is not in the numeric
        /// lists, and a double argument for an Int32 parameter passes only through assignability or
        /// an implicit operator.
        /// </summary>
        static internal bool IsCompatibleParameterType(Type aSrc, Type aType)
        {
            if (aType == null) return false;
            var lTypeCodeSrc = Type.GetTypeCode(aSrc);
            var lTypeCode = Type.GetTypeCode(aType);
            if ((lTypeCode == TypeCode.Single) || (lTypeCode == TypeCode.Double))
                if ((lTypeCodeSrc == TypeCode.Single) || (lTypeCodeSrc == TypeCode.Double) || (lTypeCodeSrc == TypeCode.Byte) || (lTypeCodeSrc == TypeCode.SByte) || (lTypeCodeSrc == TypeCode.Int16) || (lTypeCodeSrc == TypeCode.UInt16) || (lTypeCodeSrc == TypeCode.Int32) || (lTypeCodeSrc == TypeCode.UInt32) || (lTypeCodeSrc == TypeCode.UInt64) || (lTypeCodeSrc == TypeCode.Int64))
                    return true;

            if ((lTypeCode == TypeCode.Byte) || (lTypeCode == TypeCode.SByte) || (lTypeCode == TypeCode.Int16) || (lTypeCode == TypeCode.UInt16) || (lTypeCode == TypeCode.Int32) || (lTypeCode == TypeCode.UInt32) || (lTypeCode == TypeCode.UInt64) || (lTypeCode == TypeCode.Int64))
                if ((lTypeCodeSrc == TypeCode.Byte) || (lTypeCodeSrc == TypeCode.SByte) || (lTypeCodeSrc == TypeCode.Int16) || (lTypeCodeSrc == TypeCode.UInt16) || (lTypeCodeSrc == TypeCode.Int32) || (lTypeCodeSrc == TypeCode.UInt32) || (lTypeCodeSrc == TypeCode.UInt64) || (lTypeCodeSrc == TypeCode.Int64))
                    return true;

            if ((lTypeCodeSrc == TypeCode.Char) || (lTypeCodeSrc == TypeCode.String))
                if (lTypeCode == TypeCode.String)
                    return true;

            if (aType.IsAssignableFrom(aSrc))
                return true;

            if (GetImplicitOperator(aSrc, aType) != null)
                return true;

            return false;
        }

        /// <summary>
        /// Scans the public static methods of the source type and then of the destination type. It
        /// returns the first op_Implicit whose first parameter is exactly aSrc and whose return
        /// type is exactly aDest. Base types and other conversions do not count.
        /// </summary>
        static internal MethodInfo GetImplicitOperator(Type aSrc, Type aDest)
        {
            foreach (var lMethod in aSrc.GetMethods(BindingFlags.Public | BindingFlags.Static)
                                       .Concat(aDest.GetMethods(BindingFlags.Public | BindingFlags.Static)))
            {
                if (lMethod.Name != "op_Implicit") continue;
                if (lMethod.GetParameters().FirstOrDefault()?.ParameterType == aSrc)
                    if (lMethod.ReturnType == aDest)
                        return lMethod;
            }

            return null;
        }

        /// <summary>
        /// Returns true when aCurrent beats aBest for these arguments. It compares per-argument
        /// conversions first, then sums numeric distances. The remaining tie-breaks, in order,
        /// prefer a non-generic method, no params expansion, fewer parameters, an instance method,
        /// and more specific parameter types.
        /// </summary>
        static internal Boolean BetterFunctionMember(Type[] aTypeArgs, DynamicMetaObject[] Params, MethodBase aBest, int[] aBestOffsets, int aBestIsParams, MethodBase aCurrent, int[] aCurrentOffsets, int aCurrentIsParams)
        {
            bool lOK = false;
            var lParamLoopBroken1 = false;
            int neg = 0, pos = 0;

            var lBestPi = aBest.GetParameters();
            var lCurrentPi = aCurrent.GetParameters();

            for (int i = 0; i < Params.Count(); i++)
            {
                var lBestParam = FixGen(aTypeArgs, lBestPi[aBestOffsets[i]].ParameterType);
                // The element type is used when the argument's mapped parameter index equals the
                // offset passed in for params.
                if (aBestIsParams == aBestOffsets[i])
                    lBestParam = lBestParam.GetElementType();

                var lCurrentParam = FixGen(aTypeArgs, lCurrentPi[aCurrentOffsets[i]].ParameterType);
                if (aCurrentIsParams == aCurrentOffsets[i])
                    lCurrentParam = lCurrentParam.GetElementType();

                // Identical parameter types give no preference for this argument.
                if (lBestParam.Equals(lCurrentParam))
                    continue;

                // Enums are excluded because GetTypeCode reports an enum's underlying integer
                // code. When both parameters and the argument are numeric, distances are summed
                // instead of compared per argument, and continue skips
                // BetterConversionFromExpression.
                if ((lBestParam != null) && (lCurrentParam != null) && !lCurrentParam.IsEnum && !lBestParam.IsEnum)
                {
                    var lBestTypeCode = Type.GetTypeCode(lBestParam);
                    var lCurrentTypeCode = Type.GetTypeCode(lCurrentParam);
                    if (((lBestTypeCode == TypeCode.Single) || (lBestTypeCode == TypeCode.Double) || (lBestTypeCode == TypeCode.Byte) || (lBestTypeCode == TypeCode.SByte) || (lBestTypeCode == TypeCode.Int16) || (lBestTypeCode == TypeCode.UInt16) || (lBestTypeCode == TypeCode.Int32) || (lBestTypeCode == TypeCode.UInt32) || (lBestTypeCode == TypeCode.UInt64) || (lBestTypeCode == TypeCode.Int64))
                     && ((lCurrentTypeCode == TypeCode.Single) || (lCurrentTypeCode == TypeCode.Double) || (lCurrentTypeCode == TypeCode.Byte) || (lCurrentTypeCode == TypeCode.SByte) || (lCurrentTypeCode == TypeCode.Int16) || (lCurrentTypeCode == TypeCode.UInt16) || (lCurrentTypeCode == TypeCode.Int32) || (lCurrentTypeCode == TypeCode.UInt32) || (lCurrentTypeCode == TypeCode.UInt64) || (lCurrentTypeCode == TypeCode.Int64)))
                    {
                        var lSourceType = Params[i].LimitType;
                        if (lSourceType != null)
                            switch ((Type.GetTypeCode(lSourceType)))
                            {
                                case TypeCode.Double:
                                case TypeCode.Single:
                                case TypeCode.Int16:
                                case TypeCode.UInt16:
                                case TypeCode.Int32:
                                case TypeCode.UInt32:
                                case TypeCode.Int64:
                                case TypeCode.UInt64:
                                case TypeCode.Byte:
                                case TypeCode.SByte:
                                    lParamLoopBroken1 = true;
                                    // Example: an Int16 argument against best Int32 and current
                                    // Int64 adds 1 to neg and 2 to pos. Unless another argument
                                    // decides first, neg < pos keeps the Int32 overload.
                                    neg += OxygeneInvokeMemberBinder.GetTypeDistance(lBestParam, lSourceType);
                                    pos += OxygeneInvokeMemberBinder.GetTypeDistance(lCurrentParam, lSourceType);
                                    continue;
                            }
                    }
                }

                // A result of 1 means the best's parameter converts better, so aCurrent cannot win
                // and false is returned at once. A result of -1 records that aCurrent won on at
                // least one argument.
                switch (OxygeneInvokeMemberBinder.BetterConversionFromExpression(Params[i], lBestParam, lCurrentParam))
                {
                    case 1:
                        return false;
                    case -1:
                        lOK = true;
                        break;
                }
            }

            // aCurrent was better on some argument and worse on none.
            if (lOK)
                return true;

            // A smaller total numeric distance wins. Equal totals fall through to the tie-breaks.
            if (lParamLoopBroken1 && (neg != pos))
                if (neg > pos)
                    return true;
                else
                    return false;

            // Prefer the non-generic method when exactly one of the two is generic.
            if (((aBest.GetGenericArguments()?.Length ?? 0) != 0) && ((aCurrent.GetGenericArguments()?.Length ?? 0) == 0))
                return true;

            if (((aBest.GetGenericArguments()?.Length ?? 0) == 0) && ((aCurrent.GetGenericArguments()?.Length ?? 0) != 0))
                return false;

            // Prefer the candidate that binds without a params expansion.
            if ((aBestIsParams != -1) && (aCurrentIsParams == -1))
                return true;

            if ((aBestIsParams == -1) && (aCurrentIsParams != -1))
                return false;

            // Prefer the candidate declaring fewer parameters.
            if (lBestPi.Length > lCurrentPi.Length)
                return true;

            if (lBestPi.Length < lCurrentPi.Length)
                return false;

            // Prefer the instance method when only the other one is static.
            if (aBest.IsStatic && !aCurrent.IsStatic)
                return true;

            if (!aBest.IsStatic && aCurrent.IsStatic)
                return false;

            // This last pass uses raw parameter types without FixGen. lOK is always false on entry
            // because it returned true earlier when set, so the result is true only if some
            // argument gives -1 and none gives 1.
            for (int i = 0; i < Params.Count(); i++)
            {
                var lBestParam = lBestPi[aBestOffsets[i]].ParameterType;
                var lCurrentParam = lCurrentPi[aCurrentOffsets[i]].ParameterType;
                switch (OxygeneInvokeMemberBinder.IsMoreSpecific(lBestParam, lCurrentParam))
                {
                    case 1:
                        return false;
                    case -1:
                        lOK = true;
                        break;
                }
            }

            Boolean BestOfIt = lOK;


            return BestOfIt;
        }

        /// <summary>
        /// Item3, the ambiguity throw, is used as is. Otherwise a constructor gives New, a static
        /// call (by flag or by method) gives Call with no instance, and an instance call obtains
        /// its receiver from aExpression only at that point. An exception from building the
        /// expression, such as an argument type mismatch, is rethrown when the rule runs.
        /// </summary>
        static internal Expression BuildExpressionFromMatches(Func<Expression> aExpression, Tuple<MethodBase, Expression[], Expression> aMatch, Boolean aStatic)
        {
            Expression lExpression;

            if (aMatch.Item3 != null)
                lExpression = aMatch.Item3;
            else
                try
                {
                    if (aMatch.Item1 is ConstructorInfo)
                        lExpression = Expression.New(aMatch.Item1 as ConstructorInfo, aMatch.Item2);
                    else
                    if (aStatic || aMatch.Item1.IsStatic)
                        lExpression = Expression.Call(aMatch.Item1 as MethodInfo, aMatch.Item2);
                    else
                        lExpression = Expression.Call(aExpression(), aMatch.Item1 as MethodInfo, aMatch.Item2);

                    // A void call becomes a block ending in a null object, so the rule still
                    // yields a value.
                    if ((lExpression.Type == null) || (lExpression.Type == typeof(void)))
                        lExpression = Expression.Block(lExpression, Expression.Constant(null, typeof(object)));
                }
                catch (Exception ex)
                {
                    lExpression = Expression.Block(Expression.Throw(Expression.Constant(ex)), Expression.Constant(null, typeof(object)));
                }

            // A value-type result, including one from New of a struct, is boxed so the rule yields
            // object.
            if (lExpression.Type.IsValueType)
                lExpression = Expression.Convert(lExpression, typeof(Object));

            return lExpression;
        }

        /// <summary>
        /// Case-insensitive ordinal name test used as a Where predicate. Every caller calls ToArray
        /// right away, so it reads fName as it is at that moment.
        /// </summary>
        internal Boolean EqualName(MemberInfo a) => String.Equals(a.Name, fName, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Ranks the size of each numeric type: 1 for 8-bit, 2 for 16-bit, 3 for 32-bit, 4 for
        /// 64-bit, 5 for Single and 6 for Double. Widening costs dest minus src. Narrowing costs
        /// the gap plus 4, and a signedness mismatch adds 4 more. Examples: Int32 to Int64 gives 1,
        /// Int64 to Int32 gives 5, Byte to Int32 gives 2+4=6. Any non-numeric type on either side
        /// gives 1000.
        /// </summary>
        static internal int GetTypeDistance(Type aDest, Type aSrc)
        {
            int lDest, lSrc;

            var lDestUnsigned = false;
            var lSrcUnsigned = false;

            switch (Type.GetTypeCode(aDest))
            {
                case TypeCode.Double:
                    lDest = 6;
                    break;
                case TypeCode.Single:
                    lDest = 5;
                    break;
                case TypeCode.Int16:
                    lDest = 2;
                    break;
                case TypeCode.Int32:
                    lDest = 3;
                    break;
                case TypeCode.Int64:
                    lDest = 4;
                    break;
                case TypeCode.SByte:
                    lDest = 1;
                    break;
                case TypeCode.Byte:
                    lDest = 1;
                    lDestUnsigned = true;
                    break;
                case TypeCode.UInt16:
                    lDest = 2;
                    lDestUnsigned = true;
                    break;
                case TypeCode.UInt32:
                    lDest = 3;
                    lDestUnsigned = true;
                    break;
                case TypeCode.UInt64:
                    lDest = 4;
                    lDestUnsigned = true;
                    break;
                default:
                    return 1000;
            }

            switch (Type.GetTypeCode(aSrc))
            {
                case TypeCode.Double:
                    lSrc = 6;
                    break;
                case TypeCode.Single:
                    lSrc = 5;
                    break;
                case TypeCode.Int16:
                    lSrc = 2;
                    break;
                case TypeCode.Int32:
                    lSrc = 3;
                    break;
                case TypeCode.Int64:
                    lSrc = 4;
                    break;
                case TypeCode.SByte:
                    lSrc = 1;
                    break;
                case TypeCode.Byte:
                    lSrc = 1;
                    lSrcUnsigned = true;
                    break;
                case TypeCode.UInt16:
                    lSrc = 2;
                    lSrcUnsigned = true;
                    break;
                case TypeCode.UInt32:
                    lSrc = 3;
                    lSrcUnsigned = true;
                    break;
                case TypeCode.UInt64:
                    lSrc = 4;
                    lSrcUnsigned = true;
                    break;
                default:
                    return 1000;
            }

            // Floating types count as signed here, so UInt32 to Double costs 3+4=7.
            int lResult = lDest - lSrc;

            if (lResult < 0)
                lResult = -lResult + 4;

            if (lDestUnsigned != lSrcUnsigned)
                lResult += 4;

            return lResult;
        }

        /// <summary>
        /// Returns 1 when aBestParam is the better target for this argument, -1 when aCurrentParam
        /// is, and 0 for no preference.
        /// </summary>
        internal static int BetterConversionFromExpression(DynamicMetaObject aExpr, Type aBestParam, Type aCurrentParam)
        {
            if (aBestParam.Equals(aCurrentParam)) return 0;
            var lSourceType = aExpr.LimitType;

            // A null argument has LimitType object. A non-nullable value type cannot take null, so
            // the parameter type that can hold null is preferred.
            if ((lSourceType == typeof(object)) && (aExpr.Value == null))
            {
                if (aBestParam.IsValueType && !IsNullable(aBestParam) && !(aCurrentParam.IsValueType && !IsNullable(aCurrentParam)))
                    return -1;

                if (!(aBestParam.IsValueType && !IsNullable(aBestParam)) && aCurrentParam.IsValueType && !IsNullable(aCurrentParam))
                    return 1;

                return 0;
            }

            if (lSourceType == null)
                return 0;

            // An exact match with the argument's runtime type wins outright.
            if (lSourceType.Equals(aBestParam))
                return 1;

            if (lSourceType.Equals(aCurrentParam))
                return -1;

            // a better conversion exists (same as compiler)
            if (IsCompatibleParameterType(aBestParam, aCurrentParam) && !IsCompatibleParameterType(aCurrentParam, aBestParam)) return 1;
            // Between the parameter types, the one that converts to the other but not back is
            // preferred. For example, best string against current object gives 1.
            if (IsCompatibleParameterType(aCurrentParam, aBestParam) && !IsCompatibleParameterType(aBestParam, aCurrentParam)) return -1;

            var lSourceTypeCode = Type.GetTypeCode(lSourceType);
            // For an integer argument, an integer parameter beats a non-integer one, and between
            // two integer parameters the smaller GetTypeDistance wins. Example: an Int32 argument
            // scores 1 for Int64 and 5 for Int16, so Int64 is preferred.
            if ((lSourceTypeCode == TypeCode.Byte) || (lSourceTypeCode == TypeCode.SByte) || (lSourceTypeCode == TypeCode.Int16) || (lSourceTypeCode == TypeCode.UInt16) || (lSourceTypeCode == TypeCode.Int32) || (lSourceTypeCode == TypeCode.UInt32) || (lSourceTypeCode == TypeCode.UInt64) || (lSourceTypeCode == TypeCode.Int64))
            {
                var lBestTypeCode = Type.GetTypeCode(aBestParam);
                var lCurrentTypeCode = Type.GetTypeCode(aCurrentParam);
                var lBestIsInteger = (lBestTypeCode == TypeCode.Byte) || (lBestTypeCode == TypeCode.SByte) || (lBestTypeCode == TypeCode.Int16) || (lBestTypeCode == TypeCode.UInt16) || (lBestTypeCode == TypeCode.Int32) || (lBestTypeCode == TypeCode.UInt32) || (lBestTypeCode == TypeCode.UInt64) || (lBestTypeCode == TypeCode.Int64);
                var lCurrentIsInteger = (lCurrentTypeCode == TypeCode.Byte) || (lCurrentTypeCode == TypeCode.SByte) || (lCurrentTypeCode == TypeCode.Int16) || (lCurrentTypeCode == TypeCode.UInt16) || (lCurrentTypeCode == TypeCode.Int32) || (lCurrentTypeCode == TypeCode.UInt32) || (lCurrentTypeCode == TypeCode.UInt64) || (lCurrentTypeCode == TypeCode.Int64);

                if (lBestIsInteger && !lCurrentIsInteger)
                    return 1;

                if (!lBestIsInteger && lCurrentIsInteger)
                    return -1;

                if (lBestIsInteger && lCurrentIsInteger)
                {
                    var lDestDistacne = GetTypeDistance(aBestParam, lSourceType);
                    var lCurrentDistacne = GetTypeDistance(aCurrentParam, lSourceType);
                    if (lDestDistacne < lCurrentDistacne)
                        return 1;
                    else
                    if (lDestDistacne > lCurrentDistacne)
                        return -1;
                }
            }

            // As a last resort, prefer the only parameter type the argument's type fits.
            if (IsCompatibleParameterType(lSourceType, aBestParam) && !IsCompatibleParameterType(lSourceType, aCurrentParam)) return 1;
            if (IsCompatibleParameterType(lSourceType, aCurrentParam) && !IsCompatibleParameterType(lSourceType, aBestParam)) return -1;

            return 0;
        }

        /// <summary>
        /// Returns 1 when lBestParam is more specific, -1 when lCurrentParam is, and 0 otherwise.
        /// Delegates compare by their Invoke parameter count. Generic types of equal arity compare
        /// recursively by their last type argument only, and arrays compare by element type.
        /// </summary>
        internal static int IsMoreSpecific(Type lBestParam, Type lCurrentParam)
        {
            if (lBestParam == null)
                return 0;

            if (lCurrentParam == null)
                return 0;

            if (typeof(Delegate).IsAssignableFrom(lBestParam) && typeof(Delegate).IsAssignableFrom(lCurrentParam))
            {
                var lBestMethod = lBestParam.GetMethod("Invoke");
                var lCurrentMethod = lCurrentParam.GetMethod("Invoke");

                if ((lBestMethod != null) && (lCurrentMethod != null))
                {
                    // the method with fewer parameters is better
                    if ((lBestMethod.GetParameters()?.Length ?? 0) < (lCurrentMethod.GetParameters()?.Length ?? 0))
                        return 1;

                    // Example: best Action<int> (one parameter) against current Func<int> (none)
                    // gives -1.
                    if ((lBestMethod.GetParameters()?.Length ?? 0) > (lCurrentMethod.GetParameters()?.Length ?? 0))
                        return -1;
                }
            }

            if (lBestParam.IsGenericType && lCurrentParam.IsGenericType)
            {
                var lBestArgs = lBestParam.GetGenericArguments();
                var lCurrentArgs = lCurrentParam.GetGenericArguments();

                if ((lBestArgs?.Length ?? 0) == (lCurrentArgs?.Length ?? 0))
                {
                    var lLast = (lBestArgs?.Length ?? 0) - 1;
                    if (lLast >= 0)
                    {
                        var lRes = 0;
                        switch (IsMoreSpecific(lBestArgs[lLast], lCurrentArgs[lLast]))
                        {
                            case 1:
                                lRes = 1;
                                break;

                            case -1:
                                lRes = -1;
                                break;
                        }

                        // Two generic types with equal non-zero arity return here even on 0, so
                        // the array comparison below is not reached for them.
                        return lRes;
                    }
                }
            }

            if (lBestParam.IsArray && lCurrentParam.IsArray)
                return IsMoreSpecific(lBestParam.GetElementType(), lCurrentParam.GetElementType());

            return 0;
        }

        /// <summary>
        /// True for Nullable&lt;&gt; itself and for any closed Nullable&lt;T&gt;.
        /// </summary>
        static internal bool IsNullable(Type aType)
        {
            return aType.IsGenericType && aType.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        #endregion

        /// <summary>
        /// The restriction set r is built once from the target and every argument, and all returned
        /// rules share it. Each branch fills lPosibilities or returns early. FindMatch then picks
        /// an overload, and BuildExpressionFromMatches wraps it.
        /// </summary>
        public override DynamicMetaObject FallbackInvokeMember(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion)
        {
            var di = this;

            // With ExplicitStatic, target.Value is cast to Type and only static members of that
            // type are searched.
            var isStatic = ((OxygeneBinderFlags.ExplicitStatic & fFlags) != 0);
            // fName is reset because the branches below may replace it with a default member name
            // or with "Invoke".
            fName = di.Name;
            List<MethodBase> lPosibilities;
            var r = OxygeneBinder.Restrict(null, target);
            foreach (var a in args ?? new DynamicMetaObject[0])
                r = OxygeneBinder.Restrict(r, a);

            if (isStatic)
            {
                var lType = (Type)target.Value;

                // For a property access with no name, the type's DefaultMemberAttribute supplies
                // the member name, usually that of an indexer. On this static path a missing
                // attribute throws at bind time.
                if ((((OxygeneBinderFlags.Getter | OxygeneBinderFlags.Setter) & fFlags) != 0))
                {
                    if (String.IsNullOrEmpty(fName))
                    {
                        var lDefaultProperty = (lType.GetCustomAttributes(typeof(System.Reflection.DefaultMemberAttribute), true) as System.Reflection.DefaultMemberAttribute[])?.FirstOrDefault();

                        if (lDefaultProperty == null)
                            throw new OxygeneBinderException(BranoMex.Oxygene.Dynamic.Properties.Resources.strNoDefaultProperty);
                        else
                            fName = lDefaultProperty.MemberName;
                    }

                    // The field is looked up by di.Name, case-insensitively. It is used only for a
                    // get with no arguments or a set with exactly one, and the assignment
                    // expression evaluates to the stored value.
                    var lField = lType.GetField(di.Name, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
                    Expression lFieldAccess;

                    if ((args?.Length ?? 0) == ((OxygeneBinderFlags.Getter & fFlags) != 0 ? 0 : 1) && (lField != null))
                    {
                        if ((OxygeneBinderFlags.Getter & fFlags) != 0)
                            lFieldAccess = Expression.Field(null, lField);
                        else
                            lFieldAccess = Expression.Assign(Expression.Field(null, lField), OxygeneBinder.IntConvert(args[0].Expression, args[0].LimitType, lField.FieldType, true));
                        if (lFieldAccess.Type.IsValueType) lFieldAccess = Expression.Convert(lFieldAccess, typeof(Object));

                        return new DynamicMetaObject(lFieldAccess, r);
                    }

                    // Static properties of fName: the setter when Setter is flagged, otherwise the
                    // getter. The arguments become the accessor's index and value parameters.
                    lPosibilities = OxygeneInvokeMemberBinder.GetPropertyAccessors(lType, fName, true, (OxygeneBinderFlags.Setter & fFlags) != 0);

                    // A get with no arguments and no matching property falls back to the static
                    // methods of that name, so a method can be read like a property.
                    if (((OxygeneBinderFlags.Getter & fFlags) != 0) && (lPosibilities == null) && ((args?.Length ?? 0) == 0))
                    {
                        var ls = lType.GetMethods(BindingFlags.Static | BindingFlags.Public)?.Where(EqualName).ToArray();

                        if ((ls == null) || (ls.Length == 0))
                            return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, String.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strNoPropertiesByThatName, fName, lType));
                        else
                        {
                            lPosibilities = new List<MethodBase>();
                            foreach (var l in ls)
                                lPosibilities.Add(l);
                        }
                    }
                    // Reached by a setter with no property, or a getter with arguments and no
                    // property.
                    if (lPosibilities == null)
                        return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, String.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strNoPropertiesByThatName, fName, lType));
                }
                else
                if (String.IsNullOrEmpty(fName))
                {
                    // No name and no get or set flag means a constructor call, with every public
                    // instance constructor as a candidate.
                    var ls = lType.GetConstructors(BindingFlags.Instance | BindingFlags.Public);

                    if ((ls == null) || (ls.Length == 0))
                        return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, BranoMex.Oxygene.Dynamic.Properties.Resources.strNoConstructors);

                    lPosibilities = new List<MethodBase>();
                    if (ls != null)
                        foreach (var l in ls)
                            lPosibilities.Add(l);
                }
                else
                {
                    var ls = lType.GetMethods(BindingFlags.Static | BindingFlags.Public)?.Where(EqualName).ToArray();

                    if ((ls == null) || (ls.Length == 0))
                        return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, String.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strNoMethodsByThatName, fName, lType));

                    lPosibilities = new List<MethodBase>();
                    if (ls != null)
                        foreach (var l in ls)
                            lPosibilities.Add(l);
                }
            }
            else
            {
                // Instance access searches the runtime type of the target value.
                var lType = target.LimitType;

                if ((((OxygeneBinderFlags.Getter | OxygeneBinderFlags.Setter) & fFlags) != 0))
                {
                    if (String.IsNullOrEmpty(fName))
                    {
                        var lDefaultProperty = (lType.GetCustomAttributes(typeof(System.Reflection.DefaultMemberAttribute), true) as System.Reflection.DefaultMemberAttribute[])?.FirstOrDefault();

                        if (lDefaultProperty == null)
                            return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, BranoMex.Oxygene.Dynamic.Properties.Resources.strNoDefaultProperty);
                        else
                            fName = lDefaultProperty.MemberName;
                    }

                    // Static fields are included here too. A static field gets a null instance,
                    // and an instance field reads through the target converted to its runtime
                    // type.
                    var lField = lType.GetField(di.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
                    Expression lFieldAccess;

                    if ((args?.Length ?? 0) == ((OxygeneBinderFlags.Getter & fFlags) != 0 ? 0 : 1) && (lField != null))
                    {
                        if ((OxygeneBinderFlags.Getter & fFlags) != 0)
                            lFieldAccess = Expression.Field(lField.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), lField);
                        else
                            lFieldAccess = Expression.Assign(Expression.Field(lField.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), lField), OxygeneBinder.IntConvert(args[0].Expression, args[0].LimitType, lField.FieldType, true));
                        if (lFieldAccess.Type.IsValueType) lFieldAccess = Expression.Convert(lFieldAccess, typeof(Object));

                        return new DynamicMetaObject(lFieldAccess, r);
                    }

                    // aStatic is false, so only instance properties are searched on this path,
                    // while fields and the fallback methods also include statics.
                    lPosibilities = OxygeneInvokeMemberBinder.GetPropertyAccessors(lType, fName, false, (OxygeneBinderFlags.Setter & fFlags) != 0);

                    if (((OxygeneBinderFlags.Getter & fFlags) != 0) && (lPosibilities == null) && ((args?.Length ?? 0) == 0))
                    {
                        var ls = lType.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)?.Where(EqualName).ToArray();

                        if ((ls == null) || (ls.Length == 0))
                            return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, String.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strNoPropertiesByThatName, fName, lType));
                        else
                        {
                            lPosibilities = new List<MethodBase>();
                            if (ls != null)
                                foreach (var l in ls)
                                    lPosibilities.Add(l);
                        }
                    }
                    if (lPosibilities == null)
                        return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, String.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strNoPropertiesByThatName, fName, lType));
                }
                else
                {
                    // A nameless invoke on a delegate calls its Invoke method. On any other type
                    // it throws at bind time.
                    if (String.IsNullOrEmpty(fName))
                        if (typeof(System.Delegate).IsAssignableFrom(lType))
                            fName = "Invoke";
                        else
                            throw new OxygeneBinderException(System.String.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strCannotInvokeNonDelegate, lType));

                    // Non-public methods are included only on this instance method path.
                    var ls = lType.GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public)?.Where(EqualName).ToArray();

                    // When Event is flagged, a missing method yields a null result rather than a
                    // failure.
                    if ((ls == null) || (ls.Length == 0))
                        if ((OxygeneBinderFlags.Event & fFlags) != 0)
                            return new DynamicMetaObject(Expression.Constant(null, typeof(object)), r);
                        else
                            return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, String.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strNoMethodsByThatName, fName, lType));

                    lPosibilities = new List<MethodBase>();
                    if (ls != null)
                        foreach (var l in ls)
                            lPosibilities.Add(l);
                }
            }

            // Every branch that gets here has a non-empty candidate list. FindMatch may prune it
            // and may still find no match.
            var lMatch = OxygeneInvokeMemberBinder.FindMatch(fTypeArgs, lPosibilities, args);

            if (lMatch == null)
                return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, BranoMex.Oxygene.Dynamic.Properties.Resources.strNoOverloadWithTheseParameters);

            // The receiver is the target converted to its runtime type. It is built only when the
            // chosen member is an instance method.
            var lExpr = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => Expression.Convert(target.Expression, target.LimitType), lMatch, isStatic);

            return new DynamicMetaObject(lExpr, r);
        }

        /// <summary>
        /// Direct invocation goes through the same resolution, so the binder's name and flags
        /// decide the path, for example an empty name invoking a delegate.
        /// </summary>
        public override DynamicMetaObject FallbackInvoke(DynamicMetaObject target, DynamicMetaObject[] args, DynamicMetaObject errorSuggestion)
        {
            return FallbackInvokeMember(target, args, errorSuggestion);
        }

    }
}

#pragma warning restore 1591
