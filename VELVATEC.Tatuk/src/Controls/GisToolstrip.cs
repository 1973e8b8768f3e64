using System;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

namespace VELVATEC.Tatuk.Controls
{
    /// <summary>The map tool buttons of a <see cref="GisToolstrip"/>.</summary>
    public enum GisToolstripButtons
    {
        None,
        Select,
        Pan
    }

    /// <summary>
    /// A tool strip that holds the map tools (items "Select" and "Pan") of a viewer; the checked tool
    /// sets the viewer's mode. Forms add their own items after these.
    /// </summary>
    public class GisToolstrip : ToolStrip
    {
        private readonly ToolStripButton _SelectButton;
        private readonly ToolStripButton _PanButton;
        private DRAROVEL_ViewerWnd _Viewer;
        private GisToolstripButtons _CurrentButton = GisToolstripButtons.None;

        public GisToolstrip()
        {
            _SelectButton = new ToolStripButton("Select") { Name = "Select", CheckOnClick = false };
            _PanButton = new ToolStripButton("Pan") { Name = "Pan", CheckOnClick = false };
            _SelectButton.Click += (sender, e) => CurrentButton = GisToolstripButtons.Select;
            _PanButton.Click += (sender, e) => CurrentButton = GisToolstripButtons.Pan;
            Items.Add(_SelectButton);
            Items.Add(_PanButton);
        }

        /// <summary>The viewer the tools work on.</summary>
        public DRAROVEL_ViewerWnd Viewer
        {
            get { return _Viewer; }
            set
            {
                _Viewer = value;
                ApplyMode();
            }
        }

        /// <summary>The checked tool.</summary>
        public GisToolstripButtons CurrentButton
        {
            get { return _CurrentButton; }
            set
            {
                _CurrentButton = value;
                _SelectButton.Checked = value == GisToolstripButtons.Select;
                _PanButton.Checked = value == GisToolstripButtons.Pan;
                ApplyMode();
            }
        }

        private void ApplyMode()
        {
            if (_Viewer == null)
                return;
            switch (_CurrentButton)
            {
                case GisToolstripButtons.Select:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Select;
                    break;
                case GisToolstripButtons.Pan:
                    _Viewer.Mode = DRAROVEL_ViewerMode.Drag;
                    break;
            }
        }
    }
}
