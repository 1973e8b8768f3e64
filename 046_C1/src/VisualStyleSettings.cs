/*
 * Keeps one enum-typed property of a control in step with an ambient value offered by its
 * ancestors or by a separate provider component. The control sits at index 0 of _controls,
 * followed by its parent chain. Every entry is watched for re-parenting and for change
 * notifications of the same-named property, and a change from an ancestor or the provider runs
 * Update again. Update takes the first usable value from the nearest ancestor, then from the
 * provider, and otherwise resets the property. A change made to the control itself from outside
 * stops updates until UpdateValue is called.
 */
using System.ComponentModel;
using System;
using System.Reflection;
using System.Collections.Generic;

internal class VisualStyleSettings : IDisposable
{
    List<System.Windows.Forms.Control> _controls = new List<System.Windows.Forms.Control>();
    string _property = string.Empty;
    bool _disposed;
    /// <summary>
    /// True while Update writes the property, so change events raised by its own writes are
    /// ignored.
    /// </summary>
    bool _updating;
    /// <summary>
    /// Becomes true once the control's own property is changed from outside; Update then does
    /// nothing until UpdateValue clears it.
    /// </summary>
    bool _removeValue;
    /// <summary>
    /// The component returned by the control's IC1GetAmbientRootSource, consulted after all
    /// ancestors.
    /// </summary>
    Component _ambientProvider;

    public VisualStyleSettings(System.Windows.Forms.Control c, string property)
    {
        _property = property;

        //_controls[0] is the control that receives the ambient value
        _controls.Add(c);

        // The control's own ParentChanged is subscribed here, because CheckForControlChanges
        // subscribes only ancestors.
        c.ParentChanged += new EventHandler(c_ParentChanged);

        // With one entry the removal loop does nothing, so this call appends the whole parent
        // chain and looks up the provider; no value is applied yet.
        CheckForControlChanges();

        ConnectChanged(c);
    }

    public void UpdateValue()
    {
        if (!_updating)
        {
            _removeValue = false;
            // Applies the ambient value again even if the property had been set directly.
            Update();
        }
    }

    public bool UsesAmbientValue
    {
        get { return !_removeValue; }
    }

    /// <summary>
    /// Raised by the control and by every ancestor in the chain.
    /// </summary>
    void c_ParentChanged(object sender, EventArgs e)
    {
        //see if there have been any changes in the controls that host the ambient provider
        if (CheckForControlChanges())
        {
            //if we've hit something new, look for an ambient value
            Update();
        }
    }

    private void Update()
    {
        if (_removeValue || _disposed)
            return;

        _updating = true;

        try
        {
            bool updated = false;
            //look for an ambient value
            PropertyDescriptor pd = TypeDescriptor.GetProperties(_controls[0])[_property];
            PropertyInfo pi = _controls[0].GetType().GetProperty(_property);

            //if anyone is offering an ambient value for this object,
            // set it to that value
            object oVal = null;
            // Searches from the nearest ancestor outward and stops at the first one whose value is
            // applied. An exception from one ancestor only skips that ancestor.
            for (int i = 1; i < _controls.Count && !updated; i++)
            {
                try
                {

                    // An ancestor can supply the value through a public IC1GetAmbientValue(string)
                    // method; otherwise its own property of the same name is read.
                    MethodInfo meth = _controls[i].GetType().GetMethod("IC1GetAmbientValue", new Type[] { typeof(string) });
                    if (meth != null)
                        oVal = meth.Invoke(_controls[i], new object[] { _property });
                    else
                    {
                        PropertyDescriptor pdC = TypeDescriptor.GetProperties(_controls[i])[_property];
                        if (pdC != null)
                            oVal = pdC.GetValue(_controls[i]);
                    }
                    if (oVal != null)
                    {
                        string sVal = oVal.ToString();
                        // The value is applied only if its text is a member name of the property's
                        // enum type, so a numeric text such as "3" is rejected.
                        if (IsEnumValue(pd.PropertyType, sVal))
                        {
                            oVal = Enum.Parse(pd.PropertyType, sVal);
                            pi.SetValue(_controls[0], oVal, null);
                            updated = true;
                        }
                    }
                }
                catch { }
            }

            if (!updated && _ambientProvider != null)
            {
                try
                {
                    // The provider's value is parsed without the name check; a parse failure is
                    // swallowed and leaves updated false.
                    oVal = GetValueFromRogueControl();
                    if (oVal != null)
                    {
                        oVal = Enum.Parse(pd.PropertyType, oVal.ToString());
                        pi.SetValue(_controls[0], oVal, null);
                        updated = true;
                    }
                }
                catch { }

            }
            // With no ambient value, a property that holds a non-default value is reset.
            // _removeValue is raised only around the reset so that a nested Update returns at
            // once.
            if (!updated && pd.ShouldSerializeValue(_controls[0]))
            {
                _removeValue = true;
                pd.ResetValue(_controls[0]);
                _removeValue = false;
            }
        }
        finally
        {
            _updating = false;
        }
    }

    /// <summary>
    /// Compares the value with each enum member name, ignoring case. A type that is not an enum
    /// makes Enum.GetNames throw, and the caller's catch absorbs it.
    /// </summary>
    bool IsEnumValue(Type enumType, string value)
    {
        string[] names = Enum.GetNames(enumType);
        foreach (string name in names)
        {
            if (string.Compare(value, name, true) == 0)
            {
                return true;
            }
        }
        return false;
    }

    Component GetAmbientRootSource()
    {
        if (_disposed)
            return null;

        Component ambientSourceParent = null;
        // Asks the control itself for the provider through a public
        // IC1GetAmbientRootSource(string) method. A result that is not a Component counts as none.
        MethodInfo meth = _controls[0].GetType().GetMethod("IC1GetAmbientRootSource", new Type[] { typeof(string) });
        if (meth != null)
        {
            ambientSourceParent = meth.Invoke(_controls[0], new object[] { _property }) as Component;
            if (ambientSourceParent != null)
                return ambientSourceParent;
        }

        return null;
    }

    object GetValueFromRogueControl()
    {
        // get an ambient value from the rogue control (the one that's under area that we are
        // connected to via IC1GetAmbientValue)
        if (_ambientProvider != null)
        {
            PropertyDescriptor pd = TypeDescriptor.GetProperties(_ambientProvider)[_property];
            if (pd != null)
                return pd.GetValue(_ambientProvider);
        }

        return null;
    }

    /// <summary>
    /// Prefers a public "&lt;property&gt;Changed" event and falls back to INotifyPropertyChanged
    /// filtered by name. It also hooks a non-public "&lt;property&gt;ChangedInternal" event through
    /// its add accessor, and routes every one of these to PropertyChanged.
    /// </summary>
    void ConnectChanged(Component component)
    {
        EventInfo ei = component.GetType().GetEvent(_property + "Changed");
        EventHandler handler = PropertyChanged;
        if (ei != null)
        {
            ei.AddEventHandler(component, handler);
        }
        else
        {
            INotifyPropertyChanged npc = component as INotifyPropertyChanged;
            if (npc != null)
            {
                npc.PropertyChanged += new PropertyChangedEventHandler(npc_PropertyChanged);
            }
        }

        // This hook is added whether or not one of the hooks above applied.
        ei = component.GetType().GetEvent(_property + "ChangedInternal", BindingFlags.NonPublic | BindingFlags.Instance);
        if (ei != null)
        {
            MethodInfo mi = ei.GetAddMethod(true);
            mi.Invoke(component, new object[] { handler });
        }
    }

    /// <summary>
    /// Mirror of ConnectChanged. Removing handlers through newly created delegates works because
    /// delegates compare by target and method.
    /// </summary>
    void DisconnectChanged(Component component)
    {
        EventInfo ei = component.GetType().GetEvent(_property + "Changed");
        EventHandler handler = PropertyChanged;
        if (ei != null)
        {
            ei.RemoveEventHandler(component, handler);
        }
        else
        {
            INotifyPropertyChanged npc = component as INotifyPropertyChanged;
            if (npc != null)
            {
                npc.PropertyChanged -= new PropertyChangedEventHandler(npc_PropertyChanged);
            }
        }

        ei = component.GetType().GetEvent(_property + "ChangedInternal", BindingFlags.NonPublic | BindingFlags.Instance);
        if (ei != null)
        {
            MethodInfo mi = ei.GetRemoveMethod(true);
            mi.Invoke(component, new object[] { handler });
        }
    }

    /// <summary>
    /// Returns true when the chain or the provider may have changed, which tells the caller to run
    /// Update. ConnectToAmbientSearchService comes first in the final expression, so it runs even
    /// when the controls changed.
    /// </summary>
    bool CheckForControlChanges()
    {
        if (_disposed)
            return false;

        bool controlsChanged = false;

        //iterates through the controls that the owner is hosted in
        //and watches for any changes.

        //removal of outdated controls
        for (int i = 1; i < _controls.Count; i++)
        {
            // Example: with [control, panel, form] and the panel moved onto a tab page, the check
            // at index 2 fails. The form is unhooked and removed, and the loop below appends the
            // tab page and its ancestors.
            if (_controls[i - 1].Parent != _controls[i])
            {
                for (int j = i; j < _controls.Count; j++)
                {
                    DisconnectChanged(_controls[j]);
                    _controls[j].ParentChanged -= new EventHandler(c_ParentChanged);
                }
                _controls.RemoveRange(i, _controls.Count - (i));
                controlsChanged = true;
                break;
            }
        }

        //add any control in the parent change
        System.Windows.Forms.Control ctl = _controls[_controls.Count - 1].Parent;

        // Starts at the parent of the last entry kept, which is null when the top control still
        // has no parent, so nothing is added in that case.
        while (ctl != null)
        {
            ctl.ParentChanged += c_ParentChanged;
            ConnectChanged(ctl);

            _controls.Add(ctl);
            controlsChanged = true;

            ctl = ctl.Parent;
        }

        //return true if anything in the chain has changed.
        return (ConnectToAmbientSearchService() || controlsChanged);
    }

    void npc_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == _property)
        {
            PropertyChanged(sender, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A change raised by the control itself means its value was set from outside, so ambient
    /// updates stop; a change from an ancestor or the provider runs Update.
    /// </summary>
    void PropertyChanged(object sender, EventArgs e)
    {
        if (_updating || _disposed)
            return;

        if (sender == _controls[0])
        {
            _removeValue = true;
        }
        else
        {
            Update();
        }
    }

    /// <summary>
    /// Resolves the provider again on every call, and reports true whenever an old or a new
    /// provider exists, even if it is the same component.
    /// </summary>
    internal bool ConnectToAmbientSearchService()
    {
        bool changed = false;
        if(_ambientProvider!=null)
        {
            DisconnectChanged(_ambientProvider);
            changed = true;
        }

        //connect to the rogue control that's under the area we're connected to
        _ambientProvider = GetAmbientRootSource();
        if(_ambientProvider!=null)
        {
            ConnectChanged(_ambientProvider);
            changed = true;
        }

        return changed;
    }
    #region IDisposable Members

    public void Dispose()
    {
        // Set first so that handlers still firing during teardown return early.
        _disposed = true;

        if(_ambientProvider !=null)
        {
            DisconnectChanged(_ambientProvider);
            _ambientProvider = null;
        }

        // Includes index 0, whose ParentChanged handler was added in the constructor.
        for(int i =0; i < _controls.Count; i++)
        {
            System.Windows.Forms.Control removeControl = _controls[i];
            if (removeControl != null)
            {
                removeControl.ParentChanged -= c_ParentChanged;

                DisconnectChanged(removeControl);
            }
        }

        _controls.Clear();
    }

    #endregion
}
