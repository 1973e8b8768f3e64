// Stand-in for the vendor's Skybound.VisualTips assembly: a balloon tip with a title, text and
// title image shown over a control. Only the members that the parts call; written from those callers.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Skybound.VisualTips.Rendering;

namespace Skybound.VisualTips
{
    public enum VisualTipDisplayMode { NormalVisual, MultipleTips }

    [Flags]
    public enum VisualTipDisplayOptions
    {
        None = 0,
        SkipHovered = 1,
        SkipActive = 2,
        SkipDisabled = 4,
        SkipFocused = 8,
        SkipInvalid = 16,
        SkipSelected = 32,
        SkipNonClient = 64,
        LastState = 128,
        Mouse = 256,
        AllowInteraction = 512,
        HideOnClick = 1024,
        HideWhenInactive = 2048,
        Fade = 4096
    }

    /// <summary>The content of a tip.</summary>
    public class VisualTip
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public Image TitleImage { get; set; }
        public Font Font { get; set; } = Control.DefaultFont;
    }

    /// <summary>Shows the tip set for a control.</summary>
    public class VisualTipProvider : IDisposable
    {
        private readonly Dictionary<Control, VisualTip> _Tips = new Dictionary<Control, VisualTip>();
        private ToolTip _Shown;
        private Control _ShownOn;

        public VisualTipRenderer Renderer { get; set; }
        public VisualTipDisplayMode DisplayMode { get; set; }
        public bool IsTipDisplayed { get { return _Shown != null; } }

        public void SetVisualTip(Control control, VisualTip tip)
        {
            _Tips[control] = tip;
        }

        public void ShowTip(Control control, VisualTipDisplayOptions options)
        {
            Show(control, null);
        }

        public void ShowTip(Control control, VisualTipDisplayOptions options, Rectangle bounds)
        {
            Show(control, control.PointToClient(bounds.Location));
        }

        public void HideTip()
        {
            if (_Shown == null)
                return;
            if (_ShownOn != null && !_ShownOn.IsDisposed)
                _Shown.Hide(_ShownOn);
            _Shown.Dispose();
            _Shown = null;
            _ShownOn = null;
        }

        private void Show(Control control, Point? at)
        {
            if (!_Tips.TryGetValue(control, out VisualTip tip))
                return;
            if (DisplayMode != VisualTipDisplayMode.MultipleTips)
                HideTip();
            _Shown = new ToolTip { ToolTipTitle = tip.Title, IsBalloon = true };
            _ShownOn = control;
            Point p = at ?? new Point(control.Width / 2, control.Height);
            _Shown.Show(tip.Text ?? string.Empty, control, p);
        }

        public void Dispose()
        {
            HideTip();
        }
    }
}

namespace Skybound.VisualTips.Rendering
{
    public enum VisualTipOfficePreset { XPSilver }
    public enum VisualTipOfficeBackgroundEffect { None }

    public abstract class VisualTipRenderer
    {
    }

    /// <summary>The office look; the stand-in draws the system's balloon tip.</summary>
    public class VisualTipOfficeRenderer : VisualTipRenderer
    {
        public VisualTipOfficePreset Preset { get; set; }
        public VisualTipOfficeBackgroundEffect BackgroundEffect { get; set; }
    }
}
