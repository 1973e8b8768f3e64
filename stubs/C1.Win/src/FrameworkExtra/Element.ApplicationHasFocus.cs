// Stand-in (C1.Framework element engine): whether the program holds the focus (key tips and track bars ask).
using System.Windows.Forms;

namespace C1.Framework
{
    public partial class Element
    {
        /// <summary>
        /// Whether one of the program's forms is active; with <paramref name="anyOpenForm"/>, also whether any
        /// open form of the program holds the focus.
        /// </summary>
        public static bool ApplicationHasFocus(bool anyOpenForm)
        {
            if (Form.ActiveForm != null)
            {
                return true;
            }
            if (anyOpenForm)
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.ContainsFocus)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
