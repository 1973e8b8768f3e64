using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using C1.Chart;

namespace C1.Win.Chart
{
    /// <summary>
    /// Render engine of the DirectX render mode. Stand-in for the hardware renderer: the chart is drawn with
    /// GDI+ into an off-screen bitmap of the control's size, which FinalizeRendering copies to the control
    /// in one step.
    /// </summary>
    internal class BufferedRenderEngine : GdiRenderEngine
    {
        readonly Control _control;
        Bitmap _buffer;
        Graphics _bufferGraphics;

        public BufferedRenderEngine(Control control)
        {
            _control = control;
        }

        /// <summary>
        /// Starts a frame: makes the buffer fit the control and, when asked, clears it with the back color.
        /// </summary>
        public void InitRendering(bool clear, Color backColor)
        {
            int w = Math.Max(1, _control.ClientSize.Width), h = Math.Max(1, _control.ClientSize.Height);
            if (_buffer == null || _buffer.Width != w || _buffer.Height != h)
            {
                ReleaseBuffer();
                _buffer = new Bitmap(w, h);
                _bufferGraphics = Graphics.FromImage(_buffer);
            }
            if (clear)
            {
                _bufferGraphics.Clear(backColor.A == 0 ? SystemColors.Control : backColor);
            }
            SetGraphics(_bufferGraphics);
        }

        /// <summary>
        /// Ends a frame: copies the buffer to the control.
        /// </summary>
        public void FinalizeRendering()
        {
            if (_buffer == null || !_control.IsHandleCreated)
            {
                return;
            }
            using (var g = _control.CreateGraphics())
            {
                g.DrawImageUnscaled(_buffer, 0, 0);
            }
        }

        public void SetSmoothing(bool smooth)
        {
            if (_bufferGraphics != null)
            {
                _bufferGraphics.SmoothingMode = smooth ? SmoothingMode.AntiAlias : SmoothingMode.None;
            }
        }

        void ReleaseBuffer()
        {
            _bufferGraphics?.Dispose();
            _buffer?.Dispose();
            _bufferGraphics = null;
            _buffer = null;
        }

        public new void Dispose()
        {
            ReleaseBuffer();
            base.Dispose();
        }
    }

    /// <summary>
    /// Draws a control's background image through a render engine, laid out as the control's
    /// BackgroundImageLayout says.
    /// </summary>
    internal static class BackgroundImagePainter
    {
        public static void DrawImageLayout(IRenderEngine engine, Image image, int w, int h, ImageLayout layout)
        {
            if (image == null || w <= 0 || h <= 0)
            {
                return;
            }
            int iw = image.Width, ih = image.Height;
            switch (layout)
            {
                case ImageLayout.None:
                    engine.DrawImage(image, 0, 0, iw, ih);
                    break;
                case ImageLayout.Center:
                    engine.DrawImage(image, 0.5 * (w - iw), 0.5 * (h - ih), iw, ih);
                    break;
                case ImageLayout.Stretch:
                    engine.DrawImage(image, 0, 0, w, h);
                    break;
                case ImageLayout.Zoom:
                    double k = Math.Min((double)w / iw, (double)h / ih);
                    engine.DrawImage(image, 0.5 * (w - iw * k), 0.5 * (h - ih * k), iw * k, ih * k);
                    break;
                default:
                    for (int y = 0; y < h; y += ih)
                    {
                        for (int x = 0; x < w; x += iw)
                        {
                            engine.DrawImage(image, x, y, iw, ih);
                        }
                    }
                    break;
            }
        }
    }
}

namespace C1.Win.Chart.Interaction
{
    /// <summary>
    /// A behavior added to a chart's Behaviors: it is attached to the chart and detached from it.
    /// </summary>
    public interface IBehavior
    {
        FlexChart Chart { get; set; }
        void OnAttach();
        void OnDetach();
    }
}
