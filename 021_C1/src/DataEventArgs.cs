/// <summary>
/// Carries a read-only event payload (source Style2, name, context and data) set once in a
/// constructor, where the shorter constructors leave unset fields null; StyleChangedHandler
/// receives it.
/// </summary>
internal class DataEventArgs : System.EventArgs
{
    public readonly Style2 Source;
    public readonly string Name;
    public readonly object Context;
    public readonly object Data;

    public DataEventArgs(Style2 source, string name, object context, object data)
    {
        this.Source = source;
        Name = name;
        this.Context = context;
        this.Data = data;
    }

    public DataEventArgs()
    {
        this.Source = null;
        Name = null;
        this.Context = null;
        this.Data = null;
    }

    /// <summary>
    /// Only Name is set; Source, Context and Data stay null, so handlers must check them before
    /// use.
    /// </summary>
    public DataEventArgs(string name)
    {
        this.Source = null;
        Name = name;
        this.Context = null;
        this.Data = null;
    }
}
internal delegate void StyleChangedHandler(object sender, DataEventArgs e);
