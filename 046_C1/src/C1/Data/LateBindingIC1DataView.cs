/*
 * Gets an object's data view by calling its parameterless GetDataView() through reflection and
 * wraps the result, so that IC1DataView calls reach it by late binding. The constructor looks up
 * SetRowFilter(string), SetSort(string) and Refresh(), and GetDataView returns the wrapper only
 * when all three exist. Each interface member forwards to the matching method on the wrapped
 * object.
 */
using C1.Data;
using System;
using System.ComponentModel;
using System.Reflection;

#nullable disable
namespace C1.Data
{
  [EditorBrowsable(EditorBrowsableState.Never)]
  public class LateBindingIC1DataView : IC1DataView
  {
    private object target;
    private MethodInfo setRowFilterMethod;
    private MethodInfo setSortMethod;
    private MethodInfo refreshMethod;

    /// <summary>
    /// Returns null when obj has no parameterless GetDataView, when it returns null, or when the
    /// returned object lacks any of the three methods.
    /// </summary>
    public static LateBindingIC1DataView GetDataView(object obj)
    {
      MethodInfo method = obj.GetType().GetMethod("GetDataView", new Type[0]);
      if (method == (MethodInfo) null)
        return (LateBindingIC1DataView) null;
      object obj1 = method.Invoke(obj, (object[]) null);
      if (obj1 == null)
        return (LateBindingIC1DataView) null;
      LateBindingIC1DataView bindingIc1DataView = new LateBindingIC1DataView(obj1);
      return !(bindingIc1DataView.setRowFilterMethod == (MethodInfo) null) && !(bindingIc1DataView.setSortMethod == (MethodInfo) null) && !(bindingIc1DataView.refreshMethod == (MethodInfo) null) ? bindingIc1DataView : (LateBindingIC1DataView) null;
    }

    private LateBindingIC1DataView(object view)
    {
      this.target = view;
      this.setRowFilterMethod = this.target.GetType().GetMethod("SetRowFilter", new Type[1]
      {
        typeof (string)
      });
      this.setSortMethod = this.target.GetType().GetMethod("SetSort", new Type[1]
      {
        typeof (string)
      });
      this.refreshMethod = this.target.GetType().GetMethod("Refresh", new Type[0]);
    }

    void IC1DataView.SetRowFilter(string filter)
    {
      if (this.setRowFilterMethod == (MethodInfo) null)
        return;
      // A null filter is passed through as a null argument; the target method decides what it
      // means.
      object[] parameters = new object[1];
      parameters[0] = (object) filter;
      this.setRowFilterMethod.Invoke(this.target, parameters);
    }

    void IC1DataView.SetSort(string sort)
    {
      if (this.setSortMethod == (MethodInfo) null)
        return;
      object[] parameters = new object[1];
      parameters[0] = (object) sort;
      this.setSortMethod.Invoke(this.target, parameters);
    }

    void IC1DataView.Refresh()
    {
      if (this.refreshMethod == (MethodInfo) null)
        return;
      this.refreshMethod.Invoke(this.target, (object[]) null);
    }
  }
}
