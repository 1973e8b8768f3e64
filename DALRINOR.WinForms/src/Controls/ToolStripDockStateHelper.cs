using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>
    /// Remembers where a ToolStrip sits in a ToolStripContainer (the side panel and the location in it), as a
    /// user setting: the state follows the strip while it is attached, and PushState puts a saved strip back.
    /// </summary>
    [Serializable]
    public class ToolStripDockStateHelper : IDisposable
    {
        private ToolStripContainer _ToolStripContainer;
        private ToolStrip _ToolStrip;

        /// <summary>For the settings serializer.</summary>
        public ToolStripDockStateHelper()
        {
        }

        public ToolStripDockStateHelper(ToolStripContainer toolStripContainer, ToolStrip toolStrip)
        {
            ToolStripContainer = toolStripContainer;
            ToolStrip = toolStrip;
            ReadState();
        }

        /// <summary>The side panel of the container that holds the strip.</summary>
        public DockStyle Panel { get; set; } = DockStyle.Top;

        /// <summary>The strip's location inside its panel.</summary>
        public Point Location { get; set; }

        [XmlIgnore]
        public ToolStripContainer ToolStripContainer
        {
            get { return _ToolStripContainer; }
            set { _ToolStripContainer = value; }
        }

        [XmlIgnore]
        public ToolStrip ToolStrip
        {
            get { return _ToolStrip; }
            set
            {
                if (_ToolStrip != null)
                {
                    _ToolStrip.LocationChanged -= ToolStripMoved;
                    _ToolStrip.ParentChanged -= ToolStripMoved;
                }
                _ToolStrip = value;
                if (_ToolStrip != null)
                {
                    _ToolStrip.LocationChanged += ToolStripMoved;
                    _ToolStrip.ParentChanged += ToolStripMoved;
                }
            }
        }

        /// <summary>Moves the strip into the saved panel at the saved location.</summary>
        public void PushState()
        {
            if (_ToolStripContainer == null || _ToolStrip == null) return;
            var panel = PanelOf(Panel);
            var location = Location;
            panel.SuspendLayout();
            if (_ToolStrip.Parent != panel)
            {
                panel.Join(_ToolStrip, location);
            }
            _ToolStrip.Location = location;
            panel.ResumeLayout(true);
            ReadState();
        }

        private void ToolStripMoved(object sender, EventArgs e)
        {
            ReadState();
        }

        private void ReadState()
        {
            if (_ToolStripContainer == null || _ToolStrip == null) return;
            foreach (var side in new[] { DockStyle.Top, DockStyle.Bottom, DockStyle.Left, DockStyle.Right })
            {
                if (_ToolStrip.Parent == PanelOf(side))
                {
                    Panel = side;
                    Location = _ToolStrip.Location;
                    return;
                }
            }
        }

        private ToolStripPanel PanelOf(DockStyle side)
        {
            switch (side)
            {
                case DockStyle.Bottom: return _ToolStripContainer.BottomToolStripPanel;
                case DockStyle.Left: return _ToolStripContainer.LeftToolStripPanel;
                case DockStyle.Right: return _ToolStripContainer.RightToolStripPanel;
                default: return _ToolStripContainer.TopToolStripPanel;
            }
        }

        /// <summary>Stops following the strip.</summary>
        public void Dispose()
        {
            ToolStrip = null;
            _ToolStripContainer = null;
        }
    }
}
