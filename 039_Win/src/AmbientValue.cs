using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using C1.Framework;

// ambient inherited object
internal class AmbientValue<T>
{
    private string _name;
    private T _value, _default;
    private Control _parent;
    private bool _isSet = false;

    private const BindingFlags _BindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>
    /// Listens for parent changes so descendants can pick up a new inherited value.
    /// </summary>
    public AmbientValue(Control parent, string name, T val)
    {
        _name = name;
        _value = _default = val;

        _parent = parent;
        _parent.ParentChanged += new EventHandler(ParentControlChanged);
    }

    #region Ambient Value

    public void SetValue(T val)
    {
        _isSet = true;
        _value = val;
        // inform children
        NotifyChildren(_parent, _name);
    }

    public T GetValue()
    {
        // Without an explicit value, the parent chain is searched on every read.
        return _isSet ? _value : FindAmbientValue(_parent, _name, _default);
    }

    public bool HasValue()
    {
        return _isSet;
    }

    public void Reset()
    {
        _isSet = false;
        // drop the override, to find the up-stream value, or the default value
        _value = FindAmbientValue(_parent, _name, _default);
    }

    #endregion Ambient Value

    private void ParentControlChanged(object sender, EventArgs e)
    {
        ChangeEventTriggered(_parent, _name);
    }

    #region Ambient Property Change Handling
    internal static void NotifyChildren(Control cparent, string sProperty)
    {
        foreach (var child in cparent.Controls)
            ChangeEventTriggered((Control)child, sProperty);
    }

    /// <summary>
    /// Children that serialize their own value keep it; only those inheriting the value get
    /// OnAmbientChanged plus the property name. Recursion always continues.
    /// </summary>
    private static void ChangeEventTriggered(Control cparent, string sProperty)
    {
        // if there's no property, propagate
        Type ctrlType = cparent.GetType();
        PropertyInfo prop = ctrlType.GetProperty(sProperty);
        if (prop == null)
        {
            // no property : bypass
            NotifyChildren(cparent, sProperty);
            return;
        }
        // property found : test serialization
        // watch for the case when the child has inherited the value
        MethodInfo serMethod = ctrlType.GetMethod("ShouldSerialize" + sProperty, _BindingFlags);
        // Only a bool-returning ShouldSerialize method is considered; a false result marks the
        // value as inherited.
        if (serMethod != null && serMethod.ReturnType == typeof(bool) && !(bool)serMethod.Invoke(cparent, null))
        {
            serMethod = ctrlType.GetMethod("OnAmbientChanged" + sProperty, _BindingFlags);
            // use the "internal" method to change the ambient property
            if (serMethod != null)
                serMethod.Invoke(cparent, null);
        }
        // second : propagate
        NotifyChildren(cparent, sProperty);
    }

    internal static T FindAmbientValue(Control cparent, string sProperty, T defaultValue)
    {
        // walk the hierarchy parent chain to search for a compatible ambient property
        cparent = cparent.Parent;
        while (cparent != null)
        {
            // test property existence in the hierarchy parent control
            PropertyInfo prop = cparent.GetType().GetProperty(sProperty);
            if (prop != null)
            {
                // read the ambient property, and convert it into desired type
                object oProp = prop.GetValue(cparent, null);
                T oTyped;
                if (CheckCompatible(oProp, defaultValue, out oTyped))
                    return oTyped;
            }
            // next level of parents
            cparent = cparent.Parent;
        }
        // tough luck
        return defaultValue;
    }

    /// <summary>
    /// Enums of different types match by member name; otherwise a direct cast is tried, and a
    /// failed cast counts as incompatible.
    /// </summary>
    private static bool CheckCompatible(object oProp, T oTarget, out T oConv)
    {
        oConv = oTarget;
        if (oProp != null && oProp.GetType().IsEnum && typeof(T).IsEnum)
        {
            // convert, if possible
            var propName = oProp.ToString();
            foreach (var name in Enum.GetNames(typeof(T)))
            {
                if (propName == name)
                {
                    oConv = (T)Enum.Parse(typeof(T), propName);
                    return true;
                }
            }
            // not compatible enum member
            return false;
        }
        // direct cast
        try
        {
            oConv = (T)oProp;
            return true;
        }
        catch
        {
            return false; // conversion did not succeed
        }

    }
    #endregion Ambient Property Change Handling


}
