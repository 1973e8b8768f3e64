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
        DispatchGate.b(a, b, c, d, e);
    }
}
