namespace LorlaRel.RENNORIX {

  /// <summary>
  /// Set of events and properties required for viewer communication with the window.
  /// </summary>
  public interface IGIS_ViewerParent {
    #region public method only

    /// <summary>
    /// Link viewer with window.
    /// </summary>
    /// <param name="_viewer">viewer</param>
    object SetViewer(object _viewer);

    /// <summary>
    /// Retrun linked viewer.
    /// </summary>
    /// <returns>
    ///   a viewer
    /// </returns>
    object GetViewer();
    #endregion

    #region viewer to control events only

    /// <summary>
    /// Request window close.
    /// </summary>
    void ControlClose(
    );

    /// <summary>
    /// Draw texture on 3D surface.
    /// </summary>
    /// <param name="_bmp">
    ///   bitmap object
    /// </param>
    /// <param name="_extent">
    ///   extent of the provided texture
    /// </param>
    /// <param name="_ppi">
    ///   texture ppi
    /// </param>
    /// <remarks>
    ///   Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    void ControlDrawTexture(
       object        _bmp ,
       DRAROVEL_Extent   _extent ,
       int           _ppi
    );

    /// <summary>
    /// Draw texture on 3D surface.
    /// </summary>
    /// <param name="_bmp">
    ///   bitmap object
    /// </param>
    /// <param name="_layer">
    ///   source layer
    /// </param>
    /// <param name="_extent">
    ///   extent of the provided texture
    /// </param>
    /// <param name="_ppi">
    ///   texture ppi
    /// </param>
    /// <remarks>
    ///   Read Debug for RENNORIX Developers before using from RENNORIX!
    /// </remarks>
    void ControlDrawTexture(
       object              _bmp ,
       DRAROVEL_LayerAbstract  _layer ,
       DRAROVEL_Extent         _extent ,
       int                 _ppi
    );
    #endregion

    #region control properties events only

    /// <summary>
    /// Return current renderer.
    /// </summary>
    /// <returns>
    ///   GUI renderer object
    /// </returns>
    object ControlRenderer(
    );

    /// <summary>
    /// Flash control.
    /// </summary>
    /// <param name="_times">
    ///   number of times to flash
    /// </param>
    /// <param name="_delay">
    ///   delay in milliseconds between each flash
    /// </param>
    void ControlFlash(
       int _times ,
       int _delay
    );

    /// <summary>
    /// Return system PPI.
    /// </summary>
    /// <returns>
    ///   PPI
    /// </returns>
    int ControlSystemPPI(
    );

    /// <summary>
    /// Return internal PPI.
    /// </summary>
    /// <returns>
    ///   PPI
    /// </returns>
    int ControlPPI(
    );

    /// <summary>
    /// Return canvas scale.
    /// </summary>
    /// <returns>
    ///   scale
    /// </returns>
    float ControlCanvasScale(
    );

    /// <summary>
    /// Return WorkingCanvas width.
    /// </summary>
    /// <returns>
    ///   width
    /// </returns>
    int ControlCanvasWidth(
    );

    /// <summary>
    /// Return WorkingCanvas Height.
    /// </summary>
    /// <returns>
    ///   height
    /// </returns>
    int ControlCanvasHeight(
    );

    /// <summary>
    /// Repaint a control.
    /// </summary>
    void ControlRepaint(
    );
    #endregion

    #region control methods events only

    /// <summary>
    /// Give a chance for control to process events.
    /// </summary>
    void ControlProcessMessages(
    );

    /// <summary>
    /// Viewer Request to synchronize bitmap and context with Control.
    /// BoundsEvent will be called until DRAROVEL_Viewer.UpdatePending
    /// renders DRAROVEL_Viewer.UpdatePending=False.
    /// </summary>
    /// <param name="_interrupt">
    ///   interrupt method the moment redraw is not more needed.
    /// </param>
    /// <returns>
    ///   Returns True if synchronization executed properly.
    /// </returns>
    bool ControlUpdateSynchronize(
       bool _interrupt
    );

    /// <summary>
    /// Viewer Request to redraw entire Map.
    /// Requests to clear all internal cached data.
    /// Calls UpdateTopmost.
    /// Called where mandatory but NOT by UpdateSynchronize.
    /// </summary>
    void ControlUpdateWholeMap(
    );

    /// <summary>
    /// Viewer Request to redraw Map background.
    /// Called where mandatory but NOT by UpdateSynchronize.
    /// </summary>
    void ControlUpdateBasemap(
    );

    /// <summary>
    /// Viewer Request to redraw entire Map in progressive mode.
    /// Requests to clear all internal cached data.
    /// Calls UpdateTopmost.
    /// Called where mandatory but NOT by UpdateSynchronize.
    /// </summary>
    void ControlUpdateProgressive(
    );

    /// <summary>
    /// Viewer Request to redraw Map in progressive mode.
    /// Called where mandatory but NOT by UpdateSynchronize.
    /// </summary>
    void ControlUpdateTopmost(
    );

    /// <summary>
    /// Viewer Request to redraw selected layers.
    /// Called where mandatory but NOT by UpdateSynchronize.
    /// </summary>
    void ControlUpdateSelection(
    );

    /// <summary>
    /// Viewer Request to redraw editor.
    /// </summary>
    /// <param name="_final">
    ///   if True then editor state will be Final
    /// </param>
    void ControlUpdateEditor(
       bool _final
    );

    /// <summary>
    /// Show hourglass.
    /// </summary>
    void ControlHourglassShow(
    );

    /// <summary>
    /// Hide hourglass.
    /// </summary>
    void ControlHourglassHide(
    );

    /// <summary>
    /// Shake hourglass.
    /// </summary>
    bool ControlHourglassShake(
    );

    /// <summary>
    /// Set 3D mode.
    /// </summary>
    /// <param name="_mode">
    ///   new mode
    /// </param>
    void ControlSet3DMode(
       DRAROVEL_Viewer3DMode _mode
    );

    /// <summary>
    /// Raise event.
    /// </summary>
    /// <param name="_sender">
    /// event sender
    /// </param>
    void ControlRaiseEditorChangeEvent(
        object _sender
    );

    /// <summary>
    /// Invoke background thread to update the viewport.
    /// </summary>
    /// <param name="_dx">
    /// Delata between new current visible extend center and and the DEM extent center
    /// </param>
    /// <param name="_dy">
    /// Delata between new current visible extend center and and the DEM extent center
    /// </param>
    void ControlAutoCenterViewport(
        double _dx,
        double _dy
        );

    /// <summary>
    /// Forces extent change procedure.
    /// </summary>
    void ControlExtentChanged(
    );
    #endregion
  }
}
