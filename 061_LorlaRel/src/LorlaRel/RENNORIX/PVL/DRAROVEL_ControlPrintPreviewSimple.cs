/*
 * Adapts a WinForms simple print-preview form to the preview control base. The form is created in
 * the constructor and kept in oForm, and the viewer accessors and every Preview overload forward
 * to it. The overloads differ only in which arguments they fill in: a missing print manager
 * becomes null, a missing custom page becomes an empty string, and a missing scale becomes a local
 * starting at 0. doDestroy releases the form before the base teardown.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Design;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Object encapsulate a specific usage of a PrintPreviewSimple Form component.
    /// </summary>
    [System.Serializable]
    public class DRAROVEL_ControlPrintPreviewSimple : DRAROVEL_PvlControlPrintPreviewSimple
    {

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_context">Context</param>
        /// <param name="_self">Control object</param>
        public DRAROVEL_ControlPrintPreviewSimple(
            DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self
        )
        : base(_context, _self)
        {
            oForm = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple();
        }

    #region DRAROVEL_PvlPrintPreviewSimple
        /// <inheritdoc/>
        protected internal override IGIS_Viewer fget_GIS_Viewer()
        {
            // The viewer is stored on the form, not here, so this getter and the setter below read
            // and write the same value.
            return (oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).GIS_Viewer;
        }

        /// <inheritdoc/>
        protected internal override void fset_GIS_Viewer(IGIS_Viewer _GIS)
        {
            (oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).GIS_Viewer = _GIS;
        }

        /// <inheritdoc/>
        public override void Preview()
        {
            // The scale starts at 0 and is passed by reference, but any value the form writes back
            // is dropped when this method returns.
            double scale = 0;
            (oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview(null, "", ref  scale);
        }

        /// <inheritdoc/>
        public override void Preview(ref double _scale)
        {
            (oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview(null, "", ref _scale);
        }

        /// <inheritdoc/>
        public override void Preview(DRAROVEL_PrintManagerAbstract _printManager)
        {
            // As in the parameterless overload, the scale written back by the form is not visible
            // to the caller.
            double scale = 0;
            (oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview(_printManager, "", ref  scale);
        }

        /// <inheritdoc/>
        public override void Preview(DRAROVEL_PrintManagerAbstract _printManager, ref double _scale)
        {
            (oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview(_printManager, "", ref _scale);
        }

        /// <inheritdoc/>
        public override void Preview(DRAROVEL_PrintManagerAbstract _printManager, string _customPage, ref double _scale)
        {
            (oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview(_printManager, _customPage, ref _scale);
        }

        /// <inheritdoc/>
        protected internal override void doDestroy()
        {
          object frm = oForm;
          // The field goes through a local because it is passed by reference; the local's value
          // after FreeObject is stored back before the base teardown.
          LorlaRel.RTL.__Global.FreeObject( ref frm );
          oForm = frm;
          base.doDestroy();
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass  GetMetaClass()
        {
          // Shared singleton; no per-instance meta-object is created.
          return MetaClass.Instance;
        }

        /// <summary>
        /// Shared meta-object.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlControlPrintPreviewSimple.MetaClass
        {
            /// <summary>
            /// Default object.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Constructor
            /// </summary>
            protected internal MetaClass()
            {
            }


            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_ControlPrintPreviewSimple);
            }

            /// <inheritdoc/>
            public override object @new(DRAROVEL_PvlContext _context,
                                        DRAROVEL_PvlSystemForm _self)
            {
                // Factory used through the meta-object; each call creates a new wrapper and with
                // it a new preview form.
                return new DRAROVEL_ControlPrintPreviewSimple(_context, _self);
            }

        }

    #endregion DRAROVEL_PvlPrintPreviewSimple

    }
}
