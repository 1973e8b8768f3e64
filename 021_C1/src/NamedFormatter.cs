/// <summary>
/// Stores named values in a Hashtable and fills a template with them. FormatTemplate replaces each
/// key found in the text with a running index and passes the result to String.Format with the
/// matching values, so a template written as "{Name}" becomes "{0}". Formatting errors are
/// swallowed, returning the substituted text; templates containing no known key come back
/// unchanged.
/// </summary>
internal class NamedFormatter {
    [System.Runtime.CompilerServices.IndexerName("StringDictItem")]
    internal object this[string name] {
        get { return dict[name]; }
        set { dict[name] = value; }
    }

    internal void Clear() {
        dict.Clear();
    }

    internal string FormatTemplate(string fmt) {
        string result = fmt;
        int count = 0;
        foreach (string key in dict.Keys) {
            if (result.IndexOf(key) != -1) {
                count++;
            }
        }
        if (count > 0) {
            object[] args = (object[])System.Array.CreateInstance(typeof(object), count);
            count = 0;
            foreach (string key in dict.Keys) {
                if (result.IndexOf(key) != -1) {
                    args[count] = dict[key];
                    result = result.Replace(key, count.ToString());
                    count++;
                }
            }
            try {
                result = System.String.Format(result, args);
            } catch { }
        }
        return result;
    }

    System.Collections.Hashtable dict = new System.Collections.Hashtable();
}
