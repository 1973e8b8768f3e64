/*
 * Gets an object's data source by calling its parameterless GetDataSource() through reflection,
 * then wraps the returned object so that IC1DataSource calls reach it by late binding. The
 * constructor looks up SetBoundControl, GetVirtualSegmentSize, SetVisibleRowCount(int, string) and
 * BoundControlScrolled on the returned object, and GetDataSource hands out the wrapper only when
 * all four were found. Each interface method forwards its arguments to the matching cached method.
 */
using C1.Data;
using System;
using System.ComponentModel;
using System.Reflection;

#nullable disable
namespace C1.Data
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class LateBindingIC1DataSource : IC1DataSource
  {
    private object target;
    private MethodInfo setBoundControlMethod;
    private MethodInfo getVirtualSegmentSizeMethod;
    private MethodInfo setVisibleRowCountMethod;
    private MethodInfo boundControlScrolledMethod;

    /// <summary>
    /// Returns null in three cases: obj has no parameterless GetDataSource, that method returns
    /// null, or the returned object lacks any of the four methods.
    /// </summary>
    public static LateBindingIC1DataSource GetDataSource(object obj)
    {
      MethodInfo method = obj.GetType().GetMethod("GetDataSource", new Type[0]);
      if (method == (MethodInfo) null)
        return (LateBindingIC1DataSource) null;
      object obj1 = method.Invoke(obj, (object[]) null);
      if (obj1 == null)
        return (LateBindingIC1DataSource) null;
      LateBindingIC1DataSource bindingIc1DataSource = new LateBindingIC1DataSource(obj1);
      return !(bindingIc1DataSource.boundControlScrolledMethod == (MethodInfo) null) && !(bindingIc1DataSource.getVirtualSegmentSizeMethod == (MethodInfo) null) && !(bindingIc1DataSource.setBoundControlMethod == (MethodInfo) null) && !(bindingIc1DataSource.setVisibleRowCountMethod == (MethodInfo) null) ? bindingIc1DataSource : (LateBindingIC1DataSource) null;
    }

    private LateBindingIC1DataSource(object source)
    {
      this.target = source;
      // Looked up by name alone, unlike the other three, so any parameter list matches here;
      // Type.GetMethod(string) throws AmbiguousMatchException if the target has several overloads
      // of it.
      this.setBoundControlMethod = this.target.GetType().GetMethod("SetBoundControl");
      this.getVirtualSegmentSizeMethod = this.target.GetType().GetMethod("GetVirtualSegmentSize", new Type[0]);
      this.setVisibleRowCountMethod = this.target.GetType().GetMethod("SetVisibleRowCount", new Type[2]
      {
        typeof (int),
        typeof (string)
      });
      this.boundControlScrolledMethod = this.target.GetType().GetMethod("BoundControlScrolled", new Type[0]);
    }

    void IC1DataSource.SetBoundControl(object control, string dataMember)
    {
      if (this.setBoundControlMethod == (MethodInfo) null)
        return;
      // Always passes two arguments, so the SetBoundControl found must take two parameters
      // compatible with object and string, or Invoke throws.
      object[] parameters = new object[2];
      parameters[0] = control;
      parameters[1] = (object) dataMember;
      this.setBoundControlMethod.Invoke(this.target, parameters);
    }

    /// <summary>
    /// The returned value is unboxed, so the target method must return int.
    /// </summary>
    int IC1DataSource.GetVirtualSegmentSize() => this.getVirtualSegmentSizeMethod != (MethodInfo) null ? (int) this.getVirtualSegmentSizeMethod.Invoke(this.target, (object[]) null) : 0;

    void IC1DataSource.SetVisibleRowCount(int rowCount, string dataMember)
    {
      if (this.setVisibleRowCountMethod == (MethodInfo) null)
        return;
      object[] parameters = new object[2];
      parameters[0] = (object) rowCount;
      parameters[1] = (object) dataMember;
      this.setVisibleRowCountMethod.Invoke(this.target, parameters);
    }

    void IC1DataSource.BoundControlScrolled()
    {
      if (this.boundControlScrolledMethod == (MethodInfo) null)
        return;
      this.boundControlScrolledMethod.Invoke(this.target, (object[]) null);
    }
  }
}
