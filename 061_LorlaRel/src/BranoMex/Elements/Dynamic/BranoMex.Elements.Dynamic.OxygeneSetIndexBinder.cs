/*
 * Binds a dynamic indexed assignment such as obj[i] = v when the target object does not bind it
 * itself. It first settles on a member name, using the type's DefaultMemberAttribute when none was
 * given, and then looks for a public field with that name. An array field is assigned
 * element-wise. Any other field is written through the default indexer of the field's type. With
 * no matching field, the named indexed property on the target type is used. Overload choice and
 * setter expressions come from the OxygeneInvokeMemberBinder helpers, and each lookup miss returns
 * that class's Failure result with a resource message.
 */
namespace BranoMex.Elements.Dynamic
{
    using BranoMex.Oxygene.Dynamic;
    using global::System;
    using global::System.Collections;
    using global::System.Collections.Generic;
    using global::System.Dynamic;
    using global::System.Linq;
    using global::System.Linq.Expressions;
    using global::System.Reflection;

    public class OxygeneSetIndexBinder : SetIndexBinder
    {
        private OxygeneBinderFlags BinderFlags;
        /// <summary>
        /// Explicit type arguments handed to every FindMatch call; may be null.
        /// </summary>
        private Type[] TypeArguments = null;
        /// <summary>
        /// A null or empty name means the target type's default member is bound instead.
        /// </summary>
        private string MemberName;

        /// <summary>
        /// Only the argument count of aArgs reaches the base CallInfo, with 0 for null; the
        /// arguments themselves are not stored.
        /// </summary>
        public OxygeneSetIndexBinder(OxygeneBinderFlags aFlags, string aName, OxygeneArgument[] aArgs, Type[] aTypeArgs)
            : base(new CallInfo(aArgs != null ? aArgs.Length : 0))
        {
            BinderFlags = aFlags;
            MemberName = aName;
            TypeArguments = aTypeArgs;
        }

        public override DynamicMetaObject FallbackSetIndex(DynamicMetaObject target, DynamicMetaObject[] indexes, DynamicMetaObject value, DynamicMetaObject errorSuggestion)
        {
            // When StaticOnly is set, instance fields are skipped and a target holding a Type is
            // bound against that type's statics.
            var staticOnly = (BinderFlags & OxygeneBinderFlags.StaticOnly) != 0;
            DynamicMetaObject result;
            var restrictions = OxygeneBinder.Restrict(null, target);
            var targetType = target.LimitType;

            // For example, a target whose value is typeof(Foo) is bound as Foo rather than as the
            // runtime Type class it is an instance of.
            if (staticOnly && target.HasValue && target.Value is Type)
            {
                targetType = (Type)target.Value;
            }

            // Setter parameters take the indexes first and the value last, so x[1, 2] = v matches
            // overloads against [1, 2, v].
            var args = indexes.Concat(new[] { value }).ToArray();

            // With no member name the type's default member is used; the name found is not kept on
            // the binder, so a target of another type resolves its own.
            var MemberName = this.MemberName;
            if (string.IsNullOrEmpty(MemberName))
            {
                var attributes = (DefaultMemberAttribute[])targetType.GetCustomAttributes(typeof(DefaultMemberAttribute), true);
                var defaultMember = attributes.FirstOrDefault();
                if (defaultMember == null)
                {
                    return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, BranoMex.Oxygene.Dynamic.Properties.Resources.strNoDefaultProperty);
                }
                MemberName = defaultMember.MemberName;
            }

            // Field names match case-insensitively, and the static lookup also runs when an
            // instance field is not found.
            var field = staticOnly ? null : targetType.GetField(MemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
            if (field == null)
            {
                field = targetType.GetField(MemberName, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
            }

            if (field != null)
            {
                var entryType = OxygeneInvokeMemberBinder.GetIndexedEntryType(field.FieldType);
                // A static field is read with a null instance, while an instance field needs the
                // target cast to its runtime type.
                Expression lExpr = Expression.Field(field.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), field);
                if (field.FieldType.IsArray)
                {
                    // Each index expression becomes one array dimension, and the value is
                    // converted to the entry type reported by GetIndexedEntryType before
                    // assignment.
                    lExpr = Expression.ArrayAccess(lExpr, indexes.Select(a => a.Expression));
                    lExpr = Expression.Assign(lExpr, OxygeneBinder.IntConvert(value.Expression, value.LimitType, entryType, true));
                }
                else
                {
                    // A non-array field can only be indexed if its type declares a default member,
                    // which names the indexer to call.
                    var attributes = (DefaultMemberAttribute[])field.FieldType.GetCustomAttributes(typeof(DefaultMemberAttribute), true);
                    var defaultMember = attributes.FirstOrDefault();
                    if (defaultMember == null)
                    {
                        return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, string.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strInvalidIndexedFieldType, field.FieldType, targetType));
                    }
                    var accessors = OxygeneInvokeMemberBinder.GetIndexedPropertAccessors(field.FieldType, defaultMember.MemberName, true, staticOnly);
                    var match = OxygeneInvokeMemberBinder.FindMatch(TypeArguments, accessors, args);
                    if (match == null)
                    {
                        return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, BranoMex.Oxygene.Dynamic.Properties.Resources.strNoOverloadWithTheseParameters);
                    }
                    // The field access built above serves as the instance on which the matched
                    // setter is invoked.
                    lExpr = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => lExpr, match, staticOnly);
                }
                result = new DynamicMetaObject(lExpr, restrictions);
            }
            else
            {
                // This branch runs when no field matched, and looks for an indexed property setter
                // on the target type itself.
                var accessors = OxygeneInvokeMemberBinder.GetIndexedPropertAccessors(targetType, MemberName, true, staticOnly);
                if (accessors == null)
                {
                    return OxygeneInvokeMemberBinder.Failure(target, args, errorSuggestion, string.Format(BranoMex.Oxygene.Dynamic.Properties.Resources.strNoIndexedProperties, targetType));
                }
                var match = OxygeneInvokeMemberBinder.FindMatch(TypeArguments, accessors, args);
                if (match == null)
                {
                    return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, BranoMex.Oxygene.Dynamic.Properties.Resources.strNoOverloadWithTheseParameters);
                }
                var lExpr = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => Expression.Convert(target.Expression, target.LimitType), match, staticOnly);
                result = new DynamicMetaObject(lExpr, restrictions);
            }

            return result;
        }
    }
}
