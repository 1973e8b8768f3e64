using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>
    /// A menu item that can be copied (with its click handler and sub-items), so one item can stand in several
    /// menus at once (a tool strip item belongs to one strip only).
    /// </summary>
    public class ClonableToolStripMenuItem : ToolStripMenuItem
    {
        private readonly EventHandler _OnClick;

        public ClonableToolStripMenuItem() { }

        public ClonableToolStripMenuItem(string text) : base(text) { }

        public ClonableToolStripMenuItem(string text, Image image) : base(text, image) { }

        public ClonableToolStripMenuItem(string text, Image image, EventHandler onClick) : base(text, image, onClick)
        {
            _OnClick = onClick;
        }

        public ClonableToolStripMenuItem(string text, Image image, EventHandler onClick, string name) : base(text, image, onClick, name)
        {
            _OnClick = onClick;
        }

        public ClonableToolStripMenuItem(string text, Image image, params ToolStripItem[] dropDownItems) : base(text, image, dropDownItems) { }

        public ClonableToolStripMenuItem Clone()
        {
            var copy = new ClonableToolStripMenuItem(Text, Image, _OnClick)
            {
                Enabled = Enabled,
                Visible = Visible,
                Checked = Checked,
                CheckOnClick = CheckOnClick,
                Tag = Tag,
                ToolTipText = ToolTipText,
                ShortcutKeys = ShortcutKeys,
                Name = Name
            };

            foreach (ToolStripItem item in DropDownItems)
            {
                if (item is ClonableToolStripMenuItem clonable)
                {
                    copy.DropDownItems.Add(clonable.Clone());
                }
                else if (item is ToolStripSeparator)
                {
                    copy.DropDownItems.Add(new ToolStripSeparator());
                }
            }

            return copy;
        }
    }
}
