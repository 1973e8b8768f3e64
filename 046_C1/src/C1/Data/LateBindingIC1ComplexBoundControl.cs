/*
 * Adapts any object that has GetFirstVisibleRow(), GetVisibleRowCount() and ScrollToRow(int, int)
 * to IC1ComplexBoundControl through reflection, without the object implementing the interface. The
 * private constructor looks up the three methods by exact parameter types, and the factory hands
 * out the adapter only when all three were found. Each interface call then invokes the cached
 * MethodInfo on the target.
 */
using C1.Data;
using System;
using System.ComponentModel;
using System.Reflection;

#nullable disable
namespace C1.Data
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class LateBindingIC1ComplexBoundControl : IC1ComplexBoundControl
  {
    private object target;
    private MethodInfo getFirstVisibleRowMethod;
    private MethodInfo getVisibleRowCountMethod;
    private MethodInfo scrollToRowMethod;

    /// <summary>
    /// Returns null instead of throwing when any of the three methods is missing, so callers must
    /// check the result; a null obj fails in the constructor at GetType.
    /// </summary>
    public static LateBindingIC1ComplexBoundControl NewLateBindingIC1ComplexBoundControl(
      object obj)
    {
      LateBindingIC1ComplexBoundControl bindingIc1ComplexBoundControl = new LateBindingIC1ComplexBoundControl(obj);
      return !(bindingIc1ComplexBoundControl.getFirstVisibleRowMethod == (MethodInfo) null) && !(bindingIc1ComplexBoundControl.getVisibleRowCountMethod == (MethodInfo) null) && !(bindingIc1ComplexBoundControl.scrollToRowMethod == (MethodInfo) null) ? bindingIc1ComplexBoundControl : (LateBindingIC1ComplexBoundControl) null;
    }

    private LateBindingIC1ComplexBoundControl(object control)
    {
      this.target = control;
      this.getFirstVisibleRowMethod = this.target.GetType().GetMethod("GetFirstVisibleRow", new Type[0]);
      this.getVisibleRowCountMethod = this.target.GetType().GetMethod("GetVisibleRowCount", new Type[0]);
      this.scrollToRowMethod = this.target.GetType().GetMethod("ScrollToRow", new Type[2]
      {
        typeof (int),
        typeof (int)
      });
    }

    /// <summary>
    /// The -1 and 0 fallbacks apply only to a missing method, which the factory already rules out;
    /// the result is unboxed, so the target method must return int.
    /// </summary>
    int IC1ComplexBoundControl.GetFirstVisibleRow() => !(this.getFirstVisibleRowMethod != (MethodInfo) null) ? -1 : (int) this.getFirstVisibleRowMethod.Invoke(this.target, (object[]) null);

    int IC1ComplexBoundControl.GetVisibleRowCount() => this.getVisibleRowCountMethod != (MethodInfo) null ? (int) this.getVisibleRowCountMethod.Invoke(this.target, (object[]) null) : 0;

    void IC1ComplexBoundControl.ScrollToRow(int row, int position)
    {
      if (this.scrollToRowMethod == (MethodInfo) null)
        return;
      // Row and position are boxed into a two-element array in the order of ScrollToRow's (int,
      // int) signature.
      object[] parameters = new object[2];
      parameters[0] = (object) row;
      parameters[1] = (object) position;
      this.scrollToRowMethod.Invoke(this.target, parameters);
    }
  }
}
