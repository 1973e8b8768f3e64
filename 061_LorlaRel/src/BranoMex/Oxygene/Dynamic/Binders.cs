/*
 * Resolves dynamic member reads, member writes and index reads into expression trees when the
 * target does not bind the operation itself. Each fallback first reads the IsTypeRef flag to
 * decide whether the target's value is a Type used for static access or an instance described by
 * its LimitType. An empty name is then replaced by the type's DefaultMemberAttribute name. Public
 * fields are tried first, then property accessors and, in some cases, methods of the same name.
 * OxygeneInvokeMemberBinder.FindMatch picks one candidate, BuildExpressionFromMatches turns it
 * into the call, and successful results carry restrictions from OxygeneBinder.Restrict.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

using BranoMex.Oxygene.Dynamic.Properties;

namespace BranoMex.Oxygene.Dynamic
{
  /// <summary>
  /// Reads a field or property by name from either a type or an instance; with AllowIndexedProps
  /// set, public methods of that name also become candidates.
  /// </summary>
  public class OxygeneGetMemberBinder : System.Dynamic.GetMemberBinder
  {
    /// <summary>
    /// IsTypeRef selects static binding, and AllowIndexedProps enables the method fallback when no
    /// property matches.
    /// </summary>
    private OxygeneBinderFlags _flags;
    private Type[] _typeArgs;
    /// <summary>
    /// Set on each FallbackGetMember call to the binder's Name, or to the default member name when
    /// Name is empty.
    /// </summary>
    private string tmemberName;

    public OxygeneGetMemberBinder (OxygeneBinderFlags aFlags, string aName, int aCount, Type[] aTypeArgs)
      : base(aName, ignoreCase: true)
    {
      this._flags = aFlags;
      this._typeArgs = aTypeArgs;
    }

    public override DynamicMetaObject FallbackGetMember (DynamicMetaObject target, DynamicMetaObject errorSuggestion)
    {
      var inStatic = (this._flags & OxygeneBinderFlags.IsTypeRef) != 0;
      tmemberName = this.Name;

      // Only the target is restricted, since a read has no other operand.
      var restrictions = OxygeneBinder.Restrict(null, target);
      var methods = default(List<MethodBase>);

      if (inStatic) {
        // With IsTypeRef the target's value is the Type itself, so members are looked up on that
        // type rather than on System.Type.
        var t = (Type)target.Value;
        
        if (String.IsNullOrEmpty(tmemberName)) {
          // Example: a type marked [DefaultMember("Item")] turns an empty name into "Item";
          // without the attribute this branch throws, while the instance branch returns a failure.
          var dm = t.GetCustomAttributes(typeof(DefaultMemberAttribute), true) as DefaultMemberAttribute[];
          var d = dm.FirstOrDefault();
          if (d == null)
            throw new OxygeneBinderException(Resources.strNoDefaultProperty);
          tmemberName = d.MemberName;
        }

        var field = t.GetField(this.Name, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
        if (field != default(FieldInfo)) {
          Expression expr = Expression.Field(null, field);
          // A GetMemberBinder's result must have type object, so value-type fields such as an int
          // are boxed here.
          if (expr.Type.IsValueType)
            expr = Expression.Convert(expr, typeof(Object));
          return new DynamicMetaObject(expr, restrictions);
        }

        // The third argument is true for the static lookup; a null result means no property with
        // that name.
        methods = OxygeneInvokeMemberBinder.GetPropertyAccessors(t, tmemberName, true, false);
        if ((((this._flags & OxygeneBinderFlags.AllowIndexedProps) != 0) && (methods == null))) {
          // All public static methods whose name equals the resolved name exactly, with case,
          // become candidates.
          var methodInfos = t.GetMethods(BindingFlags.Static | BindingFlags.Public);
          if (methodInfos != null)
            methodInfos = methodInfos.Where(a => tmemberName == a.Name).ToArray();
          if ((methodInfos == null) || (methodInfos.Length == 0))
            return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, String.Format(Resources.strNoPropertiesByThatName, tmemberName, t));              

          methods = new List<MethodBase>();
          foreach (var m in methodInfos)
            methods.Add(m);
        }

        if (methods == null)
          return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, String.Format(Resources.strNoPropertiesByThatName, tmemberName, t));
      }
      else 
      {
        // For an instance, the runtime type LimitType is searched rather than the expression's
        // declared type.
        var t = target.LimitType;
        
        if (String.IsNullOrEmpty(tmemberName)) {
          var dm = t.GetCustomAttributes(typeof(DefaultMemberAttribute), true) as DefaultMemberAttribute[];
          var d = dm.FirstOrDefault();
          if (d == null)
            return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, Resources.strNoDefaultProperty);
          tmemberName = d.MemberName;
        }

        var field = t.GetField(this.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
        // An instance target can also reach a public static field when no instance field has that
        // name.
        if (field == default(FieldInfo))
          field = t.GetField(this.Name, BindingFlags.IgnoreCase  | BindingFlags.Static | BindingFlags.Public);
        if (field != default(FieldInfo)) {
          // Instance fields need the target expression converted to LimitType before access;
          // static fields take a null instance.
          Expression expr = Expression.Field(field.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), field);
          if (expr.Type.IsValueType)
            expr = Expression.Convert(expr, typeof(Object));
          return new DynamicMetaObject(expr, restrictions);
        }

        methods = OxygeneInvokeMemberBinder.GetPropertyAccessors(t, tmemberName, false, false);
        // The static property lookup runs only when the instance lookup finds nothing, so instance
        // properties win.
        if (methods == null)
          methods = OxygeneInvokeMemberBinder.GetPropertyAccessors(t, tmemberName, true, false);
        if ((((this._flags & OxygeneBinderFlags.AllowIndexedProps) != 0) && (methods == null))) {
          var methodInfos = t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
          if (methodInfos != null)
            methodInfos = methodInfos.Where(a => tmemberName.ToUpper() == a.Name.ToUpper() ).ToArray();
          if ((methodInfos == null) || (methodInfos.Length == 0))
            return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, String.Format(Resources.strNoPropertiesByThatName, tmemberName, t));              

          methods = new List<MethodBase>();
          foreach (var m in methodInfos)
            methods.Add(m);
        }

        if (methods == null)
          return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, String.Format(Resources.strNoPropertiesByThatName, tmemberName, t));
      }

      // The empty argument array makes FindMatch choose among the candidates as for a call without
      // arguments, using the type arguments held since creation.
      var bestMethod = OxygeneInvokeMemberBinder.FindMatch(this._typeArgs, methods, new DynamicMetaObject[0]);
      if (bestMethod == null)
        return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, Resources.strNoOverloadWithTheseParameters);

      // The instance is supplied as a lambda, so the conversion to LimitType is built only when
      // BuildExpressionFromMatches calls it.
      Expression result = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => Expression.Convert(target.Expression, target.LimitType), bestMethod, inStatic);
      return new DynamicMetaObject(result, restrictions);
    }
  }

  /// <summary>
  /// Writes a field or property by name; there is no method fallback, so only fields and property
  /// accessors are candidates.
  /// </summary>
  public class OxygeneSetMemberBinder : System.Dynamic.SetMemberBinder
  {
    private OxygeneBinderFlags _flags;
    private Type[] _typeArgs;
    private string tmemberName;

    public OxygeneSetMemberBinder (OxygeneBinderFlags aFlags, string aName, int aCount, Type[] aTypeArgs)
      : base(aName, ignoreCase: true)
    {
      this._flags = aFlags;
      this._typeArgs = aTypeArgs;
    }

    public override DynamicMetaObject FallbackSetMember (DynamicMetaObject target, DynamicMetaObject value, DynamicMetaObject errorSuggestion)
    {
      var inStatic = (this._flags & OxygeneBinderFlags.IsTypeRef) != 0;
      tmemberName = this.Name;

      var restrictions = OxygeneBinder.Restrict(null, target);
      // The value is restricted too, because the conversion below is built from value.LimitType.
      restrictions = OxygeneBinder.Restrict(restrictions, value);
      

      var methods = default(List<MethodBase>);

      Expression result;

      if (inStatic) {
        var t = (Type)target.Value;
        
        if (String.IsNullOrEmpty(tmemberName)) {
          var dm = t.GetCustomAttributes(typeof(DefaultMemberAttribute), true) as DefaultMemberAttribute[];
          var d = dm.FirstOrDefault();
          // As in the read binder, a type reference without a default member throws instead of
          // returning a failure.
          if (d == null)
            throw new OxygeneBinderException(Resources.strNoDefaultProperty);
          tmemberName = d.MemberName;
        }

        var field = t.GetField(this.Name, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
        if (field != default(FieldInfo)) {
          // The value is converted from its runtime type to the field type, and the assignment,
          // which has the field's type, is boxed when that type is a value type.
          Expression propExpr = Expression.Assign(Expression.Field(null, field), OxygeneBinder.IntConvert(value.Expression, value.LimitType, field.FieldType, true));
          if (propExpr.Type.IsValueType)
            propExpr = Expression.Convert(propExpr, typeof(object));
          return new DynamicMetaObject(propExpr, restrictions);
        }

        // The last argument is true here, while the read binder passes false.
        methods = OxygeneInvokeMemberBinder.GetPropertyAccessors(t, tmemberName, true, true);

        if (methods == null)
          return OxygeneInvokeMemberBinder.Failure(target, new[]{value}, errorSuggestion, String.Format(Resources.strNoPropertiesByThatName, tmemberName, t));
      }
      else 
      {
        var t = target.LimitType;
        
        if (String.IsNullOrEmpty(tmemberName)) {
          var dm = t.GetCustomAttributes(typeof(DefaultMemberAttribute), true) as DefaultMemberAttribute[];
          var d = dm.FirstOrDefault();
          if (d == null)
            return OxygeneInvokeMemberBinder.Failure(target, new []{value}, errorSuggestion, Resources.strNoDefaultProperty);
          tmemberName = d.MemberName;
        }

        var field = t.GetField(this.Name, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
        if (field == default(FieldInfo))
          field = t.GetField(this.Name, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
        if (field != default(FieldInfo)) {
          Expression propExpr = Expression.Assign(Expression.Field(field.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), field), OxygeneBinder.IntConvert(value.Expression, value.LimitType, field.FieldType, true));
          if (propExpr.Type.IsValueType)
            propExpr = Expression.Convert(propExpr, typeof(object));
          return new DynamicMetaObject(propExpr, restrictions);
        }

        methods = OxygeneInvokeMemberBinder.GetPropertyAccessors(t, tmemberName, false, true);
        if (methods == null)
          methods = OxygeneInvokeMemberBinder.GetPropertyAccessors(t, tmemberName, true, true);
        if (methods == null)
          return OxygeneInvokeMemberBinder.Failure(target, new []{value}, errorSuggestion, String.Format(Resources.strNoPropertiesByThatName, tmemberName, t));
      }

      // The assigned value is the one argument matched against the accessor candidates.
      var bestMethod = OxygeneInvokeMemberBinder.FindMatch(this._typeArgs, methods, new []{value});
      if (bestMethod == null)
        return OxygeneInvokeMemberBinder.Failure(target, new []{value}, errorSuggestion, Resources.strNoOverloadWithTheseParameters);

      result = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => Expression.Convert(target.Expression, target.LimitType), bestMethod, inStatic);
      return new DynamicMetaObject(result, restrictions);
    }
  }

  /// <summary>
  /// Reads an indexed member: an array or indexable field, an indexed property, or methods of that
  /// name, using the indexes as arguments.
  /// </summary>
  public class OxygeneGetIndexBinder : System.Dynamic.GetIndexBinder
  {
    private OxygeneBinderFlags _flags;
    private Type[] _typeArgs;
    private string tmemberName;

    /// <summary>
    /// CallInfo records only the argument count; a null argument array counts as zero.
    /// </summary>
    public OxygeneGetIndexBinder (OxygeneBinderFlags aFlags, string aName, OxygeneArgument[] aArgs, Type[] aTypeArgs)
      : base(new CallInfo(aArgs != null ? aArgs.Length : 0))
    {
      this._flags = aFlags;
      this.tmemberName = aName;
      this._typeArgs = aTypeArgs;
    }

    public override DynamicMetaObject FallbackGetIndex (DynamicMetaObject target, DynamicMetaObject[] indexes, DynamicMetaObject errorSuggestion)
    {
      var inStatic = (this._flags & OxygeneBinderFlags.IsTypeRef) != 0;
 
      var restrictions = OxygeneBinder.Restrict(null, target);

      var type = target.LimitType;
      // The Type in the target's value is used only when IsTypeRef is set and the value really is
      // a Type; otherwise LimitType is used.
      if (inStatic && target.HasValue && target.Value is Type)
        type = (Type)target.Value; 

      var methods = default(List<MethodBase>);
      // Without a member name (a bare index on the value) the default member of the type is used;
      // it is found per call and not kept in the binder.
      var tmemberName = this.tmemberName;
      if (String.IsNullOrEmpty(tmemberName)) {
        var dm = type.GetCustomAttributes(typeof(DefaultMemberAttribute), true) as DefaultMemberAttribute[];
        var d = dm.FirstOrDefault();
        if (d == null)
          return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, Resources.strNoDefaultProperty);
        tmemberName = d.MemberName;
      }


      // A type reference searches only static fields; an instance searches instance fields first,
      // then static ones.
      var field = inStatic ? null : type.GetField(tmemberName, BindingFlags.IgnoreCase | BindingFlags.Instance | BindingFlags.Public);
      if (field == default(FieldInfo))
        field = type.GetField(tmemberName, BindingFlags.IgnoreCase | BindingFlags.Static | BindingFlags.Public);
      if (field != default(FieldInfo)) {
        Expression lExpr = Expression.Field(field.IsStatic ? null : Expression.Convert(target.Expression, target.LimitType), field);
        // Array fields are indexed directly with the index expressions, e.g. a field int[,] Grid
        // read as Grid[1, 2].
        if (field.FieldType.IsArray) {
          lExpr = Expression.ArrayAccess(lExpr, indexes.Select(a => a.Expression));
        }
        else {
          // A non-array field needs a type with a default member, whose indexed accessors are
          // matched to the indexes and called on the field value.
          var dm = field.FieldType.GetCustomAttributes(typeof(DefaultMemberAttribute), true) as DefaultMemberAttribute[];
          var d = dm.FirstOrDefault();
          if (d == null)
            return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, String.Format(Resources.strInvalidIndexedFieldType, field.FieldType, type));

          methods = OxygeneInvokeMemberBinder.GetIndexedPropertAccessors(field.FieldType, d.MemberName, false, inStatic);
          var fm = OxygeneInvokeMemberBinder.FindMatch(this._typeArgs, methods, indexes);
          if (fm == null)
            return OxygeneInvokeMemberBinder.Failure(target, null, errorSuggestion, Resources.strNoOverloadWithTheseParameters);

          lExpr = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => lExpr, fm, inStatic);
        }
        return new DynamicMetaObject(lExpr, restrictions);
      } 


      // Indexed properties of the type itself come next, found by the resolved name, e.g. the
      // default "Item" for target[0].
      methods = OxygeneInvokeMemberBinder.GetIndexedPropertAccessors(type, tmemberName, false, inStatic);
      if ((methods == null) && (tmemberName != null)) {
        // Public instance or static methods with that name, compared in upper case, become
        // candidates here without any AllowIndexedProps check.
        var methodInfos = type.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
        if (methodInfos != null)
          methodInfos = methodInfos.Where(a => a.Name.ToUpper() == tmemberName.ToUpper()).ToArray();
        if ((methodInfos == null) || (methodInfos.Length == 0))
          return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, String.Format(Resources.strNoPropertiesByThatName, tmemberName, type));              

        methods = new List<MethodBase>();
        foreach (var m in methodInfos)
          methods.Add(m);
      }

      if (methods == null)
        return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, String.Format(Resources.strNoIndexedProperties, type));

      
      // The indexes are the arguments used to choose among the candidates.
      var bestMethod = OxygeneInvokeMemberBinder.FindMatch(this._typeArgs, methods, indexes);
      if (bestMethod == null)
        return OxygeneInvokeMemberBinder.Failure(target, indexes, errorSuggestion, Resources.strNoOverloadWithTheseParameters);

      var result = OxygeneInvokeMemberBinder.BuildExpressionFromMatches(() => Expression.Convert(target.Expression, target.LimitType), bestMethod, inStatic);
      return new DynamicMetaObject(result, restrictions);
    }
  }
}
