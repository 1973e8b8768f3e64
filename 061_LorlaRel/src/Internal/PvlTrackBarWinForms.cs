/*
 * Wraps a Windows Forms TrackBar behind IGIS_PvlTrackBar. Minimum, Maximum and Position are read
 * and written straight on the native control that doCreate creates. Change notification runs from
 * the TrackBar's ValueChanged event to doValueChanged, then to doChange, which calls the stored
 * FOnChange delegate. As a result, both user dragging and Position assignments that alter the
 * value reach the handler. Explicit interface members forward to the protected internal methods,
 * and the nested MetaClass singleton creates instances for a context and parent.
 */
using System;
using LorlaRel.RENNORIX;

namespace Internal
{
    using LorlaRel.RENNORIX.PVL;
    internal class PvlTrackBarWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, IGIS_PvlTrackBar
    {
        /// <summary>
        /// Handler stored by fset_OnChange; while it is null, value changes are not reported.
        /// </summary>
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent FOnChange;
        /// <summary>
        /// Tick marks are hidden. The ValueChanged subscription made here is the only route by
        /// which doChange gets called in this class.
        /// </summary>
        protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context)
        {
           oControl = new System.Windows.Forms.TrackBar();
           (oControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
           #pragma warning disable 618
           (oControl as System.Windows.Forms.TrackBar).TickStyle = System.Windows.Forms.TickStyle.None;
           (oControl as System.Windows.Forms.TrackBar).ValueChanged += new System.EventHandler(doValueChanged);
           #pragma warning restore 618
        }
        protected internal int fget_Minimum()
        {
            int result = (oControl as System.Windows.Forms.TrackBar).Minimum;
            return result;
        }
        int IGIS_PvlTrackBar.fget_Minimum(
        )
        {
            return fget_Minimum();
        }
        /// <summary>
        /// If the new minimum exceeds Maximum, the TrackBar raises Maximum to match and moves Value
        /// into range, which can fire ValueChanged and so FOnChange.
        /// </summary>
        protected internal void fset_Minimum(
           int _value
        )
        {
           (oControl as System.Windows.Forms.TrackBar).Minimum = _value;
        }
        void IGIS_PvlTrackBar.fset_Minimum(
            int value
        )
        {
            fset_Minimum(value);
        }
        protected internal int fget_Maximum()
        {
            int result = (oControl as System.Windows.Forms.TrackBar).Maximum;
            return result;
        }
        int IGIS_PvlTrackBar.fget_Maximum(
        )
        {
            return fget_Maximum();
        }
        /// <summary>
        /// Mirrors fset_Minimum: a maximum below Minimum lowers Minimum to match, and Value is
        /// clamped into the new range, possibly firing ValueChanged.
        /// </summary>
        protected internal void fset_Maximum(
           int _value
        )
        {
           (oControl as System.Windows.Forms.TrackBar).Maximum = _value;
        }
        void IGIS_PvlTrackBar.fset_Maximum(
            int value
        )
        {
            fset_Maximum(value);
        }
        protected internal int fget_Position()
        {
            int result = (oControl as System.Windows.Forms.TrackBar).Value;
            return result;
        }
        int IGIS_PvlTrackBar.fget_Position(
        )
        {
            return fget_Position();
        }
        /// <summary>
        /// Value must lie within Minimum..Maximum or the TrackBar throws, so set the range first.
        /// For example, with a range of 0..10, Position 15 throws, while Position 7 fires
        /// ValueChanged and then FOnChange if the old value differed.
        /// </summary>
        protected internal void fset_Position(
           int _value
        )
        {
           (oControl as System.Windows.Forms.TrackBar).Value = _value;
        }
        void IGIS_PvlTrackBar.fset_Position(
            int value
        )
        {
            fset_Position(value);
        }
        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnChange()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = FOnChange;
            return result;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent IGIS_PvlTrackBar.fget_OnChange(
        )
        {
            return fget_OnChange();
        }
        protected internal void fset_OnChange(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
        )
        {
           FOnChange = _value;
        }
        void IGIS_PvlTrackBar.fset_OnChange(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value
        )
        {
            fset_OnChange(value);
        }
        /// <summary>
        /// Virtual hook for subclasses. The handler receives this wrapper's Parent() as its
        /// argument, not the native control or the event sender.
        /// </summary>
        internal virtual void doChange(
           object _sender
        )
        {
           PvlTrackBarWinForms _this = this;
           if (FOnChange != null)
               FOnChange(_this.Parent());
        }
        /// <summary>
        /// Adapts the native EventHandler signature to doChange and drops the event arguments.
        /// </summary>
        internal void doValueChanged(
            object sender,
            System.EventArgs e
        )
        {
            doChange( (object)oParent as object );
        }
        public override void SetFocus()
        {
           (oControl as System.Windows.Forms.TrackBar).Focus();
        }
        /// <summary>
        /// Returns the shared singleton, so all track bars report one metaclass object.
        /// </summary>
        public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
        return Internal.PvlTrackBarWinForms.MetaClass.Instance;
        }
        public PvlTrackBarWinForms(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
            )
            : base(_context,_parent)
        { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }}
        public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
        {
            public static readonly Internal.PvlTrackBarWinForms.MetaClass Instance;
            protected internal MetaClass() { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }}
            static MetaClass() { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }
            Instance = new Internal.PvlTrackBarWinForms.MetaClass( ); }
            public override Type ActualType( ) { return typeof( Internal.PvlTrackBarWinForms ); }
            public override object @new(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
            )
            { return new Internal.PvlTrackBarWinForms( _context, _parent); }
        }
    }
}
