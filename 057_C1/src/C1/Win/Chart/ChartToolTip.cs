using System.ComponentModel;
using System.Windows.Forms;
using C1.Chart;
using C1.Win.Chart.Localization;
using System.Drawing;

namespace C1.Win.Chart
{
    /// <summary>
    /// Show the tooltip when mouse moves on a data point.
    /// </summary>
    [ToolboxItem(false)]
    public class ChartToolTip : ToolTip
    {
        private Size _size;
        private Point _location;
        private Timer _timerShow;
        private Timer _timerHide;
        private FlexChartBase _chart;
        private string _pendingText = "";

        /// <summary>
        /// Initializes a new instance of the ChartToolTip class.
        /// </summary>
        internal ChartToolTip(FlexChartBase chart)
        {
            _chart = chart;
            Popup += OnPopup;
        }

        /// <summary>
        /// Timers are created on first delayed show only, so a tooltip left at the default delays
        /// never allocates them.
        /// </summary>
        private void EnsureTimers()
        {
            if (_timerShow == null)
            {
                _timerShow = new Timer();
                _timerShow.Tick += (s, e) =>
                {
                    // Both timers stop before showing so a pending hide from the previous tip
                    // cannot close the new one early.
                    _timerHide.Stop();
                    _timerShow.Stop();
                    Show(_pendingText, _chart, _location.X, _location.Y);
                    // The hide timer takes AutoPopDelay at every show, so a change to that delay
                    // applies from the next popup.
                    _timerHide.Interval = AutoPopDelay;
                    _timerHide.Start();
                };
            }
            if (_timerHide == null)
            {
                _timerHide = new Timer();
                _timerHide.Tick += (s, e) =>
                {
                    _timerHide.Stop();
                    HideTip();
                };
            }
        }

        /// <summary>
        /// The measured popup size is stored so Rect can cover the visible tip.
        /// </summary>
        private void OnPopup(object sender, PopupEventArgs e)
        {
            _size = e.ToolTipSize;
        }

        /// <summary>
        ///  Gets or sets the string that is displayed in the chart tooltip.
        /// </summary>
        [C1Description("ChartToolTip.Content", "Gets or sets the content of chart tooltip.")]
        public string Content { get; set; } = "";

        internal void ShowAt(string text, int x, int y)
        {
            _location.X = x;
            _location.Y = y;
            // With every delay at its ToolTip default, the built-in show is used and the custom
            // timers stay unused.
            if (HasDefaultDelays)
            {
                Show(text, _chart, x, y);
                return;
            }
            EnsureTimers();
            _pendingText = text;
            // A running hide timer means a tip is still up, so the shorter ReshowDelay applies
            // when moving to another point instead of InitialDelay.
            _timerShow.Interval = _timerHide.Enabled ? ReshowDelay : InitialDelay;
            _timerShow.Start();
        }

        internal void HideTip()
        {
            // The show timer can still be null when no delayed show has happened yet, so it is
            // stopped through a null check.
            _timerShow?.Stop();
            Hide(_chart);
        }

        internal Rectangle Rect
        {
            get
            {
                // The rectangle grows by one pixel on each side; e.g. a tip at (10,20) sized 50x16
                // gives (9,19,52,18).
                return new Rectangle(_location.X - 1, _location.Y - 1, _size.Width + 2, _size.Height + 2);
            }
        }

        private bool HasDefaultDelays
        {
            get
            {
                // These are the ToolTip defaults; changing any one of them switches ShowAt to the
                // timer-driven path.
                return AutomaticDelay == 500 && InitialDelay == 500 && AutoPopDelay == 5000 && ReshowDelay == 100;
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the tooltip and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Timers are released before the base so no Tick fires on a disposed tooltip.
            if (_timerShow != null)
            {
                _timerShow.Stop();
                _timerShow.Dispose();
                _timerShow = null;
            }
            if (_timerHide != null)
            {
                _timerHide.Stop();
                _timerHide.Dispose();
                _timerHide = null;
            }
            base.Dispose(disposing);
        }
    }
}
