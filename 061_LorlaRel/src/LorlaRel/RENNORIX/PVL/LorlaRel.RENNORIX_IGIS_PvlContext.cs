using System;
using System.Collections.Generic;
using LorlaRel.RTL;
using System.Drawing;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.PVL
{
    #region IGIS_PvlContext

    /// <summary>
    /// PVL Context interface.
    /// The Context is the main factory for other PVL objects - it creates other elements on request.
    /// The Context is also a place where PPI and other settings are stored.
    /// Only one instance of Context should exist per application.
    /// </summary>
    public interface IGIS_PvlContext
    {
        /// <summary>
        /// Creates PVL Object from given type.
        /// </summary>
        /// <param name="_parent">parent PVL object</param>
        /// <param name="_name">name of PVL object to be created</param>
        /// <returns>
        /// PVL object
        /// </returns>
        IGIS_PvlBase CreateObject(DRAROVEL_PvlBase _parent,
                                  String _name);
        /// <summary>
        /// Remove an instance of an internal PVL context.
        /// </summary>
        void FreeContext();


        #region Properties

        /// <summary>
        /// Horizontal margin in pixels.
        /// </summary>
        int fget_HMargin();

        /// <summary>
        /// Set horizontal margin in pixels.
        /// </summary>
        /// <param name="_value">margin</param>
        void fset_HMargin(int _value);

        /// <summary>
        /// Vertical margin in pixels.
        /// </summary>
        int fget_VMargin();

        /// <summary>
        /// Set vertical margin in pixels.
        /// </summary>
        /// <param name="_value">margin</param>
        void fset_VMargin(int _value);

        /// <summary>
        /// Horizontal space in pixels.
        /// </summary>
        int fget_HSpace();

        /// <summary>
        /// Vertical space in pixels.
        /// </summary>
        int fget_VSpace();

        /// <summary>
        /// Label space in pixels.
        /// </summary>
        int fget_LSpace();

        /// <summary>
        /// Common scale for canvas.
        /// </summary>
        float fget_CanvasScale();
        /// <summary>
        /// Common device specific fix of PPI.
        /// </summary>
        float fget_PPIFix();
        /// <summary>
        /// Common PPI for forms.
        /// </summary>
        int fget_PPI();
        #endregion

        #region Methods

        /// <summary>
        /// Return a size of the client area in pixels.
        /// </summary>
        /// <returns>
        /// Size in pixels
        /// </returns>
        int ClientWidth();

        /// <summary>
        /// Return a list of available font names. Platform dependent.
        /// </summary>
        /// <returns>
        /// List of font names
        /// </returns>
        TStringList GetAllFonts();
        #endregion

        #region Internal Use

        #endregion
    }

    #endregion
}
