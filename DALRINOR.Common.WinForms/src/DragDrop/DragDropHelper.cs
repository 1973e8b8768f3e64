using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms.DragDrop
{
    /// <summary>Asks the owner for the data (and the allowed effects) of a drag at a point of the control.</summary>
    public delegate void DragDropDataRequestEventHandler(DragDropDataRequestEventArgs e);

    /// <summary>The point of the control (client coordinates) and the data and effects the owner gives for it.</summary>
    public class DragDropDataRequestEventArgs : EventArgs
    {
        public DragDropDataRequestEventArgs(int x, int y, object data, DragDropEffects effects)
        {
            X = x;
            Y = y;
            Data = data;
            DragDropEffects = effects;
        }

        public int X { get; }
        public int Y { get; }

        /// <summary>What is dragged; left null, no drag starts.</summary>
        public object Data { get; set; }

        public DragDropEffects DragDropEffects { get; set; }
    }

    /// <summary>
    /// Starts drag and drop from a control: pressing the mouse button asks for the data under the pointer
    /// (MouseDownDataRequest); once the pointer has moved past the system drag size (or at once, when
    /// startOnMouseDown is set) DragStartDataRequest settles data and effects and the drag begins.
    /// </summary>
    public class DragDropHelper : IDisposable
    {
        private Control _Control;
        private readonly MouseButtons _Button;
        private readonly bool _StartOnMouseDown;
        private object _PendingData;
        private Rectangle _DragBox = Rectangle.Empty;

        public DragDropHelper(Control control, MouseButtons button, bool startOnMouseDown)
        {
            _Control = control ?? throw new ArgumentNullException(nameof(control));
            _Button = button;
            _StartOnMouseDown = startOnMouseDown;
            _Control.MouseDown += Control_MouseDown;
            _Control.MouseMove += Control_MouseMove;
            _Control.MouseUp += Control_MouseUp;
        }

        public bool Enabled { get; set; } = true;

        public event DragDropDataRequestEventHandler MouseDownDataRequest;
        public event DragDropDataRequestEventHandler DragStartDataRequest;

        private void Control_MouseDown(object sender, MouseEventArgs e)
        {
            _PendingData = null;
            if (!Enabled || (e.Button & _Button) == 0) return;
            var request = new DragDropDataRequestEventArgs(e.X, e.Y, null, DragDropEffects.None);
            MouseDownDataRequest?.Invoke(request);
            if (request.Data == null) return;
            _PendingData = request.Data;
            var size = SystemInformation.DragSize;
            _DragBox = new Rectangle(e.X - size.Width / 2, e.Y - size.Height / 2, size.Width, size.Height);
            if (_StartOnMouseDown) StartDrag(e.X, e.Y);
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
            if (_PendingData != null && (e.Button & _Button) != 0 && !_DragBox.Contains(e.X, e.Y))
            {
                StartDrag(e.X, e.Y);
            }
        }

        private void Control_MouseUp(object sender, MouseEventArgs e)
        {
            _PendingData = null;
        }

        private void StartDrag(int x, int y)
        {
            var request = new DragDropDataRequestEventArgs(x, y, _PendingData, DragDropEffects.Copy | DragDropEffects.Move);
            _PendingData = null;
            DragStartDataRequest?.Invoke(request);
            if (request.Data != null && request.DragDropEffects != DragDropEffects.None)
            {
                _Control.DoDragDrop(request.Data, request.DragDropEffects);
            }
        }

        public void Dispose()
        {
            if (_Control == null) return;
            _Control.MouseDown -= Control_MouseDown;
            _Control.MouseMove -= Control_MouseMove;
            _Control.MouseUp -= Control_MouseUp;
            _Control = null;
        }
    }
}
