/*
 * Binds a dynamic index read that the target object could not bind itself, turning a named or
 * default indexed member into an expression tree by reflection. FallbackGetIndex looks for a
 * public field first: it indexes an array field directly, or goes through the default indexer of
 * the field's type. Failing that, it tries indexed property accessors, then public methods whose
 * names match ignoring case. Candidates and index arguments go to
 * OxygeneInvokeMemberBinder.FindMatch, and BuildExpressionFromMatches builds the call. Each
 * failure returns OxygeneInvokeMemberBinder.Failure with a resource message.
 */
namespace BranoMex.Elements.Dynamic
{
    using BranoMex.Oxygene.Dynamic;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Dynamic;
    using global::System.Linq;
    using global::System.Linq.Expressions;
    using global::System.Reflection;
    using global::System.Text;
    using Properties = BranoMex.Oxygene.Dynamic.Properties;

    /// <summary>
    /// Provides a binder between a dynamic member access implemented by an object and the dynamic language runtime implemented by Oxygene. For more information see <see cref="DynamicObject"/>.
    /// </summary>
	public class OxygeneGetIndexBinder : GetIndexBinder
    {
		private OxygeneBinderFlags flags;
		/// <summary>
		/// Type arguments passed to FindMatch with every candidate list.
		/// </summary>
		private Type[] typeArgs;
		/// <summary>
		/// Null or empty means the indexed member is the type's default member.
		/// </summary>
		private string propertyName;

        /// <summary>
        /// Only the argument count is kept, in CallInfo, and it is 0 when aArgs is null; the
        /// arguments themselves are not stored.
        /// </summary>
        public OxygeneGetIndexBinder(OxygeneBinderFlags aFlags, string aName, OxygeneArgument[] aArgs, Type[] aTypeArgs)
            : base(new CallInfo(aArgs != null ? aArgs.Length : 0))
        {
            flags = aFlags;
            propertyName = aName;
            typeArgs = aTypeArgs;
        }

        /// <override/>
        public override DynamicMetaObject FallbackGetIndex(DynamicMetaObject target, DynamicMetaObject[] indexes, DynamicMetaObject errorSuggestion)
        {
            bool isStatic = (OxygeneBinderFlags.Static & flags) != 0;
            
            List<MethodBase> accessors;
            var restrictions = OxygeneBinder.Restrict(null, target);

            var type = target.LimitType;
            // For a static access the target's value is the Type being accessed, so it replaces
            // LimitType, which would describe the Type object itself.
            if (isStatic && target.HasValue && target.Value is Type)
                type = (Type)target.Value;

            // The default member name is resolved per binding from the target type and is not
            // stored in the binder.
            string propertyName = this.propertyName;
            if (String.IsNullOrEmpty(propertyName))
            {
                var defAttrib = ((DefaultMemberAttribute[])type.GetCustomAttributes(typeof(DefaultMemberAttribute), true)).FirstOrDefault();
                if (defAttrib == null)
                    return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, Properties.Resources.strNoDefaultProperty);

                propertyName = defAttrib.MemberName;
            }

            // A static binding skips the instance lookup; an instance binding may still fall back
            // to a public static field of the same name.
            var field = isStatic ? null : type.GetField(propertyName, BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.Public);
            if (field == null)
                field = type.GetField(propertyName, BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Public);
            if (field != null)
            {
				Expression lExpr = Expression.Field(field.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), field);
                // Array fields are indexed with every index expression at once, so an int[,] field
                // takes two indexes.
                if (field.FieldType.IsArray)
                    lExpr = Expression.ArrayAccess(lExpr, indexes.Select(a => a.Expression));
                else
                {
                    // A non-array field is indexed through its own type's default member: a
                    // List<T> field, for example, resolves to that type's indexer accessors.
                    var defAttrib = ((DefaultMemberAttribute[])field.FieldType.GetCustomAttributes(typeof(DefaultMemberAttribute), true)).FirstOrDefault();
                    if (defAttrib == null)
                        return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, String.Format(Properties.Resources.strInvalidIndexedFieldType, field.FieldType, type));

                    accessors = OxygeneInvokeMemberBinder.GetIndexedPropertAccessors(field.FieldType, defAttrib.MemberName, false, isStatic);
                    var match2 = OxygeneInvokeMemberBinder.FindMatch(typeArgs, accessors, indexes);
                    if (match2 == null)
                        return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, Properties.Resources.strNoOverloadWithTheseParameters);

                    // The field expression is handed to the builder as the receiver for the
                    // indexer call.
                    lExpr = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => lExpr, match2, isStatic);
                }

                return new DynamicMetaObject(lExpr, restrictions);
            }

            // With no field found, indexed property accessors on the type itself are tried; null
            // means none were found.
            accessors = OxygeneInvokeMemberBinder.GetIndexedPropertAccessors(type, propertyName, false, isStatic);
			if ((accessors == null) && (propertyName != null))
            {
                // The last resort is any public static or instance method whose name matches
                // ignoring case, via ToUpper on both sides.
                var methods = type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.Instance);
				if (methods != null)
					methods = methods.Where(a => a.Name.ToUpper() == propertyName.ToUpper()).ToArray();

				var resolvedMethods = methods as MethodInfo[] ?? methods?.ToArray();
				if ((resolvedMethods?.Length ?? 0) == 0)
                    return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, string.Format(Properties.Resources.strNoPropertiesByThatName, propertyName, type));

                accessors = new List<MethodBase>();
				if (resolvedMethods != null)
					foreach (var method in resolvedMethods)
						accessors.Add(method);
            }

			// At this point accessors is null only when propertyName is null, because the block
			// above either fills the list or returns.
			if (accessors == null)
				return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, string.Format(Properties.Resources.strNoIndexedProperties, type));

            var match = OxygeneInvokeMemberBinder.FindMatch(typeArgs, accessors, indexes);
            if (match == null)
                return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, Properties.Resources.strNoOverloadWithTheseParameters);

            // The receiver is the target converted to its LimitType; isStatic is passed so the
            // builder can decide whether a receiver applies.
            var outputExpression = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => Expression.Convert(target.Expression, target.LimitType), match, isStatic);

            return new DynamicMetaObject(outputExpression, restrictions);
        }
    }
}
