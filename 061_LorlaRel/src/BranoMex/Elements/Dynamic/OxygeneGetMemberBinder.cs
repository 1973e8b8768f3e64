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
    /// Object that performs the dynamic binding associated to a get member operation for an <see cref="IDynamicMetaObjectProvider">object</see>. For more information see <see cref="DynamicObject" />.
    /// </summary>
    /// 
    /// <summary>
    /// Provides a binder between a dynamic member access implemented by an object and the dynamic language runtime implemented by Oxygene. For more information see <see cref="DynamicObject"/>.
    /// </summary>
    public class OxygeneGetMemberBinder : GetMemberBinder
    {
        private OxygeneBinderFlags flags;
        private Type[] typeArgs;
        private string name2;

        /// <summary>
        /// Instantiates a new instance of <see cref="OxygeneGetMemberBinder">GetMemberBinder</see>.
        /// </summary>
        /// 
        /// <param name="aFlags">
        /// A set that specifies the flags resulting from the compiler binding.
        /// </param>
        ///	<param name="aName">
        ///	The name of the member.
        ///	</param>
        /// <param name="aCount">Gets the number of arguments passed during the invocation of the member</param>
        /// <param name="aTypeArgs">Gets the type arguments passed during the invocation of the member</param>
        public OxygeneGetMemberBinder(OxygeneBinderFlags aFlags, string aName, int aCount, Type[] aTypeArgs)
            : base(aName, true)
        {
            flags = aFlags;
            this.typeArgs = aTypeArgs;
        }

        /// <summary>
        /// Performs the binding of the dynamic get member operation if the target dynamic object cannot bind.
        /// </summary>
        /// <param name="target">
        /// The target of the dynamic get member operation.
        /// </param>
        /// <param name="errorSuggestion">
        /// The error suggestion for binding if the standard member binding fails.
        /// </param>
        /// <returns>
        /// The new <see cref="DynamicMetaObject"/> representing the result of the binding.
        /// </returns>
        public override DynamicMetaObject FallbackGetMember(DynamicMetaObject target, DynamicMetaObject errorSuggestion)
        {
            // Static binding treats the target value as the Type itself, so the call site must
            // pass a Type when the Static flag is set.
            bool isStatic = (OxygeneBinderFlags.Static & flags) != 0;
            name2 = this.Name;

            List<MethodBase> accessors;

            var restrictions = OxygeneBinder.Restrict(null, target);

            if (isStatic)
            {
                var type = (Type)target.Value;

                // An empty member name means the type's default member, taken from its
                // DefaultMemberAttribute, inherited ones included.
                if (String.IsNullOrEmpty(name2))
                {
                    var defAttrib = ((DefaultMemberAttribute[])type.GetCustomAttributes(typeof(DefaultMemberAttribute), true)).FirstOrDefault();
                    // On the static path a missing default member throws at bind time instead of
                    // returning a failure object.
                    if (defAttrib == null)
                        throw new OxygeneBinderException(Properties.Resources.strNoDefaultProperty);

                    name2 = defAttrib.MemberName;
                }

                // Fields are matched case-insensitively and win over properties and methods of the
                // same name.
                var field = type.GetField(this.Name, BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Public);
                if (field != null)
                {
                    Expression expr = Expression.Field(null, field);
                    // The result of a dynamic get must be object, so value-type fields are boxed
                    // here.
                    if (expr.Type.IsValueType)
                        expr = Expression.Convert(expr, typeof(Object));

                    return new DynamicMetaObject(expr, restrictions);
                }

                accessors = OxygeneInvokeMemberBinder.GetPropertyAccessors(type, name2, true, false);
				// Helper methods are searched only when the ResolveExtensions flag is set and no
				// property accessor was found. Here the name match is case-sensitive.
				if (((OxygeneBinderFlags.ResolveExtensions & flags) != 0) && (accessors == null))
                {
                    var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Static);
					if (methods != null)
						methods = methods.Where(a => this.name2 == a.Name).ToArray();

					// No public static method with that name means the member cannot be resolved.
					if ((methods?.Length ?? 0) == 0)
						return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, String.Format(Properties.Resources.strNoPropertiesByThatName, name2, type));

                    accessors = new List<MethodBase>();
					if (methods != null)
						foreach (var method in methods)
							accessors.Add(method);
                }

                if (accessors == null)
                    return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, String.Format(Properties.Resources.strNoPropertiesByThatName, name2, type));
            }
            else
            {
                var type = target.LimitType;

                if (String.IsNullOrEmpty(name2))
                {
                    var defAttrib = ((DefaultMemberAttribute[])type.GetCustomAttributes(typeof(DefaultMemberAttribute), true)).FirstOrDefault();
                    if (defAttrib == null)
                        return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, Properties.Resources.strNoDefaultProperty);

                    name2 = defAttrib.MemberName;
                }

                var field = type.GetField(this.Name, BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.Public);
                if (field == null)
                    field = type.GetField(this.Name, BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Public);
                if (field != null)
                {
					// The target expression is typed as object, so it is cast to LimitType before
					// the instance field is read.
					Expression expr = Expression.Field(field.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), field);
                    if (expr.Type.IsValueType)
                        expr = Expression.Convert(expr, typeof(Object));

                    return new DynamicMetaObject(expr, restrictions);
                }

                // Instance accessors are tried first, then static ones, so an instance property
                // hides a static one of the same name.
                accessors = OxygeneInvokeMemberBinder.GetPropertyAccessors(type, name2, false, false);
				if (accessors == null)
					accessors = OxygeneInvokeMemberBinder.GetPropertyAccessors(type, name2, true, false);

                if (((OxygeneBinderFlags.ResolveExtensions & flags) != 0) && (accessors == null))
				{
					var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static);
					if (methods != null)
						methods = methods.Where(a => a.Name.ToUpper() == this.name2.ToUpper()).ToArray();

					if ((methods?.Length ?? 0) == 0)
						return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, String.Format(Properties.Resources.strNoPropertiesByThatName, name2, type));

					accessors = new List<MethodBase>();
					if (methods != null)
						foreach (var method in methods)
							accessors.Add(method);
				}

                if (accessors == null)
                    return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, String.Format(Properties.Resources.strNoPropertiesByThatName, name2, type));
            }

            // A get takes no arguments, so the overload is chosen from an empty argument list.
            var match = OxygeneInvokeMemberBinder.FindMatch(typeArgs, accessors, new DynamicMetaObject[0]);
            if (match == null)
                return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, Properties.Resources.strNoOverloadWithTheseParameters);

            // The receiver is built lazily, so static matches need not cast the target.
            var expression = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => Expression.Convert(target.Expression, target.LimitType), match, isStatic);

            return new DynamicMetaObject(expression, restrictions);
        }
    }
}
