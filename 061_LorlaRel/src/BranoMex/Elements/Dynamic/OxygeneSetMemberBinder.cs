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
    /// Object that performs the dynamic binding associated to a set member operation for an <see cref="IDynamicMetaObjectProvider">object</see>. For more information see <see cref="DynamicObject" />.
    /// </summary>
	/// 
	/// <summary>
	/// Provides a binder between a dynamic member access implemented by an object and the dynamic language runtime implemented by Oxygene. For more information see <see cref="DynamicObject"/>.
	/// </summary>
	public class OxygeneSetMemberBinder : SetMemberBinder
    {
        private OxygeneBinderFlags flags;
        private Type[] typeArgs;
        private string name2;

        /// <summary>
        /// Instantiates a new instance of <see cref="OxygeneSetMemberBinder">SetMemberBinder</see>.
        /// </summary>
        /// 
        /// <param name="aFlags">
        /// A set that specifies the flags resulting from the compiler binding.
        /// </param>
        ///	<param name="aName">
        ///	The name of the member.
        /// </param>
        /// <param name="aCount">Gets the number of arguments passed during the invocation of the member</param>
        /// <param name="aTypeArgs">Gets the type arguments passed during the invocation of the member</param>
        public OxygeneSetMemberBinder(OxygeneBinderFlags aFlags, string aName, int aCount, Type[] aTypeArgs)
            : base(aName, true)
        {
            flags = aFlags;
            this.typeArgs = aTypeArgs;
        }

        /// <summary>
        /// Performs the binding of the dynamic set member operation if the target dynamic object cannot bind.
        /// </summary>
        /// <param name="target">The target of the dynamic set member operation.</param>
        /// <param name="value">The value to set to the member. For performing the binding if the target dynamic object of the set member operation cannot bind.</param>
        /// <param name="errorSuggestion">The error suggestion for binding if the standard member binding fails.</param>
        /// <returns>The new <see cref="DynamicMetaObject"/> representing the result of the binding.</returns>
        public override DynamicMetaObject FallbackSetMember(DynamicMetaObject target, DynamicMetaObject value, DynamicMetaObject errorSuggestion)
        {
            bool isStatic = (OxygeneBinderFlags.Static & flags) != 0;
            name2 = this.Name;

            List<MethodBase> accessors;
            var restrictions = OxygeneBinder.Restrict(null, target);
            // The value's restrictions are added too, because the chosen conversion depends on its
            // runtime type.
            restrictions = OxygeneBinder.Restrict(restrictions, value);

            if (isStatic)
            {
                // The Static flag requires the target value to be the Type being assigned to.
                var type = (Type)target.Value;
                if (String.IsNullOrEmpty(name2))
                {
                    var defAttrib = ((DefaultMemberAttribute[])type.GetCustomAttributes(typeof(DefaultMemberAttribute), true)).FirstOrDefault();
                    // With no default member, the static path throws, while the instance path
                    // returns a failure object.
                    if (defAttrib == null)
                        throw new OxygeneBinderException(Properties.Resources.strNoDefaultProperty);

                    name2 = defAttrib.MemberName;
                }

                var field = type.GetField(this.Name, BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Public);
                if (field != null)
                {
                    // The assigned value is converted to the field's type before assignment. The
                    // assignment yields the field's value, which is boxed below to match the
                    // object result.
                    Expression expr = Expression.Assign(Expression.Field(null, field), OxygeneBinder.IntConvert(value.Expression, value.LimitType, field.FieldType, true));
                    if (expr.Type.IsValueType)
                        expr = Expression.Convert(expr, typeof(Object));

                    return new DynamicMetaObject(expr, restrictions);
                }

                // Only accessors that can set are requested. Helper methods are never searched for
                // a set.
                accessors = OxygeneInvokeMemberBinder.GetPropertyAccessors(type, name2, true, true);
                if (accessors == null)
                    return OxygeneInvokeMemberBinder.Failure(target, new DynamicMetaObject[] { value }, errorSuggestion, String.Format(Properties.Resources.strNoPropertiesByThatName, name2, type));
            }
            else
            {
                var type = target.LimitType;
                if (String.IsNullOrEmpty(name2))
                {
                    var defAttrib = ((DefaultMemberAttribute[])type.GetCustomAttributes(typeof(DefaultMemberAttribute), true)).FirstOrDefault();
                    if (defAttrib == null)
                        return OxygeneInvokeMemberBinder.Failure(target, new DynamicMetaObject[] { value }, errorSuggestion, Properties.Resources.strNoDefaultProperty);

                    name2 = defAttrib.MemberName;
                }

                var field = type.GetField(this.Name, BindingFlags.Instance | BindingFlags.IgnoreCase | BindingFlags.Public);
                if (field == null)
                    field = type.GetField(this.Name, BindingFlags.Static | BindingFlags.IgnoreCase | BindingFlags.Public);
                if (field != null)
                {
					// The instance field is reached through the target cast to LimitType. A static
					// field found by the fallback lookup takes no receiver.
					Expression expr = Expression.Assign(Expression.Field(field.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), field), OxygeneBinder.IntConvert(value.Expression, value.LimitType, field.FieldType, true));
                    if (expr.Type.IsValueType)
                        expr = Expression.Convert(expr, typeof(Object));

                    return new DynamicMetaObject(expr, restrictions);
                }

                // Instance setters take priority over static ones of the same name.
                accessors = OxygeneInvokeMemberBinder.GetPropertyAccessors(type, name2, false, true);
                if (accessors == null)
                    accessors = OxygeneInvokeMemberBinder.GetPropertyAccessors(type, name2, true, true);
                if (accessors == null)
                    return OxygeneInvokeMemberBinder.Failure(target, new DynamicMetaObject[] { value }, errorSuggestion, String.Format(Properties.Resources.strNoPropertiesByThatName, name2, type));
            }

            // The assigned value is the single argument used to pick the setter overload.
            var match = OxygeneInvokeMemberBinder.FindMatch(typeArgs, accessors, new DynamicMetaObject[] { value });
            if (match == null)
                return OxygeneInvokeMemberBinder.Failure(target, new DynamicMetaObject[] { value }, errorSuggestion, Properties.Resources.strNoOverloadWithTheseParameters);

            var expression = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => Expression.Convert(target.Expression, target.LimitType), match, isStatic);

            return new DynamicMetaObject(expression, restrictions);
        }
    }
}
