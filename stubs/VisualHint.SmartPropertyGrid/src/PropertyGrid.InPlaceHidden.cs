// Stand-in for VisualHint's Smart PropertyGrid: the notice that an in-place edit control was hidden.
namespace VisualHint.SmartPropertyGrid
{
    public partial class PropertyGrid
    {
        public delegate void InPlaceCtrlHiddenEventHandler(object sender, InPlaceCtrlVisibleEventArgs e);

        /// <summary>Raised when an in-place edit control is taken away; the sender is the control.</summary>
        public event InPlaceCtrlHiddenEventHandler InPlaceCtrlHidden;

        protected virtual void OnInPlaceCtrlHidden(System.Windows.Forms.Control editor) =>
            InPlaceCtrlHidden?.Invoke(editor, new InPlaceCtrlVisibleEventArgs(null, editor));
    }
}
