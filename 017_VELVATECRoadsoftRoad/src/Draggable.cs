/*
 * A user control whose virtual GetDroppableControl returns a new, empty Draggable for either mode
 * unless a subclass overrides it.
 */
using System.Windows.Forms;

namespace VELVATEC.Roadsoft.Road
{
    public class Draggable : UserControl
    {
        public virtual Draggable GetDroppableControl(Mode inThisMode)
        {
            return new Draggable();
        }

        public enum Mode { Collapsed = -1, Expanded = -2 }
    }
}
