using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

internal partial class DispatchGate
{
    /// <summary>
    /// Shared by all instances and threads; there is no locking around reads or writes.
    /// </summary>
    private static bool isEnabled;

    internal static bool Enabled
    {
        get { 
            return isEnabled;
        }
        set {
            isEnabled = value;
        }
    }
    /// <summary>
    /// Arguments are passed unchanged and in the same order to b.
    /// </summary>
    internal static void Forward(Hashtable a, Hashtable b, Hashtable c, Hashtable d, string e)
    {
        DispatchGate.Collect(a, b, c, d, e);
    }

    /// <summary>
    /// Fills the description, category, string and form tables for the culture named by locale
    /// ("saveLocalizations" asks for every key). This assembly carries no translated string tables:
    /// the English texts are their own keys, so the tables stay empty and callers keep the English text.
    /// </summary>
    internal static void Collect(Hashtable descriptions, Hashtable categories, Hashtable strings, Hashtable forms, string locale)
    {
    }
}
