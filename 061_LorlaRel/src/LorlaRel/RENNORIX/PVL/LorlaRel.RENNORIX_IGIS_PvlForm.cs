using System;
using System.Collections.Generic;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    #region IGIS_PvlForm

    /// <summary>
    /// PVL Form is for GIS purpose only. It is not a standard form interface, but it can be easily mixed with.
    /// </summary>
    public interface IGIS_PvlForm : IGIS_PvlBase
    {
        #region Methods
        /// <summary>
        /// Update GUI after container changed.
        /// </summary>
        void doUpdateGUI();
        /// <summary>
        /// Init button layout.
        /// </summary>
        void doInitButtons();

        /// <summary>
        /// Place buttons and align.
        /// </summary>
        void doPlaceButtons();

        /// <summary>
        /// Update GUI after PPI has been changed.
        /// </summary>
        void doAfterPPIChanged();

        /// <summary>
        /// Create all widgets anew.
        /// </summary>
        void doShowForm();

        /// <summary>
        /// Call DoRedraw of form container
        /// </summary>
        void DoRedraw();

        /// <summary>
        /// Call  DoResize of form container.
        /// </summary>
        void DoResize();

        /// <summary>
        /// Lock a form visibility.
        /// </summary>
        void LockWindow();

        /// <summary>
        /// Unlock a form visibility.
        /// </summary>
        void UnlockWindow();

        /// <summary>
        /// Show a form.
        /// </summary>
        void Show();


        /// <summary>
        /// Show a form.
        /// </summary>
        /// <param name="_free">if true then form will be free after close</param>
        void Show(bool _free);
        
        /// <summary>
        /// Hide a form.
        /// </summary>
        void Hide();
        
        /// <summary>
        /// Destroy all internals.
        /// </summary>
        void FreeForm();        
        
        /// <summary>
        /// Show a form as modal.
        /// </summary>
        /// <returns>
        /// modal result
        /// </returns>
        DRAROVEL_PvlModalResult ShowModal();
        /// <summary>
        /// Show a form as modal.
        /// </summary>
        /// <param name="_proc">callback after form is closed</param>
        /// <param name="_free">if true then a form will be destroyed after modal result</param>
        /// <returns>
        /// modal result
        /// </returns>
        DRAROVEL_PvlModalResult ShowModal(Action<DRAROVEL_PvlModalResult> _proc,
                                      Boolean _free);

        /// <summary>
        /// Close a form.
        /// </summary>
        void Close();

        /// <summary>
        /// Process platform events. Use carefully not to open process queue.
        /// </summary>
        void ProcessMessages();
        #endregion

        #region Properties

        /// <summary>
        /// Name.
        /// </summary>
        String fget_Name();
        /// <summary>
        /// Set name.
        /// </summary>
        /// <param name="_value">name</param>
        void fset_Name(String _value);
        /// <summary>
        /// Caption.
        /// </summary>
        String fget_Caption();
        /// <summary>
        /// Set caption.
        /// </summary>
        /// <param name="_value">caption</param>
        void fset_Caption(String _value);

        /// <summary>
        /// True if form is always on top.
        /// </summary>
        Boolean fget_StayOnTop();
        /// <summary>
        /// Set always on top state.
        /// </summary>
        /// <param name="_value">true if on top</param>
        void fset_StayOnTop(Boolean _value);
        /// <summary>
        /// Form's Left property, in pixels.
        /// </summary>
        Int32 fget_Left();
        /// <summary>
        /// Set form's Left property, in pixels.
        /// </summary>
        /// <param name="_value">left</param>
        void fset_Left(Int32 _value);
        /// <summary>
        /// Form's Top property, in pixels.
        /// </summary>
        Int32 fget_Top();
        /// <summary>
        /// Set form's Top property, in pixels.
        /// </summary>
        /// <param name="_value">top</param>
        void fset_Top(Int32 _value);

        /// <summary>
        /// Client height, in pixels.
        /// </summary>
        Int32 fget_ClientHeight();
        /// <summary>
        /// Set client height, in pixels.
        /// </summary>
        /// <param name="_value">height</param>
        void fset_ClientHeight(Int32 _value);
        /// <summary>
        /// Form's Width property, in pixels.
        /// </summary>
        Int32 fget_Width();
        /// <summary>
        /// Set form's Width property, in pixels.
        /// </summary>
        /// <param name="_value">width</param>
        void fset_Width(Int32 _value);

        /// <summary>
        /// Form's Height property, in pixels.
        /// </summary>
        Int32 fget_Height();
        /// <summary>
        /// Set form's Height property, in pixels.
        /// </summary>
        /// <param name="_value">height</param>
        void fset_Height(Int32 _value);

        /// <summary>
        /// Client width, in pixels.
        /// </summary>
        Int32 fget_ClientWidth();
        /// <summary>
        /// Set client width, in pixels.
        /// </summary>
        /// <param name="_value">width</param>
        void fset_ClientWidth(Int32 _value);

        /// <summary>
        /// Min height, in pixels.
        /// </summary>
        Int32 fget_MinHeight();
        /// <summary>
        /// Set min height, in pixels.
        /// </summary>
        /// <param name="_value">height</param>
        void fset_MinHeight(Int32 _value);

        /// <summary>
        /// Min width, in pixels.
        /// </summary>
        Int32 fget_MinWidth();
        /// <summary>
        /// Set min width, in pixels.
        /// </summary>
        /// <param name="_value">width</param>
        void fset_MinWidth(Int32 _value);

        /// <summary>
        /// True if widnow is right-to-left.
        /// </summary>
        Boolean fget_RightToLeft();

        /// <summary>
        /// Visible property.
        /// </summary>
        Boolean fget_Visible();
        /// <summary>
        /// PPI of the device.
        /// </summary>
        Int32 fget_PPI();

        /// <summary>
        /// Visual scale.
        /// </summary>
        float fget_PPIFix();

        /// <summary>
        /// Common scale for canvas (form and buttons).
        /// </summary>
        float fget_CanvasScale();

        /// <summary>
        /// Form context.
        /// </summary>
        DRAROVEL_PvlContext fget_Context();

        /// <summary>
        /// Border style.
        /// </summary>
        DRAROVEL_PvlBorderStyle fget_BorderStyle();
        /// <summary>
        /// Border icons.
        /// </summary>
        Int32 fget_BorderIcons();

        /// <summary>
        /// Modal result.
        /// </summary>
        DRAROVEL_PvlModalResult fget_ModalResult();
        /// <summary>
        /// Set modal result.
        /// </summary>
        /// <param name="_value">modal result</param>
        void fset_ModalResult(DRAROVEL_PvlModalResult _value);
        #endregion
    }
    #endregion

    #region IGIS_PvlModalForm

    /// <summary>
    /// PVL Modal Form is for GIS purpose only.
    /// </summary>
    public interface IGIS_PvlModalForm : IGIS_PvlForm
    {
        #region Properties

        /// <summary>
        /// OK button.
        /// </summary>
        DRAROVEL_PvlModalButton fget_BtnOK();

        /// <summary>
        /// Cancel button.
        /// </summary>
        DRAROVEL_PvlModalButton fget_BtnCancel();
        /// <summary>
        /// Help button.
        /// </summary>
        DRAROVEL_PvlModalButton fget_BtnHelp();
        /// <summary>
        /// The OnHelp property is provided to respond to Help messages.
        /// If set then help messages are routed to that event instead of default behavior
        /// </summary>
        DRAROVEL_HelpEvent fget_OnHelp();
        /// <summary>
        /// Set help event.
        /// </summary>
        /// <param name="_value">event</param>
        void fset_OnHelp(DRAROVEL_HelpEvent _value);
        #endregion
    }
    #endregion

    #region IGIS_PvlModalWizard

    /// <summary>
    /// PVL Modal Wizard is for GIS purpose only.
    /// </summary>
    public interface IGIS_PvlModalWizard : IGIS_PvlModalForm
    {
        #region Properties

          /// <summary>
          /// Next button.
          /// </summary>
          DRAROVEL_PvlModalButton fget_btnNext();
        /// <summary>
        /// Previous button.
        /// </summary>
        DRAROVEL_PvlModalButton fget_btnPrevious();

        /// <summary>
        /// List of pages.
        /// </summary>
        DRAROVEL_PvlPages fget_Pages();
        #endregion
    }
    #endregion

}
