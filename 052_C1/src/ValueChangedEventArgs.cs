/// <summary>
/// Carries a change notification for a named attribute: the Style2 that raised it, the name, and
/// the values before and after; readonly fields fix each instance at construction.
/// </summary>
internal class ValueChangedEventArgs : System.EventArgs
{
    public readonly Style2 Source;
    public readonly string Name;
    public readonly object OldValue;
    public readonly object NewValue;
    public ValueChangedEventArgs(Style2 source, string name, object oldValue, object newValue)
    {
        this.Source = source;
        Name = name;
        this.OldValue = oldValue;
        this.NewValue = newValue;
    }
    public ValueChangedEventArgs()
    {
        this.Source = null;
        Name = null;
        this.OldValue = null;
        this.NewValue = null;
    }
    /// <summary>
    /// Sets only the name, so handlers must allow a null source and null old and new values.
    /// </summary>
    public ValueChangedEventArgs(string name)
    {
        this.Source = null;
        Name = name;
        this.OldValue = null;
        this.NewValue = null;
    }
}

/// <summary>
/// Handles the change of a style attribute.
/// </summary>
internal delegate void StateChangedHandler(object sender, ValueChangedEventArgs e);
