/*
 * Keeps a map view over an ordered list of layers and turns map coordinates into screen
 * coordinates and back, using an extent, a zoom in pixels per map unit, a viewport offset and an
 * optional rotation. It also opens, closes and saves projects through config objects, and draws
 * layers through a renderer in several modes. Each property is a protected fget_/fset_ method, an
 * explicit IGIS_Viewer implementation that forwards to it, and a public property that calls it.
 * Lock and Unlock hold back repaint requests until the outermost Unlock. BusyPrepare and
 * BusyRelease, and HourglassPrepare and HourglassRelease, must be called in pairs because each
 * pair pushes and pops a counter or stack.
 */
#pragma warning disable 1587

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Xml.Serialization;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// <inheritdoc cref="T:LorlaRel.RENNORIX.IGIS_Viewer"/>
    /// </summary>
    [ToolboxItem(false)]
    public partial class DRAROVEL_Viewer : DRAROVEL_UncountedInterfacedObject, IGIS_Viewer, IDisposable
    {

//#region Fields

      internal DRAROVEL_ViewerRef viewerRef;
      /// <summary>
      /// Parent control that supplies canvas size, PPI, canvas scale and the repaint calls;
      /// ReParent swaps it and resets the cached PPI.
      /// </summary>
      internal IGIS_ViewerParent oParent;
      internal string FCopyright;
      /// <summary>
      /// Nesting depth of BeginPaintInternal and EndPaintInternal; while it is above zero InPaint
      /// is true and VisibleExtent returns the snapshot in FFullDrawExtent.
      /// </summary>
      internal int iPaintLevel;
      /// <summary>
      /// Stack of busy entries pushed by BusyPrepare and popped by BusyRelease; the key is the text
      /// and the value is the mode 0, 1 or 2 that getBusyState reads from the top entry.
      /// </summary>
      internal DRAROVEL_KeyValueList<string, int> busyList;
      /// <summary>
      /// When nonzero, ScaleAsFloat returns this value at once and does no measuring.
      /// </summary>
      internal double FTemporaryScaleInternal;
      /// <summary>
      /// NoWorld means unused; otherwise Draw tests non-pixel layers against it instead of
      /// VisibleExtent, and Reposition leaves the label area alone.
      /// </summary>
      internal DRAROVEL_Extent FTemporaryVisibleExtent;
      internal bool FRestrictedDrag;
      /// <summary>
      /// Never negative, because the setter turns any value below one into 0; doCreate starts it at
      /// 700.
      /// </summary>
      internal int FDelayedUpdate;
      /// <summary>
      /// Milliseconds between ControlUpdateProgressive calls made from HourglassShake; 0 turns
      /// those calls off, and the setter clamps negatives to 0.
      /// </summary>
      internal int FProgressiveUpdate;
      /// <summary>
      /// FIncrementalPaint and FTiledPaint are never both true after a setter call, because turning
      /// either on clears the other.
      /// </summary>
      internal bool FIncrementalPaint;
      internal bool FTiledPaint;
      /// <summary>
      /// Lock nesting level plus the repaint requests that arrived while locked; Unlock turns them
      /// into one parent update.
      /// </summary>
      internal T_Locked lockState;
      internal DRAROVEL_Editor oEditor;
      internal DRAROVEL_LabelsAreaAbstract FLabelsReg;
      internal string FProjectName;
      internal DRAROVEL_Config FProjectFile;
      /// <summary>
      /// Created as an owning list in doCreate, so Clear and removal free the layers; index 0 is
      /// drawn first and searched last by Locate.
      /// </summary>
      internal TObjectList<DRAROVEL_LayerAbstract> FItems;
      /// <summary>
      /// Offset in map units between the extent origin and the screen origin; X is added to
      /// Extent.XMin and Y is subtracted from Extent.YMax in every conversion.
      /// </summary>
      internal DRAROVEL_Point FViewport;
      internal bool FAutoStyle;
      internal DRAROVEL_Point FCenter;
      /// <summary>
      /// Union of the layers' projected extents clipped to FRestrictedExtent, or NoWorld when there
      /// is none; RecalcExtent rebuilds it.
      /// </summary>
      internal DRAROVEL_Extent FExtent;
      /// <summary>
      /// Last measured ScaleAsFloat, refreshed by Reposition; fset_ScaleAsFloat compares the target
      /// value with it.
      /// </summary>
      internal double FScale;
      /// <summary>
      /// Visible extent taken by BeginPaintInternal, so all layers in one paint pass see the same
      /// extent.
      /// </summary>
      internal DRAROVEL_Extent FFullDrawExtent;
      /// <summary>
      /// Percentage from -50 to 50; a positive value pads the extent and a negative value pads the
      /// canvas, as in computeBigExtent and FullExtentZoom.
      /// </summary>
      internal int FBigExtentMargin;
      internal bool FKeepScale;
      internal int FOverlappedExtentMargin;
      /// <summary>
      /// Bounds that FExtent is clipped to; the setter adds one pixel of padding and doCreate
      /// starts it at the whole world.
      /// </summary>
      internal DRAROVEL_Extent FRestrictedExtent;
      /// <summary>
      /// Angle used by the rotate and unrotate helpers through the cached sines and cosines set in
      /// fset_RotationAngle.
      /// </summary>
      internal double FRotationAngle;
      internal DRAROVEL_Point FRotationPoint;
      /// <summary>
      /// Pixels per map unit: MapToScreen multiplies map distances by it, and ScreenToMap divides
      /// pixel offsets by it.
      /// </summary>
      internal double FZoom;
      internal IGIS_Viewer FMasterViewer;
      internal DRAROVEL_Color FColor;
      /// <summary>
      /// 0 means use the system PPI; the setter clamps negatives to 0.
      /// </summary>
      internal int FCustomPPI;
      /// <summary>
      /// Cached base PPI, with 0 meaning not yet computed; fset_CustomPPI, ReParent and ResetPPI
      /// clear it so fget_PPI computes it again.
      /// </summary>
      internal int iPPI;
      /// <summary>
      /// Kept at 1 or more by the setter; doCreate starts it at 100.
      /// </summary>
      internal int FFontScale;
      internal int FSelectionWidth;
      internal bool FSelectionOutlineOnly;
      internal DRAROVEL_Color FSelectionGisColor;
      internal int FSelectionTransparency;
      internal DRAROVEL_CSCoordinateSystem FCS;
      internal bool FUseAnimations;
      internal bool FUseRTree;
      internal IGIS_HierarchyManager FHierarchy;
      internal DRAROVEL_MultiUser FMultiUserMode;
      internal TStringList FCustomData;

      /// <summary>
      /// Set by layer and CS changes and cleared by open and save; MustSave reads it.
      /// </summary>
      internal bool bModified;

      /// <summary>
      /// Set once at the start of doDestroy; it makes the invalidate, hourglass and busy-release
      /// methods return early and changes what Close does.
      /// </summary>
      internal bool bUponDestroy;

      /// <summary>
      /// True only inside fset_ScaleAsFloat, so the repeated Zoom changes there do not raise zoom
      /// and visible-extent events from Reposition.
      /// </summary>
      internal bool bUponScale;

      internal int iReserved;

      /// <summary>
      /// Temporary folder left by a project import; Close deletes it and clears this field.
      /// </summary>
      internal string fLastProjectImportDir;

      internal bool bReserved;

      /// <summary>
      /// Controls registered through Subscribe; NotifySubscribers calls each of them in order.
      /// </summary>
      protected internal TListEx lstSubscribers;
      /// <summary>
      /// Zoom and visible extent at the last change event, used by Reposition to tell whether a new
      /// event is due.
      /// </summary>
      protected internal T_lastPaint lastPaint;
      /// <summary>
      /// Background color before a project was opened; Close puts it back unless it is
      /// DRAROVEL_Color.None.
      /// </summary>
      protected internal DRAROVEL_Color oldColor;
      protected internal DRAROVEL_Point originalViewport;
      /// <summary>
      /// rotateSin and rotateCos come from the negated angle and unrotateSin and unrotateCos from
      /// the positive angle, so the two helpers undo each other around FRotationPoint.
      /// </summary>
      protected internal double rotateSin;
      protected internal double rotateCos;
      protected internal double unrotateSin;
      protected internal double unrotateCos;
      /// <summary>
      /// Nesting count of save operations; MustSave returns false while it is above zero.
      /// </summary>
      protected internal int iUponSave;
      /// <summary>
      /// True while OpenEx runs, which makes SynchronizePaint return true, so nested Add and
      /// FullExtent calls go ahead.
      /// </summary>
      protected internal bool bUponOpen;
      /// <summary>
      /// Allows SaveProject to move a .ttkgp project to .ttkproject; Open sets it and SaveProjectAs
      /// clears it.
      /// </summary>
      protected internal bool bUpgradable;
      /// <summary>
      /// Nesting count of HourglassPrepare calls; only the outermost prepare and release change the
      /// timers and the visible cursor.
      /// </summary>
      protected internal int hourglassState;
      protected internal bool hourglassVisible;
      /// <summary>
      /// Tick of the last hourglass shake, or of the outermost prepare; HourglassShake does its
      /// work only after 500 ms have passed since it.
      /// </summary>
      protected internal long hourglassInterval;
      /// <summary>
      /// Tick of the last progressive update, compared against FProgressiveUpdate.
      /// </summary>
      protected internal long hourglassProgressive;
      protected internal bool hourglassInterrupted;
      /// <summary>
      /// Set by Interrupt and cleared at the start of Draw; Interrupted returns it.
      /// </summary>
      protected internal bool asapInterrupted;
      /// <summary>
      /// Color and IncrementalPaint saved by ReadConfig before the project values replace them;
      /// Close restores them when Modified is set.
      /// </summary>
      protected internal T_oldProperties oldProperties;
      protected internal bool bPaintTexture;
      /// <summary>
      /// Hash of persistent layers and hierarchy taken after opening or saving; MustSave compares
      /// the current hash with it.
      /// </summary>
      protected internal long iLastHash;

//#endregion Fields
//#region Events

      /// <summary>
      ///   Repaint event exception handler.
      /// </summary>
      protected internal DRAROVEL_PaintExceptionEvent FOnPaintException ;

      /// <summary>
      ///   onExtent event handler.
      /// </summary>
      protected internal EventHandler FOnExtentChange ;

      /// <summary>
      ///   onVisibleExtent event handler.
      /// </summary>
      protected internal EventHandler FOnVisibleExtentChange ;

      /// <summary>
      ///   onZoom event handler.
      /// </summary>
      protected internal EventHandler FOnZoomChange ;

      /// <summary>
      ///   Busy event handler.
      /// </summary>
      protected internal DRAROVEL_BusyEvent FOnBusy;

      /// <summary>
      ///   Help event handler.
      /// </summary>
      protected internal DRAROVEL_HelpEvent FOnHelp;

      /// <summary>
      ///   Layer add event handler.
      /// </summary>
      protected internal DRAROVEL_LayerEvent FOnLayerAdd;

      /// <summary>
      ///   Layer delete event handler.
      /// </summary>
      protected internal DRAROVEL_LayerEvent FOnLayerDelete;

      /// <summary>
      ///   Password event handler.
      /// </summary>
      protected internal DRAROVEL_TemplateProducerEvent FOnPassword;

      /// <summary>
      ///   Project open event handler.
      /// </summary>
      protected internal EventHandler FOnProjectOpen;

      /// <summary>
      ///   Project close event handler.
      /// </summary>
      protected internal EventHandler FOnProjectClose;

//#endregion Events

    /// <summary>
    ///   Create a viewer for a given parent control.
    /// </summary>
    /// <param name="_owner">
    ///   parent control
    /// </param>
    public DRAROVEL_Viewer(
      IGIS_ViewerParent _owner
    )
    {
      // The wrapper is built before doCreate so that layers reparented later all point at the same
      // object, and Close and Delete compare layer viewers with it by reference.
      viewerRef = new DRAROVEL_ViewerRef();
      viewerRef.Ref = this as IGIS_Viewer;
      doCreate( _owner );
    }

     #region Private/Internal functions

      internal IGIS_HierarchyManager fget_Hierarchy(
      )
      {
        return FHierarchy ;
      }
      IGIS_HierarchyManager IGIS_Viewer.fget_Hierarchy() { return fget_Hierarchy(); }

      internal void rotatePtg3D_ref(
            ref DRAROVEL_Point3D _cs
      )
      {
        // With no rotation the point is returned untouched, including Z and M.
        if (RotationAngle == 0) return;
        // Holds the input so the Y line still uses the original X after X has been overwritten.
        DRAROVEL_Point3D src = _cs;
        // Standard rotation about FRotationPoint: with rotateSin 1 and rotateCos 0 around the
        // origin, the point (2, 0) becomes (0, 2).
        _cs.X = (src.X - FRotationPoint.X) * rotateCos -
                (src.Y - FRotationPoint.Y) * rotateSin   + FRotationPoint.X;
        _cs.Y = (src.X - FRotationPoint.X) * rotateSin   +
                (src.Y - FRotationPoint.Y) * rotateCos   + FRotationPoint.Y;
      }

      internal void unrotatePtg3D_ref(
            ref DRAROVEL_Point3D _cs
      )
      {
        // Same formula with the sines and cosines of the opposite angle, so applying it after
        // rotatePtg3D_ref returns the original point.
        if (RotationAngle == 0) return;
        DRAROVEL_Point3D src = _cs;
        _cs.X = (src.X - FRotationPoint.X) * unrotateCos -
                (src.Y - FRotationPoint.Y) * unrotateSin   + FRotationPoint.X ;
        _cs.Y = (src.X - FRotationPoint.X) * unrotateSin +
                (src.Y - FRotationPoint.Y) * unrotateCos   + FRotationPoint.Y;
      }

      internal DRAROVEL_Point rotatePtg(
            DRAROVEL_Point _cs
      )
      {
        DRAROVEL_Point3D wL_temp;

        // Every field is assigned so the struct is definitely assigned before it is passed by ref;
        // Z and M are set to 0 and dropped again on return.
        wL_temp.X = _cs.X;
        wL_temp.Y = _cs.Y;
        wL_temp.Z = 0;
        wL_temp.M = 0;
        rotatePtg3D_ref( ref wL_temp );
        return GisPoint(wL_temp.X, wL_temp.Y);
      }

      /// <summary>
      /// Works on a copy and returns it, so the caller's value is left unchanged.
      /// </summary>
      internal DRAROVEL_Point3D rotatePtg3D(
            DRAROVEL_Point3D _cs
      )
      {
        DRAROVEL_Point3D rLp_result;
        rLp_result = _cs;
        rotatePtg3D_ref( ref rLp_result );

        return rLp_result;
      }

      internal DRAROVEL_Point unrotatePtg(
            DRAROVEL_Point _cs
      )
      {
        DRAROVEL_Point3D wL_tmp3D;
        wL_tmp3D.X = _cs.X;
        wL_tmp3D.Y = _cs.Y;
        wL_tmp3D.Z = 0;
        wL_tmp3D.M = 0;
        unrotatePtg3D_ref( ref wL_tmp3D );
        return GisPoint(wL_tmp3D.X, wL_tmp3D.Y)  ;
      }

      internal DRAROVEL_Point3D unrotatePtg3D(
            DRAROVEL_Point3D _cs
      )
      {
        DRAROVEL_Point3D rLp_result;
        rLp_result = _cs;
        unrotatePtg3D_ref( ref rLp_result );

        return rLp_result;
      }

    /// <summary>
    ///   Store config param to work later on.
    /// </summary>
    /// <param name="_path">
    ///   file name
    /// </param>
    /// <param name="_relativepath">
    ///   indicate whether to save the relative paths to the layers
    /// </param>
    /// <param name="_save">
    ///  if true then save project
    /// </param>
    /// <param name="_check">
    ///   if true then the new file becomes the current project
    /// </param>
      internal void saveProjectInternal(
            string _path,
            bool   _relativepath,
            bool   _save,
            bool   _check
      )
      {
        DRAROVEL_Layer         wL_layer;
        DRAROVEL_Config        wL_config,
                           wL_oldconfig;
        bool               wL_ok;
        TStringList        wL_sl;
        object             wL_obj;

        // Raised for the whole save so MustSave reports false while the save is under way.
        iUponSave++;
        try
        {
          wL_ok = false;
          try
          {
            // A fresh config for the target path; the current project file is swapped for it only
            // during this method unless the save is adopted.
            wL_config = DRAROVEL_ConfigFactory.CreateConfig( null, _path ) ;
            try
            {
              wL_sl = new TStringList(  );
              try
              {
                // Copies the current project text into the new config first, so entries this
                // viewer does not write itself are kept.
                if( ProjectFile != null )
                  FProjectFile.GetStrings( wL_sl );
                wL_config.SetStrings( wL_sl );
              }
              finally
              {
                wL_obj = wL_sl;
                FreeObject( ref wL_obj );
                wL_sl = (TStringList)wL_obj;
              }

              // Swaps in the new config because BuildProject, WriteConfig and WriteHierarchyGroups
              // all write to FProjectFile.
              wL_oldconfig = FProjectFile ;
              FProjectFile = wL_config;

              try
              {
                FProjectFile.UseRelativePath = _relativepath ;
                FProjectFile.BuildProject( this as IGIS_Viewer );
                WriteConfig() ;

                // Each layer writes its section; layers with their own config that needs saving
                // are saved separately.
                for ( int wL_idx = 0; wL_idx < Items.Count; wL_idx++ )
                {
                  wL_layer = Items[ wL_idx ] as DRAROVEL_Layer ;
                  wL_layer.WriteConfig() ;
                  // Only layers that have a config, need saving and use the config are saved here;
                  // the others were fully handled by WriteConfig.
                  if ((wL_layer.ConfigFile != null ) &&
                      ((wL_layer.ConfigFile as DRAROVEL_Config).MustSave) &&
                      (wL_layer.UseConfig))
                  {
                    try
                    {
                      (wL_layer.ConfigFile as DRAROVEL_Config).Save() ;
                      // The save-needed state of the layer config is cleared only for a real save,
                      // not for a save-as.
                      if ( _save )
                        (wL_layer.ConfigFile as DRAROVEL_Config).ClearSave() ;
                    }
                    catch ( Exception )
                    {
                      // this must be done in order to write the config file
                      // in the old format
                      wL_layer.UseConfig = false ;
                      // Rewrites the layer section with UseConfig off when saving the layer config
                      // throws, then turns UseConfig back on.
                      wL_layer.WriteConfig() ;
                      wL_layer.UseConfig = true ;
                      if ( _save )
                        (wL_layer.ConfigFile as DRAROVEL_Config).ClearSave() ;
                    }
                  }
                }

                FProjectFile.WriteHierarchyGroups( this as IGIS_Viewer );

                FProjectFile.Save();

                // With _check the new config becomes the project, the name changes to _path and
                // the old config is freed; otherwise the old one is put back and the finally block
                // frees the new one.
                if ( _check )
                {
                  FProjectName = _path;
                  wL_obj = wL_oldconfig;
                  FreeObject( ref wL_obj );
                  wL_oldconfig = (DRAROVEL_Config)wL_obj;
                  wL_ok = true;
                }
                else
                  FProjectFile = wL_oldconfig;
              }
              catch ( Exception )
              {
                // Any failure restores the previous config, and the error is passed on to the
                // caller.
                FProjectFile = wL_oldconfig;
                // The previous config is already restored, and wL_ok is still false, so the
                // finally block frees the new config before the error reaches the caller.
                throw;
              }
            }
            finally
            {
              // Frees the new config in every path where it was not adopted, which covers both
              // exceptions and the non-check case.
              if ( !wL_ok )
              {
                wL_obj = wL_config;
                FreeObject( ref wL_obj );
                wL_config = (DRAROVEL_Config)wL_obj;
              }
            }
          }
          catch ( Exception )
          {
            throw;
          }

          // Only a real save clears the viewer and hierarchy modified flags; SaveProjectAs passes
          // false and leaves them set.
          if ( _save )
          {
            bModified = false ;
            Hierarchy.IsModified = false ;
          }
        }
        finally
        {
          iUponSave--;
        }
      }

      /// <summary>
      ///  Performs a reposition.
      /// </summary>
      /// <param name="_extent">
      ///  extent
      /// </param>
      /// <param name="_whole">
      ///  reposition whole extent even if empty extent
      /// </param>
      [System.Obsolete]
      internal void  lockedReposition(
         DRAROVEL_Extent  _extent,
         bool       _whole
      )
      {
       // Does nothing when unlocked; while locked it only records what Unlock must repaint.
       if (!IsLocked) return;

       // The flags only ever turn on here, so any whole-map request stays pending until Unlock
       // clears it.
       lockState.WholeMap = lockState.WholeMap || _whole ;
       lockState.Topmost = lockState.Topmost || (!_whole) ;
       // Pending extents are merged, so several small requests become one bounding extent.
       lockState.Extent  =  GisMaxExtent (lockState.Extent , _extent ) ;
      }

   /// <summary>
   /// Returns _name unchanged if no layer has it; otherwise it appends " [n]" with the first free
   /// n, so "Roads" becomes "Roads [1]", and if that exists too the " [1]" suffix is cut off and
   /// "Roads [2]" is tried.
   /// </summary>
   internal string uniqueLayerName(
        string _name
     )
    {
      int i;
      string str1;
      string str2;

      i    = 0 ;
      str2 = _name  ;

      while (Get(str2) != null)
      {
        // From the second pass on, the suffix added last time is removed by cutting off exactly
        // the length of " [i]", which leaves the original base name.
        if (i > 0)
          str1 = Copy(str2, 0, (str2 != null ? str2.Length : 0) -
                                Format(" [%d]", new object[] { i }).Length
                              );
        else
          str1 = str2;
        str2 = Format("%s [%d]", new object[] { str1, i + 1 });
        i = i + 1;
      }

      return str2 ;
    }

      /// <summary>
      ///   Force recalculation of bounding rectangle for all layers without
      ///   showing hourglass if necessary.
      /// </summary>
    internal void invalidateLocked(
      )
    {
      // Passes NoWorld and whole=true, so under a lock it marks a whole-map repaint; when unlocked
      // lockedReposition returns at once and this call has no effect.
      lockedReposition( GisNoWorld(), true );
    }

      /// <summary>
      ///   Compute the big extent for a given zoom.
      /// </summary>
      /// <param name="_zoom">
      ///   zoom
      /// </param>
      internal DRAROVEL_Extent computeBigExtent(
        double _zoom
      )
      {
        double      wL_margin;
        DRAROVEL_Extent wL_ext = Extent;

        // A negative margin is a share of the canvas turned into map units through the zoom: with
        // -10, a canvas 800 pixels wide and zoom 2, wL_margin is 0.025 and each side grows by 20
        // map units, 5% of the 400 units shown.
        if ( BigExtentMargin < 0 )
        {
          wL_margin = 1.0 * Abs( BigExtentMargin ) / 100 / 2 / _zoom;
          wL_ext.XMin = wL_ext.XMin - oParent.ControlCanvasWidth() * wL_margin;
          wL_ext.XMax = wL_ext.XMax + oParent.ControlCanvasWidth() * wL_margin;
          wL_ext.YMin = wL_ext.YMin - oParent.ControlCanvasHeight() * wL_margin;
          wL_ext.YMax = wL_ext.YMax + oParent.ControlCanvasHeight() * wL_margin;
        }
        else if ( BigExtentMargin > 0 )
        {
          // A positive margin is a share of the extent size, with half on each side: with 10,
          // wL_margin is 0.05 of the width or height.
          wL_margin = 1.0 * Abs( BigExtentMargin ) / 100 / 2;
          wL_ext.XMin = wL_ext.XMin - ( wL_ext.XMax - wL_ext.XMin ) * wL_margin;
          wL_ext.XMax = wL_ext.XMax + ( wL_ext.XMax - wL_ext.XMin ) * wL_margin;
          wL_ext.YMin = wL_ext.YMin - ( wL_ext.YMax - wL_ext.YMin ) * wL_margin;
          wL_ext.YMax = wL_ext.YMax + ( wL_ext.YMax - wL_ext.YMin ) * wL_margin;
        }

        // A margin of 0 returns the extent unchanged.
        return wL_ext;
      }

     protected internal double fget_TemporaryScaleInternal(
      )
      {
        return FTemporaryScaleInternal ;
      }
     double IGIS_Viewer.fget_TemporaryScaleInternal() { return fget_TemporaryScaleInternal(); }
     protected internal void fset_TemporaryScaleInternal(
      double _val
      )
      {
        FTemporaryScaleInternal = _val ;
      }
     void IGIS_Viewer.fset_TemporaryScaleInternal(double _val) { fset_TemporaryScaleInternal(_val); }
     protected internal DRAROVEL_Extent fget_TemporaryVisibleExtent(
      )
     {
        return FTemporaryVisibleExtent ;
     }
     DRAROVEL_Extent IGIS_Viewer.fget_TemporaryVisibleExtent() { return fget_TemporaryVisibleExtent(); }
      protected internal void fset_TemporaryVisibleExtent(
        DRAROVEL_Extent _val
        )
      {
        FTemporaryVisibleExtent = _val ;
      }
      void IGIS_Viewer.fset_TemporaryVisibleExtent(DRAROVEL_Extent _val) { fset_TemporaryVisibleExtent(_val); }

      protected internal IGIS_ViewerParent fget_ViewerParent(
      )
      {
        return oParent ;
      }
      IGIS_ViewerParent IGIS_Viewer.fget_ViewerParent() { return fget_ViewerParent(); }

      /// <summary>
      /// A slave viewer reports its master's parent, so anything that needs the outer control
      /// reaches it through this getter.
      /// </summary>
      protected internal virtual IGIS_ViewerParent fget_ViewerParentRoot(
      )
      {
        if ( MasterViewer != null )
          return MasterViewer.ViewerParent ;
        else
          return oParent ;
      }
      IGIS_ViewerParent IGIS_Viewer.fget_ViewerParentRoot() { return fget_ViewerParentRoot(); }

      /// <summary>
      /// Turning tiled paint on clears incremental paint; turning it off leaves incremental paint
      /// as it is.
      /// </summary>
      protected internal void fset_TiledPaint(
        bool _value
      )
      {
       if ( _value )
         FIncrementalPaint = false ;

       FTiledPaint = _value ;
      }
      void IGIS_Viewer.fset_TiledPaint(bool _value) { fset_TiledPaint(_value); }

      protected internal void fset_IncrementalPaint(
        bool _value
      )
      {
       if ( _value )
         FTiledPaint = false ;

       FIncrementalPaint = _value ;
      }
      void IGIS_Viewer.fset_IncrementalPaint(bool _value) { fset_IncrementalPaint(_value); }

     protected internal int fget_FontScale(
       )
     {
       return FFontScale ;
     }
     int IGIS_Viewer.fget_FontScale() { return fget_FontScale(); }
     protected internal void fset_FontScale(
       int _value
       )
     {
       // Values below 1 are stored as 1.
       FFontScale = Max(1, _value);
     }
     void IGIS_Viewer.fset_FontScale(int _value) { fset_FontScale(_value); }
     protected internal int fget_CustomPPI(
       )
     {
       return FCustomPPI ;
     }
     int IGIS_Viewer.fget_CustomPPI() { return fget_CustomPPI(); }
     protected internal void fset_CustomPPI(
       int _value
       )
     {
       // Negative values become 0, which means use the system PPI; clearing iPPI makes the next
       // PPI read apply the change.
       FCustomPPI = Max(0, _value);
       iPPI = 0;
     }
     void IGIS_Viewer.fset_CustomPPI(int _value) { fset_CustomPPI(_value); }
     protected internal DRAROVEL_Extent fget_FullDrawExtent(
       )
     {
       return FFullDrawExtent ;
     }
     DRAROVEL_Extent IGIS_Viewer.fget_FullDrawExtent() { return fget_FullDrawExtent(); }
     protected internal bool fget_IncrementalPaint(
       )
      {
        return FIncrementalPaint ;
      }
     bool IGIS_Viewer.fget_IncrementalPaint() { return fget_IncrementalPaint(); }
     protected internal bool fget_TiledPaint(
       )
     {
       return FTiledPaint ;
     }
     bool IGIS_Viewer.fget_TiledPaint() { return fget_TiledPaint(); }
     protected internal bool fget_RestrictedDrag(
       )
     {
       return FRestrictedDrag ;
     }
     bool IGIS_Viewer.fget_RestrictedDrag() { return fget_RestrictedDrag(); }
     protected internal void fset_RestrictedDrag(
       bool _value
       )
     {
       FRestrictedDrag = _value ;
     }
     void IGIS_Viewer.fset_RestrictedDrag(bool _value) { fset_RestrictedDrag(_value); }

     protected internal TStringList fget_CustomData(
      )
     {
       return FCustomData ;
     }
     TStringList IGIS_Viewer.fget_CustomData() { return fget_CustomData(); }

     protected internal bool fget_InPaint(
       )
     {
       return iPaintLevel > 0 ;
     }
     bool IGIS_Viewer.fget_InPaint() { return fget_InPaint(); }

      protected internal void fset_DelayedUpdate(
            int                _value
        )
      {
        if ( _value > 0 )
            FDelayedUpdate = _value;
        else
            FDelayedUpdate = 0;
      }
      void IGIS_Viewer.fset_DelayedUpdate(int _value) { fset_DelayedUpdate(_value); }
     protected internal int fget_DelayedUpdate(
       )
     {
       return FDelayedUpdate ;
     }
     int IGIS_Viewer.fget_DelayedUpdate() { return fget_DelayedUpdate(); }

      protected internal void fset_ProgressiveUpdate(
            int                _value
        )
      {
        if ( _value > 0 )
            FProgressiveUpdate = _value;
        else
            FProgressiveUpdate = 0;
      }
      void IGIS_Viewer.fset_ProgressiveUpdate(int _value) { fset_ProgressiveUpdate(_value); }

     protected internal int fget_ProgressiveUpdate(
       )
     {
       return FProgressiveUpdate ;
     }
     int IGIS_Viewer.fget_ProgressiveUpdate() { return fget_ProgressiveUpdate(); }

     protected internal DRAROVEL_ConfigAbstract fget_ProjectFile(
       )
     {
       return FProjectFile ;
     }
     DRAROVEL_ConfigAbstract IGIS_Viewer.fget_ProjectFile() { return fget_ProjectFile(); }
     protected internal void fset_ProjectFile(
       DRAROVEL_ConfigAbstract _value
       )
     {
       // A config that is not a DRAROVEL_Config is stored as null.
       FProjectFile = _value as DRAROVEL_Config ;
     }
     void IGIS_Viewer.fset_ProjectFile(DRAROVEL_ConfigAbstract _value) { fset_ProjectFile(_value); }

     protected internal int fget_SystemPPI(
       )
     {
       return Parent.ControlSystemPPI();
     }
     int IGIS_Viewer.fget_SystemPPI() { return fget_SystemPPI(); }
     protected internal int fget_PPI(
       )
     {
       // The base PPI is cached until something clears iPPI; CustomPPI wins when it is nonzero.
       if (iPPI == 0)
       {
         if (FCustomPPI == 0)
           iPPI = SystemPPI;
         else
           iPPI = FCustomPPI;
       }

       // The canvas scale is applied on each read and not cached: a base of 96 with canvas scale
       // 1.5 gives 144.
       return (int)RoundS( iPPI * Parent.ControlCanvasScale() ) ;
     }
     int IGIS_Viewer.fget_PPI() { return fget_PPI(); }
     protected internal double fget_Zoom(
     )
      {
        return FZoom ;
      }
     double IGIS_Viewer.fget_Zoom() { return fget_Zoom(); }

      protected internal virtual void fset_Zoom(
         double _value
     )
     {
       double wL_zoom;

       // An empty viewer ignores zoom changes, which also means this setter only goes on when
       // there is at least one layer.
       if ( IsEmpty ) return;
       // Outside a lock, painting must be synchronized first; if the parent refuses, the zoom
       // stays as it was.
       if ( ( lockState.Level == 0 ) && !SynchronizePaint( true ) ) return ;

       // Values above 1e10 are replaced by 1.
       if ( _value > 1e10 )
         wL_zoom = 1;
       else
         wL_zoom = _value;

       if ( FItems.Count <= 0 )
       {
         FZoom = wL_zoom;
         return;
       }

       // With restricted drag and a non-degenerate extent, the zoom may not go below the
       // full-extent zoom, with 1% of slack: if the full zoom is 2, a request of 1.5 becomes 2,
       // but 1.99 is kept because 1.99 times 1.01 is not below 2.
       if ( RestrictedDrag )
       {
         if ( ( ( Extent.XMin != Extent.XMax ) || ( Extent.YMin != Extent.YMax ) ) &&
              ( wL_zoom * 1.01 < FullExtentZoom() ) )
           wL_zoom = FullExtentZoom();
       }

       // The viewport is cleared and Reposition then moves it so that CenterPtg sits at the canvas
       // center at the new zoom.
       FViewport.X = 0;
       FViewport.Y = 0;
       FZoom = wL_zoom;
       Reposition();
     }
      void IGIS_Viewer.fset_Zoom(double _value) { fset_Zoom(_value); }

      protected internal virtual double fget_ZoomEx(
      )
      {
        // Zoom divided by PPI is inches per map unit, and times 1440 twips per inch it becomes
        // twips per map unit, which does not depend on screen PPI: zoom 2 at PPI 96 gives 30.
        return Zoom / PPI * 1440 ;
      }
      double IGIS_Viewer.fget_ZoomEx() { return fget_ZoomEx(); }

      protected internal virtual void fset_ZoomEx(
         double _value
      )
      {
         // Inverse of the getter: 30 twips per map unit at PPI 96 sets Zoom to 2, through the Zoom
         // setter with all its checks.
         Zoom = PPI / 1440.0 * _value ;
      }
      void IGIS_Viewer.fset_ZoomEx(double _value) { fset_ZoomEx(_value); }

      protected internal IGIS_Viewer fget_MasterViewer(
      )
      {
        return FMasterViewer ;
      }
      IGIS_Viewer IGIS_Viewer.fget_MasterViewer() { return fget_MasterViewer(); }
      protected internal void fset_MasterViewer(
         IGIS_Viewer _value
      )
      {
        FMasterViewer = _value ;
      }
      void IGIS_Viewer.fset_MasterViewer(IGIS_Viewer _value) { fset_MasterViewer(_value); }

      protected internal bool fget_UponDestroy(
      )
      {
        return bUponDestroy ;
      }
      bool IGIS_Viewer.fget_UponDestroy() { return fget_UponDestroy(); }

      protected internal DRAROVEL_Extent fget_Extent(
      )
      {
        return FExtent ;
      }
      DRAROVEL_Extent IGIS_Viewer.fget_Extent() { return fget_Extent(); }

      protected internal DRAROVEL_Extent fget_RestrictedExtent(
      )
      {
        return FRestrictedExtent ;
      }
      DRAROVEL_Extent IGIS_Viewer.fget_RestrictedExtent() { return fget_RestrictedExtent(); }

      protected internal virtual void fset_RestrictedExtent(
         DRAROVEL_Extent _value
      )
      {
        // Each side is padded by 1/Zoom map units, one pixel at the current zoom (0.5 at zoom 2),
        // before RecalcExtent clips FExtent to it.
        FRestrictedExtent.XMin = _value.XMin - 1/Zoom;
        FRestrictedExtent.XMax = _value.XMax + 1/Zoom;
        FRestrictedExtent.YMin = _value.YMin - 1/Zoom;
        FRestrictedExtent.YMax = _value.YMax + 1/Zoom;
        RecalcExtent();
      }
      void IGIS_Viewer.fset_RestrictedExtent(DRAROVEL_Extent _value) { fset_RestrictedExtent(_value); }

      protected internal double fget_RotationAngle(
      )
      {
        return FRotationAngle ;
      }
      double IGIS_Viewer.fget_RotationAngle() { return fget_RotationAngle(); }

      protected internal virtual void fset_RotationAngle(
         double _value
      )
      {
        // The sines and cosines are cached here because every point conversion uses them;
        // RecalcExtent then refreshes the extent and viewport for the new angle.
        FRotationAngle = _value ;
        SinCos( -FRotationAngle, ref rotateSin , ref rotateCos );
        SinCos( +FRotationAngle, ref unrotateSin , ref unrotateCos );
        RecalcExtent();
      }
      void IGIS_Viewer.fset_RotationAngle(double _value) { fset_RotationAngle(_value); }

      protected internal DRAROVEL_Point fget_Viewport(
      )
      {
        return FViewport ;
      }
      DRAROVEL_Point IGIS_Viewer.fget_Viewport() { return fget_Viewport(); }

      protected internal void fset_Viewport(
        DRAROVEL_Point _value
      )
      {
        FViewport = _value ;
      }
      void IGIS_Viewer.fset_Viewport(DRAROVEL_Point _value) { fset_Viewport(_value); }

      protected internal DRAROVEL_Point fget_Center(
      )
      {
        return FCenter ;
      }
      DRAROVEL_Point IGIS_Viewer.fget_Center() { return fget_Center(); }
      protected internal DRAROVEL_Point fget_CenterPtg(
      )
      {
        return FCenter ;
      }
      DRAROVEL_Point IGIS_Viewer.fget_CenterPtg() { return fget_CenterPtg(); }

      protected internal void fset_Center(
         DRAROVEL_Point _value
         )
      {
        FCenter = _value;
        Reposition();
      }
      void IGIS_Viewer.fset_Center(DRAROVEL_Point _value) { fset_Center(_value); }

      protected internal void fset_CenterPtg(
         DRAROVEL_Point _value
      )
      {
        FCenter = _value ;
      }
      void IGIS_Viewer.fset_CenterPtg(DRAROVEL_Point _value) { fset_CenterPtg(_value); }

      protected internal DRAROVEL_Point fget_RotationPoint(
      )
      {
        return FRotationPoint ;
      }
      DRAROVEL_Point IGIS_Viewer.fget_RotationPoint() { return fget_RotationPoint(); }

      protected internal void fset_RotationPoint(
         DRAROVEL_Point _value
      )
      {
        // The new point is given in rotated coordinates and stored unrotated; p2 is where the
        // center lies under the old rotation point.
        var p1 = UnrotatedPoint(_value);
        var p2 = rotatePtg(CenterPtg);
        FRotationPoint = p1;
        // p1 is where the same center lies under the new rotation point; the viewport moves by the
        // difference so the view does not jump, with Y subtracted the other way because the
        // viewport Y runs downward.
        p1 = rotatePtg(CenterPtg);
        var dx = p1.X - p2.X + Viewport.X;
        var dy = p2.Y - p1.Y + Viewport.Y;
        SetViewport(ref dx, ref dy);
        // Setting the angle to itself reruns fset_RotationAngle, which recalculates the extent
        // around the new rotation point.
        RotationAngle = RotationAngle;
      }
      void IGIS_Viewer.fset_RotationPoint(DRAROVEL_Point _value) { fset_RotationPoint(_value); }

      protected internal DRAROVEL_CSCoordinateSystem fget_CS(
      )
      {
        return FCS ;
      }
      DRAROVEL_CSCoordinateSystem IGIS_Viewer.fget_CS() { return fget_CS(); }

      protected internal virtual void fset_CS(
         DRAROVEL_CSCoordinateSystem _value
      )
      {
        // null means the unknown CS, so no work is done when the unknown CS is already set, or
        // when the new CS has the same EPSG code; FCS is never null because null is always
        // replaced.
        if ((_value == null) && (CS is DRAROVEL_CSUnknownCoordinateSystem)) return;//CS already set
        if ((_value != null) && (CS.EPSG == _value.EPSG)) return;//CS already set

        // The old CS and visible extent are kept so the visible area can be carried into the new
        // CS.
        var cs = CS;
        var visext = VisibleExtent;

        if (_value != null)
          FCS = _value;
        else
          FCS = CSUnknownCoordinateSystem() ;

        RecalcExtent();

        // Only when both systems have an EPSG code and the view is not the zero extent is the
        // visible extent transformed; otherwise the view simply goes to full extent.
        if ((cs.EPSG > 0) && (CS.EPSG > 0) && (!GisIsSameExtent(visext, GisExtent(0,0,0,0))))
        {
          var visExt = CS.ExtentFromCS( cs , visext ) ;
          // An invalid transformed extent goes to full extent and throws, while the new CS stays
          // set.
          if (!GisIsValidExtent(visExt))
          {
            FullExtent() ;
            throw new EGIS_Exception(_rsrc(GIS_RS_ERR_PRJ_INCOMPATIBLE_CS), "", 0 ) ;
          }
          VisibleExtent = visExt ;
        }
        else
          FullExtent() ;

        // Switching between systems with the same EPSG code does not mark the project as modified.
        if (cs.EPSG != CS.EPSG)
          bModified = true ;
      }
      void IGIS_Viewer.fset_CS(DRAROVEL_CSCoordinateSystem _value) { fset_CS(_value); }

      protected internal string fget_Copyright(
      )
      {
        return FCopyright ;
      }
      string IGIS_Viewer.fget_Copyright() { return fget_Copyright(); }

      protected internal virtual string fget_FileCopyrights(
      )
      {
        DRAROVEL_Layer l;
        string result = "";
        for (int i = 0; i < Items.Count; i++)
        {
          l = Items[i] as DRAROVEL_Layer ;
          if (!l.Active) continue;
          if (IsStringEmpty( l.FileCopyrights )) continue;
          if (!IsStringEmpty( result ))
            result = result + "\r\n";
          result = result + l.Caption + ": " + l.FileCopyrights ;
        }
        return result;
      }
      string IGIS_Viewer.fget_FileCopyrights() { return fget_FileCopyrights(); }

      protected internal bool fget_SelectionOutlineOnly(
      )
      {
        return FSelectionOutlineOnly ;
      }
      bool IGIS_Viewer.fget_SelectionOutlineOnly() { return fget_SelectionOutlineOnly(); }
      protected internal void fset_SelectionOutlineOnly(
         bool _value
      )
      {
        FSelectionOutlineOnly = _value ;
      }
      void IGIS_Viewer.fset_SelectionOutlineOnly(bool _value) { fset_SelectionOutlineOnly(_value); }

      protected internal int fget_SelectionTransparency(
      )
      {
        return FSelectionTransparency ;
      }
      int IGIS_Viewer.fget_SelectionTransparency() { return fget_SelectionTransparency(); }
      protected internal void fset_SelectionTransparency(
         int _value
      )
      {
        // Clamped to the range 0 to 100.
        FSelectionTransparency = Min(Max(0, _value), 100) ;
      }
      void IGIS_Viewer.fset_SelectionTransparency(int _value) { fset_SelectionTransparency(_value); }

      protected internal int fget_SelectionWidth(
      )
      {
        return FSelectionWidth ;
      }
      int IGIS_Viewer.fget_SelectionWidth() { return fget_SelectionWidth(); }
      protected internal void fset_SelectionWidth(
         int       _value
      )
      {
        FSelectionWidth = _value ;
      }
      void IGIS_Viewer.fset_SelectionWidth(int _value) { fset_SelectionWidth(_value); }

      protected internal DRAROVEL_Color fget_SelectionGisColor(
      )
      {
        return FSelectionGisColor ;
      }
      DRAROVEL_Color IGIS_Viewer.fget_SelectionGisColor() { return fget_SelectionGisColor(); }
      protected internal void fset_SelectionGisColor(
         DRAROVEL_Color _value
      )
      {
        FSelectionGisColor = _value ;
      }
      void IGIS_Viewer.fset_SelectionGisColor(DRAROVEL_Color _value) { fset_SelectionGisColor(_value); }

      protected internal DRAROVEL_Color fget_Color(
      )
      {
        return FColor ;
      }
      DRAROVEL_Color IGIS_Viewer.fget_Color() { return fget_Color(); }
      protected internal void fset_Color(
         DRAROVEL_Color _value
      )
      {
        FColor = _value;
      }
      void IGIS_Viewer.fset_Color(DRAROVEL_Color _value) { fset_Color(_value); }

     protected internal int fget_BigExtentMargin(
     )
     {
       return FBigExtentMargin ;
     }
     int IGIS_Viewer.fget_BigExtentMargin() { return fget_BigExtentMargin(); }

     protected internal void fset_BigExtentMargin(
       int _value
       )
     {
       // Values outside -50 to 50 are clamped to the nearest bound.
       if (_value < -50)
         FBigExtentMargin = -50;
       else if (_value > 50)
         FBigExtentMargin = 50;
       else
         FBigExtentMargin = _value ;
     }
     void IGIS_Viewer.fset_BigExtentMargin(int _value) { fset_BigExtentMargin(_value); }

      protected internal int fget_OverlappedExtentMargin(
      )
      {
        return FOverlappedExtentMargin ;
      }
      int IGIS_Viewer.fget_OverlappedExtentMargin() { return fget_OverlappedExtentMargin(); }
      protected internal void fset_OverlappedExtentMargin(
         int _value
      )
      {
        // Negative values become 0.
        if (_value < 0)
          FOverlappedExtentMargin = 0;
        else
          FOverlappedExtentMargin = _value ;
      }
      void IGIS_Viewer.fset_OverlappedExtentMargin(int _value) { fset_OverlappedExtentMargin(_value); }

      protected internal DRAROVEL_Extent fget_BigExtent(
      )
      {
        // Computed again on each read from the current extent, zoom and margin, never cached.
        return computeBigExtent( FZoom ) ;
      }
      DRAROVEL_Extent IGIS_Viewer.fget_BigExtent() { return fget_BigExtent(); }

      protected internal virtual double fget_Level(
      )
      {
        // The level depends on the latitude of the view center, so the same scale gives different
        // levels in different places.
        var point = CS.ToWGS (Center);
        var latitude = point.Y;
        // Log2 of the constant times PPI, scale and the absolute cosine of the latitude.
        return Log2(3081555.7870939966 * PPI * ScaleAsFloat * Abs(Cos(latitude)));
      }
      double IGIS_Viewer.fget_Level() { return fget_Level(); }

      protected internal virtual void fset_Level(
         double _value
      )
      {
        // Inverse of fget_Level: the latitude of the current center feeds the cosine, and the
        // result is applied through the ScaleAsFloat setter.
        var power = 78271.51699218750 / Power(2, _value);
        var point = CS.ToWGS (Center);
        var latitude = point.Y;
        power = power * Cos(latitude);
        ScaleAsFloat = 0.0254/ (PPI * power);
      }
      void IGIS_Viewer.fset_Level(double _value) { fset_Level(_value); }

      protected internal string fget_BusyText(
      )
      {
        // The text of the innermost busy entry, or "" when nothing is busy.
        if ( busyList.Count > 0 )
          return busyList[busyList.Count - 1].Key;
        else
          return "" ;
      }
      string IGIS_Viewer.fget_BusyText() { return fget_BusyText(); }
      protected internal int fget_BusyLevel(
      )
      {
        return busyList.Count ;
      }
      int IGIS_Viewer.fget_BusyLevel() { return fget_BusyLevel(); }

      protected internal virtual bool fget_IsBusy(
        )
      {
        // Busy while any busy entry is pushed or the hourglass is active; the WaitForNotBusy
        // thread polls this.
        return ( busyList.Count > 0 ) || HourglassActive() ;
      }
      bool IGIS_Viewer.fget_IsBusy() { return fget_IsBusy(); }

      protected internal virtual bool fget_IsEmpty(
        )
      {
        // Empty with no layers or with no valid extent; the conversion methods then return zero
        // values.
        return ( Items.Count <= 0 ) || GisIsNoWorld( Extent ) ;
      }
      bool IGIS_Viewer.fget_IsEmpty() { return fget_IsEmpty(); }

      protected internal virtual bool fget_IsTopmost(
      )
      {
        if (Items.Count <= 0) return false;
        // Only the last layer in the list is looked at; an empty list is never topmost.
        return !(Items[Items.Count - 1] as DRAROVEL_Layer).CachedPaint;
      }
      bool IGIS_Viewer.fget_IsTopmost() { return fget_IsTopmost(); }

      protected internal bool fget_IsLocked(
      )
      {
        return lockState.Level > 0  ;
      }
      bool IGIS_Viewer.fget_IsLocked() { return fget_IsLocked(); }
      protected internal TObjectList<DRAROVEL_LayerAbstract> fget_Items(
      )
      {
        return FItems ;
      }
      TObjectList<DRAROVEL_LayerAbstract> IGIS_Viewer.fget_Items() { return fget_Items(); }
      protected internal DRAROVEL_LabelsAreaAbstract fget_LabelsReg(
      )
      {
        return FLabelsReg ;
      }
      DRAROVEL_LabelsAreaAbstract IGIS_Viewer.fget_LabelsReg() { return fget_LabelsReg(); }

      protected internal IGIS_Editor fget_Editor(
      )
      {
        return oEditor as IGIS_Editor;
      }
      IGIS_Editor IGIS_Viewer.fget_Editor() { return fget_Editor(); }
      protected internal void fset_Editor(
         IGIS_Editor _value
      )
      {
        // Values that are not a DRAROVEL_Editor, null included, are ignored and the current editor
        // is kept.
        if (_value is DRAROVEL_Editor)
          oEditor = _value as DRAROVEL_Editor;
      }
      void IGIS_Viewer.fset_Editor(IGIS_Editor _value) { fset_Editor(_value); }

      protected internal DRAROVEL_MultiUser fget_MultiUserMode(
      )
      {
        return FMultiUserMode ;
      }
      DRAROVEL_MultiUser IGIS_Viewer.fget_MultiUserMode() { return fget_MultiUserMode(); }
      protected internal void fset_MultiUserMode(
         DRAROVEL_MultiUser _value
      )
      {
        FMultiUserMode = _value ;
      }
      void IGIS_Viewer.fset_MultiUserMode(DRAROVEL_MultiUser _value) { fset_MultiUserMode(_value); }

      protected internal virtual DRAROVEL_Extent fget_VisibleExtent(
      )
      {
        // During a paint the snapshot is returned, so layers see one stable extent even if the
        // view changes in between.
        if ( InPaint )
          return FFullDrawExtent;
        else
          return fget_VisibleExtentEx();
      }
      DRAROVEL_Extent IGIS_Viewer.fget_VisibleExtent() { return fget_VisibleExtent(); }

      protected internal string fget_ProjectName(
      )
      {
        return FProjectName ;
      }
      string IGIS_Viewer.fget_ProjectName() { return fget_ProjectName(); }

      protected internal virtual string fget_ScaleAsText(
      )
      {
        var scAsFloat = ScaleAsFloat;
        double scale;
        string result = null;
        // 0 and values above 1e30 give an empty string.
        if (scAsFloat == 0)
          result = "";
        else if (scAsFloat > 1e30)
          result = ""; //just to be safe
        else if (scAsFloat < 1)
        {
          // Scales below 1 are shown as "1:N" using their inverse, rounded with RoundTo to a digit
          // count that grows with the size of N; for example 0.0001 is shown as "1:10000".
          scale = 1/scAsFloat;
          if (scale > 1000000)
            scale = RoundTo(scale, 4);
          else if (scale > 100000)
            scale = RoundTo(scale, 3);
          else if (scale > 10000)
            scale = RoundTo(scale, 2);
          else if (scale > 1000)
            scale = RoundTo(scale, 1);
          else if (scale > 100)
            scale = RoundTo(scale, 1);
          else if (scale > 10)
            scale = RoundTo(scale, 0);
          // The "%.0f" format leaves no decimals.
          result = Format ("1:%.0f", new object[] { scale });
        }
        else if (scAsFloat >= 1)
        {
          scale = scAsFloat;
          if (scale > 1000000)
            scale = RoundTo(scale, 4);
          else if (scale > 100000)
            scale = RoundTo(scale, 3);
          else if (scale > 10000)
            scale = RoundTo(scale, 2);
          else if (scale > 1000)
            scale = RoundTo(scale, 1);
          else if (scale > 100)
            scale = RoundTo(scale, 1);
          else if (scale > 10)
            scale = RoundTo(scale, 0);
          // Scales of 1 or more are shown as "N:1" with the same rounding steps.
          result = Format("%.0f:1", new object[] { scale });
        }
        return result;
      }
      string IGIS_Viewer.fget_ScaleAsText() { return fget_ScaleAsText(); }

      protected internal virtual void fset_ScaleAsText(
        string _value
      )
      {
        // Accepts "a:b", "a/b" or a plain number; Pos gives -1 when the separator is missing.
        // "1:5000" gives 1/5000 = 0.0002, applied through the ScaleAsFloat setter.
        var p = Pos(":", _value);
        if (p == -1)
          p = Pos("/", _value);
        if (p > -1)
        {
          // The part before the separator is the numerator and the rest, up to 1024 characters, is
          // the denominator; both are parsed with a dot as decimal separator.
          var s1 = DotStrToFloat(Copy(_value, 0, p-0));
          var s2 = DotStrToFloat(Copy(_value, p+1, 1024));
          ScaleAsFloat = s1/s2;
        }
        else
          ScaleAsFloat = DotStrToFloat(_value);
      }
      void IGIS_Viewer.fset_ScaleAsText(string _value) { fset_ScaleAsText(_value); }

     /// <summary>
     ///    Do not use!
     /// </summary>
    protected internal virtual double fget_ScaleAsFloat(
    )
    {
      ScaleState lds = default(ScaleState);
      double     mp;
      double     result;

      lds.This = this;
      // A temporary scale takes priority over any measurement.
      if (TemporaryScaleInternal != 0)
        return TemporaryScaleInternal;

      result = 1 ;
      // An empty viewer always reports 1.
      if (IsEmpty)
        return result;

      try
      {
        // Measures between two points 5 pixels left and right of the canvas center; it gives up
        // with 1 if they fall outside the valid range.
        if (!prepareScalePoints(ref lds, 5)) return result;

        lds.elp = null;
        // An ellipsoid is used only for projected or geographic systems; for any other CS the
        // distance is planar in map units.
        if (CS is DRAROVEL_CSProjectedCoordinateSystem)
          lds.elp = (CS as DRAROVEL_CSProjectedCoordinateSystem).Geocs.Datum.Ellipsoid;
        else if (CS is DRAROVEL_CSGeographicCoordinateSystem)
          lds.elp = (CS as DRAROVEL_CSGeographicCoordinateSystem).Datum.Ellipsoid;

        if (lds.elp != null)
        {
          mp = scaleDistance(ref lds) ;
          if (mp == 0) return result;
          // When the ground distance from the 10-pixel gap is below 10, the measurement is
          // repeated over 1000 pixels to get more significant digits.
          if (mp < 10)
          {
            if (!prepareScalePoints(ref lds, 500)) return result;
            mp = scaleDistance(ref lds);
            if (mp == 0) return result;
          }
          // Screen distance in meters divided by ground distance: at PPI 96 the 10-pixel factor is
          // 150 twips, about 0.0026458 m, and a ground distance of 26.458 gives 0.0001, shown as
          // 1:10000.
          result = lds.factor / mp ;
        }
        else
        {
          // Planar case: straight-line distance between the two unrotated points.
          mp = Sqrt( Sqr(lds.pt1.X - lds.pt2.X) + Sqr(lds.pt1.Y - lds.pt2.Y) );
          if (mp == 0) return result;
          result = lds.factor / mp ;
        }
      }
      catch (Exception)
      {
      }
      // Any exception during measuring is swallowed and 1 is returned.
      return result;
    }
    double IGIS_Viewer.fget_ScaleAsFloat() { return fget_ScaleAsFloat(); }

     /// <summary>
     ///    Do not use!
     /// </summary>
    protected internal virtual void fset_ScaleAsFloat(
        double _value
    )
    {
      double limit;

      // Locked so that the repeated Zoom changes collect their repaint requests into one, sent by
      // Unlock.
      Lock() ;
      bUponScale = true;
      try
      {
        // Relative tolerance of one part in 10^12 of the target.
        limit = _value*1e-12;
        if (Abs(FScale-_value) < limit) return;
        // Zoom is scaled by target over measured scale and measured again, up to 10 times, because
        // each step takes a new measurement that need not follow Zoom exactly; the Zoom setter's
        // Reposition refreshes FScale, which the loop condition checks.
        for (int i = 0; (i < 10) && (Abs(FScale-_value) > limit); i++)
          Zoom = Zoom * _value/ScaleAsFloat;
      }
      finally
      {
        bUponScale = false;
        // bUponScale is already cleared, so setting Zoom once more lets Reposition raise the zoom
        // and visible-extent events one time.
        Zoom = FZoom;
        Unlock() ;
      }
    }
    void IGIS_Viewer.fset_ScaleAsFloat(double _value) { fset_ScaleAsFloat(_value); }

      protected internal virtual void fset_VisibleExtent(
        DRAROVEL_Extent _value
       )
      {
        // Ignored on an empty viewer, on an empty extent, and under restricted drag when the
        // extent does not meet the map extent.
        if (IsEmpty) return;
        if ((RestrictedDrag) && !GisIsCommonExtent( _value, Extent )) return;
        if (GisIsEmptyExtent(_value)) return;

        double wL_hZoom,
               wL_vZoom,
               wL_dX,
               wL_dY,
               wL_zoom;

        DRAROVEL_Extent  wL_extent;
        wL_extent = _value;
        // CenterPtg only stores the center; Reposition at the end moves the view there.
        CenterPtg = GisCenterPoint(wL_extent);

        wL_dX = Abs( wL_extent.XMax - wL_extent.XMin );
        wL_dY = Abs( wL_extent.YMax - wL_extent.YMin );

        wL_hZoom = 0;
        wL_vZoom = 0;
        if (wL_dX != 0)
         wL_hZoom = oParent.ControlCanvasWidth() / wL_dX;
        if (wL_dY != 0)
         wL_vZoom = oParent.ControlCanvasHeight() / wL_dY;
        // Takes the smaller of the two fits so the whole extent is visible: on an 800x600 canvas a
        // 400x100 extent gives 2 horizontally and 6 vertically, so 2; a zero width or height uses
        // the other axis.
        if (wL_dY == 0)
          wL_zoom = wL_hZoom;
        else if (wL_dX == 0)
          wL_zoom = wL_vZoom;
        else if (wL_hZoom < wL_vZoom)
          wL_zoom = wL_hZoom;
        else
          wL_zoom = wL_vZoom ;

        // If both sizes are zero the result is 0 and the zoom stays unchanged, with only a
        // recenter.
        if (wL_zoom > 0)
          FZoom = wL_zoom;

        Reposition() ;
      }
      void IGIS_Viewer.fset_VisibleExtent(DRAROVEL_Extent _value) { fset_VisibleExtent(_value); }

      protected internal bool fget_UseAnimations(
      )
      {
        return FUseAnimations ;
      }
      bool IGIS_Viewer.fget_UseAnimations() { return fget_UseAnimations(); }

      protected internal void fset_UseAnimations(
         bool _value
      )
      {
        FUseAnimations = _value ;
      }
      void IGIS_Viewer.fset_UseAnimations(bool _value) { fset_UseAnimations(_value); }

      protected internal bool fget_UseRTree(
      )
      {
        return FUseRTree;
      }
      bool IGIS_Viewer.fget_UseRTree() { return fget_UseRTree(); }

      protected internal void fset_UseRTree(
         bool _value
      )
      {
        FUseRTree = _value;
      }
      void IGIS_Viewer.fset_UseRTree(bool _value) { fset_UseRTree(_value); }

      protected internal bool fget_AutoStyle(
      )
      {
        return FAutoStyle ;
      }
      bool IGIS_Viewer.fget_AutoStyle() { return fget_AutoStyle(); }
      protected internal void fset_AutoStyle(
         bool _value
      )
      {
        FAutoStyle = _value ;
      }
      void IGIS_Viewer.fset_AutoStyle(bool _value) { fset_AutoStyle(_value); }

      protected internal bool fget_KeepScale(
      )
      {
        return FKeepScale ;
      }
      bool IGIS_Viewer.fget_KeepScale() { return fget_KeepScale(); }

      protected internal void fset_KeepScale(
         bool _value
      )
      {
        FKeepScale = _value ;
      }
      void IGIS_Viewer.fset_KeepScale(bool _value) { fset_KeepScale(_value); }

  #endregion Private/Internal functions

#region  IGIS_Viewer

      /// <summary>
      ///   Custom Paint exception event.
      /// </summary>
      public event DRAROVEL_PaintExceptionEvent PaintExceptionEvent
      {
        // Every event keeps a single multicast delegate in its F field, and the add and remove
        // accessors combine into or remove from it; the viewer calls these fields directly.
        add{FOnPaintException = (DRAROVEL_PaintExceptionEvent)Delegate.Combine(FOnPaintException, value);}
        remove{FOnPaintException = (DRAROVEL_PaintExceptionEvent)Delegate.Remove(FOnPaintException, value);}
      }

      /// <summary>
      ///   Definition of ExtentEvent event.
      /// </summary>
      public event EventHandler ExtentChangeEvent
      {
          add {FOnExtentChange = (EventHandler)Delegate.Combine(FOnExtentChange, value); }
          remove {FOnExtentChange = (EventHandler)Delegate.Remove(FOnExtentChange, value); }
      }

      /// <summary>
      ///   Definition of onVisibleExtent event.
      /// </summary>
      public event EventHandler VisibleExtentChangeEvent
      {
          add {FOnVisibleExtentChange = (EventHandler)Delegate.Combine(FOnVisibleExtentChange, value); }
          remove {FOnVisibleExtentChange = (EventHandler)Delegate.Remove(FOnVisibleExtentChange, value); }
      }

      /// <summary>
      ///   Definition of onZoom event.
      /// </summary>
      public event EventHandler ZoomChangeEvent
      {
          add {FOnZoomChange = (EventHandler)Delegate.Combine(FOnZoomChange, value); }
          remove {FOnZoomChange = (EventHandler)Delegate.Remove(FOnZoomChange, value); }
      }

      /// <summary>
      ///   Definition of busy event.
      /// </summary>
      public event DRAROVEL_BusyEvent BusyEvent
      {
          add {FOnBusy = (DRAROVEL_BusyEvent)Delegate.Combine(FOnBusy, value); }
          remove {FOnBusy = (DRAROVEL_BusyEvent)Delegate.Remove(FOnBusy, value); }
      }

      /// <summary>
      ///   Definition of help event.
      /// </summary>
      public event DRAROVEL_HelpEvent HelpEvent
      {
          add {FOnHelp = (DRAROVEL_HelpEvent)Delegate.Combine(FOnHelp, value); }
          remove {FOnHelp = (DRAROVEL_HelpEvent)Delegate.Remove(FOnHelp, value); }
      }

      /// <summary>
      ///   Definition of LayerAdd event.
      /// </summary>
      public event DRAROVEL_LayerEvent LayerAddEvent
      {
          add {FOnLayerAdd = (DRAROVEL_LayerEvent)Delegate.Combine(FOnLayerAdd, value); }
          remove {FOnLayerAdd = (DRAROVEL_LayerEvent)Delegate.Remove(FOnLayerAdd, value); }
      }

      /// <summary>
      ///   Definition of LayerDelete event.
      /// </summary>
      public event DRAROVEL_LayerEvent LayerDeleteEvent
      {
          add {FOnLayerDelete = (DRAROVEL_LayerEvent)Delegate.Combine(FOnLayerDelete, value); }
          remove {FOnLayerDelete = (DRAROVEL_LayerEvent)Delegate.Remove(FOnLayerDelete, value); }
      }

      /// <summary>
      ///   Definition of SnapPoint event.
      /// </summary>
      public event DRAROVEL_EditorSnapPointEvent EditorSnapPointEvent
      {
          // The three editor events are forwarded to the editor object; when no editor exists,
          // adding or removing a handler does nothing.
          add {fadd_EditorSnapPointEvent(value); }
          remove {fremove_EditorSnapPointEvent(value); }
      }

      /// <summary>
      ///   Definition of EditorPointChange event.
      /// </summary>
      public event DRAROVEL_EditorPointChangeEvent EditorPointChangeEvent
      {
          add {fadd_EditorPointChangeEvent(value); }
          remove {fremove_EditorPointChangeEvent(value); }
      }

      /// <summary>
      ///   Definition of EditorPointMove event.
      /// </summary>
      public event DRAROVEL_EditorPointMoveEvent EditorPointMoveEvent
      {
          add {fadd_EditorPointMoveEvent(value); }
          remove {fremove_EditorPointMoveEvent(value); }
      }

      /// <summary>
      ///   Definition of Password event.
      /// </summary>
      public event DRAROVEL_TemplateProducerEvent PasswordEvent
      {
          add {FOnPassword = (DRAROVEL_TemplateProducerEvent)Delegate.Combine(FOnPassword, value); }
          remove {FOnPassword = (DRAROVEL_TemplateProducerEvent)Delegate.Remove(FOnPassword, value); }
      }

      /// <summary>
      ///   Project open event handler.
      /// </summary>
      public event EventHandler ProjectOpenEvent
      {
          add {FOnProjectOpen = (EventHandler)Delegate.Combine(FOnProjectOpen, value); }
          remove {FOnProjectOpen = (EventHandler)Delegate.Remove(FOnProjectOpen, value); }
      }

      /// <summary>
      ///   Project close event handler.
      /// </summary>
      public event EventHandler ProjectCloseEvent
      {
          add {FOnProjectClose = (EventHandler)Delegate.Combine(FOnProjectClose, value); }
          remove {FOnProjectClose = (EventHandler)Delegate.Remove(FOnProjectClose, value); }
      }

      public IGIS_ViewerParent Parent
      {
         get { return  ( oParent );  }
      }

      public string Copyright
      {
         get { return fget_Copyright(); }
      }

      public DRAROVEL_Extent BigExtent 
      { 
        get { return fget_BigExtent() ; } 
      }

      public string BusyText
      { 
        get { return fget_BusyText() ; } 
      }

      public int BusyLevel
      { 
        get { return fget_BusyLevel() ; } 
      }

      public DRAROVEL_Point Center
      { 
        get { return fget_Center() ; } 
        set { fset_Center( value ) ;} 
      }
      /// <summary>
      /// Unlike Center, setting CenterPtg only stores the point without repositioning.
      /// </summary>
      public DRAROVEL_Point CenterPtg 
      { 
        get { return fget_CenterPtg() ; } 
        set { fset_CenterPtg( value ) ;} 
      }

      public DRAROVEL_CSCoordinateSystem CS
      { 
        get { return fget_CS() ; } 
        set { fset_CS( value ) ;} 
      }

      public IGIS_Editor Editor
      { 
        get { return fget_Editor() ; } 
        set { fset_Editor( value ) ;} 
      }

      public DRAROVEL_Extent Extent
      { 
        get { return fget_Extent() ; } 
      }

      public string FileCopyrights
      { 
        get { return fget_FileCopyrights() ; } 
      }

      public DRAROVEL_Extent FullDrawExtent
      {
        get { return fget_FullDrawExtent() ; }
      }

      public bool InPaint  
      { 
        get { return fget_InPaint() ; } 
      }

      public bool IsBusy  
      { 
        get { return fget_IsBusy() ; } 
      }

      public bool IsEmpty
      { 
        get { return fget_IsEmpty() ; } 
      }

      public bool IsLocked
      {
       get { return fget_IsLocked() ; }
      }

      public bool IsTopmost
      {
       get { return fget_IsTopmost() ; }
      }

      public TObjectList<DRAROVEL_LayerAbstract> Items
      { 
        get { return fget_Items() ; }
      }

      public DRAROVEL_LabelsAreaAbstract LabelsReg
      { 
        get { return fget_LabelsReg() ; }
      }

      public double Level
      { 
        get { return fget_Level() ; }
        set { fset_Level( value ) ; }
      }

      public DRAROVEL_MultiUser MultiUserMode
      { 
        get { return fget_MultiUserMode() ; } 
        set { fset_MultiUserMode( value ) ;} 
      }

      public TStringList CustomData
      { 
        get { return fget_CustomData() ; } 
      }

      public int OverlappedExtentMargin
      { 
        get { return fget_OverlappedExtentMargin() ; } 
        set { fset_OverlappedExtentMargin( value ) ;} 
      }

      public int PPI
      { 
        get { return fget_PPI() ; } 
      }

      public DRAROVEL_ConfigAbstract ProjectFile
      { 
        get { return fget_ProjectFile() ; } 
        set { fset_ProjectFile( value ) ;} 
      }

      public string ProjectName
      { 
        get { return fget_ProjectName() ; }
      }

      public int DelayedUpdate
      { 
        get { return fget_DelayedUpdate() ; } 
        set { fset_DelayedUpdate( value ) ;} 
      }

      public int ProgressiveUpdate
      { 
        get { return fget_ProgressiveUpdate() ; } 
        set { fset_ProgressiveUpdate( value ) ;} 
      }

      public DRAROVEL_Extent RestrictedExtent
      { 
        get { return fget_RestrictedExtent() ; } 
        set { fset_RestrictedExtent( value ) ;} 
      }

      public double RotationAngle
      { 
        get { return fget_RotationAngle() ; } 
        set { fset_RotationAngle( value ) ;} 
      }

      public DRAROVEL_Point RotationPoint
      { 
        get { return fget_RotationPoint() ; } 
        set { fset_RotationPoint( value ) ;} 
      }

      public double ScaleAsFloat
      {
        get { return fget_ScaleAsFloat() ; }
        set { fset_ScaleAsFloat( value ) ; }
      }

      public string ScaleAsText
      {
        get { return fget_ScaleAsText() ; }
        set { fset_ScaleAsText( value ) ; }
      }

      public int SystemPPI
      { 
        get { return fget_SystemPPI() ; }
      }

      public IGIS_ViewerParent ViewerParent
      { 
        get { return fget_ViewerParent() ; } 
      }

      public IGIS_ViewerParent ViewerParentRoot
      { 
        get { return fget_ViewerParentRoot() ; } 
      }

      public DRAROVEL_Point Viewport
      { 
        get { return fget_Viewport() ; } 
        set { fset_Viewport( value ) ;} 
      }

      public DRAROVEL_Extent VisibleExtent
      { 
        get { return fget_VisibleExtent() ; } 
        set { fset_VisibleExtent( value ) ;} 
      }

      public double Zoom
      { 
        get { return fget_Zoom() ; } 
        set { fset_Zoom( value ) ;} 
      }

      public double ZoomEx
      { 
        get { return fget_ZoomEx() ; } 
        set { fset_ZoomEx( value ) ;} 
      }

      public IGIS_Viewer MasterViewer
      { 
        get { return fget_MasterViewer() ; } 
        set { fset_MasterViewer( value ) ;} 
      }

      public bool UponDestroy
      {
        get { return fget_UponDestroy() ; }
      }

      public bool AutoStyle
      { 
        get { return fget_AutoStyle() ; } 
        set { fset_AutoStyle( value ) ;} 
      }

      public int BigExtentMargin
      { 
        get { return fget_BigExtentMargin() ; } 
        set { fset_BigExtentMargin( value ) ;} 
      }

      public bool KeepScale
      { 
        get { return fget_KeepScale() ; } 
        set { fset_KeepScale( value ) ;} 
      }

      public DRAROVEL_Color Color
      { 
        get { return fget_Color() ; } 
        set { fset_Color( value ) ;} 
      }

      public int CustomPPI
      { 
        get { return fget_CustomPPI() ; } 
        set { fset_CustomPPI( value ) ;} 
      }

      public int FontScale
      { 
        get { return fget_FontScale() ; } 
        set { fset_FontScale( value ) ;} 
      }

      public bool IncrementalPaint
      { 
        get { return fget_IncrementalPaint() ; } 
        set { fset_IncrementalPaint( value ) ;} 
      }

      public bool TiledPaint
      { 
        get { return fget_TiledPaint() ; } 
        set { fset_TiledPaint( value ) ;} 
      }

      public bool RestrictedDrag
      { 
        get { return fget_RestrictedDrag() ; } 
        set { fset_RestrictedDrag( value ) ;} 
      }

      public DRAROVEL_Color SelectionGisColor
      { 
         get { return fget_SelectionGisColor() ; } 
         set { fset_SelectionGisColor(value) ; }
      }

      public bool SelectionOutlineOnly
      { 
         get { return fget_SelectionOutlineOnly() ; } 
         set { fset_SelectionOutlineOnly(value) ; }
      }

      public int SelectionTransparency
      { 
         get { return fget_SelectionTransparency() ; } 
         set { fset_SelectionTransparency(value) ; }
      }

      public int SelectionWidth
      { 
         get { return fget_SelectionWidth() ; }
         set { fset_SelectionWidth(value) ; }
      }

      public bool UseAnimations
      { 
        get { return fget_UseAnimations() ; } 
        set { fset_UseAnimations( value ) ;} 
      }

      public bool UseRTree
      { 
        get { return fget_UseRTree() ; } 
        set { fset_UseRTree( value ) ;} 
      }

      public IGIS_HierarchyManager Hierarchy
      { 
        get { return fget_Hierarchy() ; } 
      }

      public double TemporaryScaleInternal
      { 
        get { return fget_TemporaryScaleInternal() ; } 
        set { fset_TemporaryScaleInternal( value ) ;} 
      }

      public DRAROVEL_Extent TemporaryVisibleExtent
      {
        get { return fget_TemporaryVisibleExtent() ; }
        set { fset_TemporaryVisibleExtent( value ) ; }
      }

    public long ChangeHash(
    )
    {
      // false means non-persistent layers are hashed too, unlike the hash MustSave uses.
      return computeHash(false);
    }

    public int PixelsToTwips(
     int _size
     )
    {
      // The sign is dropped; 48 pixels at PPI 96 are 720 twips.
      return (int)RoundS( 1.0 * Abs( _size ) * 1440 / PPI ) ;
    }

    public int TwipsToPixels(
      int      _size
      )
    {
      int result;

      // Negative sizes fall into three ranges: at or below -2000000000 the remainder is scaled by
      // FZoom/100, at or below -1000000000 it is scaled by scale, PPI and a constant, and any
      // other negative size is taken as that many pixels.
      if ( _size < 0 )
      {
        if ( _size <= -2000000000 )
          result = (int)RoundS( 1.0 * ( -_size % 2000000000 ) * FZoom / 100 );
        else if ( _size <= -1000000000 )
          result = (int)RoundS( 1.0 * ( -_size % 1000000000 ) * FScale * PPI / 1440 * 56.692913386 );
        else
          result = -_size ;
        if ( result > 4096 )
          result = 4098;
      }
      else if ( _size > 0 )
      {
        // Values from 1000000000 upward use the remainder scaled by scale and PPI; ordinary values
        // turn twips into pixels, with 720 twips at PPI 96 giving 48; anything under one pixel,
        // such as 10 twips, gives 1, so a positive size never vanishes.
        if ( _size >= 2000000000 )
          result = (int)RoundS( 1.0 * ( _size % 2000000000 ) * FScale * PPI / 1440.0 );
        else if ( _size >= 1000000000 )
          result = (int)RoundS( 1.0 * ( _size % 1000000000 ) * FScale * PPI / 1440.0 );
        else if ( 1.0 * _size * PPI > 1440 )
          result = (int)RoundS( 1.0 * _size * PPI / 1440.0 );
        else
          result = 1 ;
        // Positive results are capped at 4096 pixels; 0 gives 0.
        if ( result > 4096 )
          result = 4096;
      }
      else
        result = 0 ;

      return result;
    }

    public int TwipsToPoints(
      int _size
      )
    {
      int result;

      // This one negative value is passed through unchanged.
      if ( _size == -268435455 )
        result = -268435455;
      else if ( _size < 0 )
      {
        // Ordinary negative values are pixels turned into points through twips, at 20 twips per
        // point: -12 at PPI 96 gives 12*15/20 = 9.
        if ( _size <= -2000000000 )
          result = (int)RoundS( 1.0 * ( -_size % 2000000000 ) * FZoom / 100 );
        else if ( _size <= -1000000000 )
          result = (int)RoundS( 1.0 * ( -_size % 1000000000 ) * FScale * 2.834645669291 );
        else
          result = (int)RoundS( -_size * ( 1440.0 / PPI ) / 20 ) ;
        if ( result > 2048 )
          result = 2048;
      }
      else if ( _size > 0 )
      {
        // Positive values are twips, or encoded scaled remainders above 1000000000, divided by 20
        // to give points: 240 gives 12; results are capped at 2048.
        if ( _size >= 2000000000 )
          result = (int)RoundS( 1.0 * ( _size % 2000000000 ) * FScale / 20.0 );
        else if ( _size >= 1000000000 )
          result = (int)RoundS( 1.0 * ( _size % 1000000000 ) * FScale / 20.0 );
        else
          result = (int)RoundS( 1.0 * _size / 20.0 ) ;
        if ( result > 2048 )
          result = 2048;
      }
      else
        result = 0 ;

      return result;
    }

      /// <summary>
      ///   Shifts viewport by a specified value:
      ///   equation for X direction is:
      ///   Extent.XMin + ( ( _ptg.X - Extent.XMin - Viewport.X) * Zoom );
      /// </summary>
      /// <param name="_dx">
      ///   pixels&\oslash; to the left
      /// </param>
      /// <param name="_dy">
      ///   pixels&\oslash; to the bottom
      /// </param>
      public virtual void MoveViewport(
           ref int _dx,
           ref int _dy
      )
      {
        DRAROVEL_Extent ext;
        int    cW;
        int    cH;
        double xx;
        double yy;
        double xx1, yy1;
        double xx2, yy2;
        double xext;
        double yext;

        // xx and yy are the canvas size in map units at the current zoom.
        cW = oParent.ControlCanvasWidth();
        cH = oParent.ControlCanvasHeight();

        xx = cW / FZoom;
        yy = cH / FZoom;

        ext = this.Extent;
        xext = Abs( ext.XMax - ext.XMin );
        yext = Abs( ext.YMax - ext.YMin );

        // The big extent sets the drag limits, so the margin decides how far past the data the
        // user can drag.
        ext = this.BigExtent;
        xx1 = Abs( ext.XMax - ext.XMin );
        yy1 = Abs( ext.YMax - ext.YMin );

        // Without restricted drag the shift is applied as given.
        if ( RestrictedDrag )
        {
          // When the big extent is wider than the view, the viewport stays between its left edge
          // and the point where its right edge meets the canvas edge, and _dx is changed to the
          // shift actually allowed so the caller learns it.
          if ( xx1 > xx )
          {
            xx1 = ext.XMin - this.Extent.XMin;
            xx2 = ext.XMax - this.Extent.XMin - xx;

            // _dx is in pixels, so it is divided by the zoom before the check; the clamped value
            // is turned back into pixels with rounding.
            if ( ( FViewport.X + _dx / this.Zoom ) < xx1 )
              _dx = (int)RoundS( ( xx1 - FViewport.X ) * this.Zoom );
            else if ( ( FViewport.X + _dx / this.Zoom ) > xx2 )
              _dx = (int)RoundS( ( xx2 - FViewport.X ) * this.Zoom );
          }
          else
          {
            // When the view is wider than the big extent, the data is centered instead of dragged:
            // a view 400 units wide over a 300-unit extent puts the viewport at -50, so the extent
            // starts 50 units in from the left edge.
            xx1 = -(xx - xext) / 2;
            _dx = (int)RoundS( ( xx1 - FViewport.X ) * this.Zoom );
          }

          // The vertical axis follows the same two rules with the height.
          if ( yy1 > yy )
          {
            yy1 = ext.YMin - this.Extent.YMin;
            yy2 = ext.YMax - this.Extent.YMin - yy;

            if ( ( FViewport.Y + _dy / this.Zoom ) < yy1 )
              _dy = (int)RoundS( ( yy1 - FViewport.Y ) * this.Zoom );
            else if ( ( FViewport.Y + _dy / this.Zoom ) > yy2 )
              _dy = (int)RoundS( ( yy2 - FViewport.Y ) * this.Zoom );
          }
          else
          {
            yy1 = -(yy - yext) / 2;
            _dy = (int)RoundS( ( yy1 - FViewport.Y ) * this.Zoom );
          }
        }

        // The final pixel shift is turned into map units and added.
        FViewport.X = FViewport.X + _dx / this.Zoom;
        FViewport.Y = FViewport.Y + _dy / this.Zoom;

        // Called even when the shift is zero; it only has an effect while locked.
        invalidateLocked();
      }

      public void MoveViewportEx(
           ref double _dx,
           ref double _dy
      )
      {
        DRAROVEL_Extent ext;
        int    cW;
        int    cH;
        double xx;
        double yy;
        double xx1, yy1;
        double xx2, yy2;
        double xext;
        double yext;

        cW = oParent.ControlCanvasWidth();
        cH = oParent.ControlCanvasHeight();

        xx = cW / FZoom;
        yy = cH / FZoom;

        ext = this.Extent;
        xext = Abs( ext.XMax - ext.XMin );
        yext = Abs( ext.YMax - ext.YMin );

        ext = this.BigExtent;
        xx1 = Abs( ext.XMax - ext.XMin );
        yy1 = Abs( ext.YMax - ext.YMin );

        // Same clamping as MoveViewport, but the shift is already in map units so no pixel
        // rounding happens.
        if ( RestrictedDrag )
        {
          if ( xx1 > xx )
          {
            xx1 = ext.XMin - this.Extent.XMin;
            xx2 = ext.XMax - this.Extent.XMin - xx;

            if ( ( FViewport.X + _dx ) < xx1 )
              _dx = xx1 - FViewport.X;
            else if ( ( FViewport.X + _dx ) > xx2 )
              _dx = xx2 - FViewport.X;
          }
          else
          {
            xx1 = -(xx - xext) / 2;
            _dx = xx1 - FViewport.X;
          }

          if ( yy1 > yy )
          {
            yy1 = ext.YMin - this.Extent.YMin;
            yy2 = ext.YMax - this.Extent.YMin - yy;

            if ( ( FViewport.Y + _dy ) < yy1 )
              _dy = yy1 - FViewport.Y;
            else if ( ( FViewport.Y + _dy ) > yy2 )
              _dy = yy2 - FViewport.Y;
          }
          else
          {
            yy1 = -(yy - yext) / 2;
            _dy = yy1 - FViewport.Y;
          }
        }

        FViewport.X = FViewport.X + _dx;
        FViewport.Y = FViewport.Y + _dy;

        // Unlike MoveViewport, a zero shift requests no repaint.
        if ( ( _dx != 0 ) || ( _dy != 0 ) )
          invalidateLocked();
      }

      /// <summary>
      ///   Shifts viewport by a specified value scale.
      ///   equation for X direction is:
      ///     Extent.XMin + ( ( _ptg.X - Extent.XMin - Viewport.X) * Zoom );
      /// </summary>
      /// <param name="_x">
      ///   pixels&\oslash; to the left
      /// </param>
      /// <param name="_y">
      ///   pixels&\oslash; to the bottom
      /// </param>
      public void SetViewport(
        ref double _x,
        ref double _y
      )
      {
        // Only a real change moves the viewport and requests a repaint.
        if ( ( FViewport.X != _x ) || ( FViewport.Y != _y ) )
        {
          FViewport.X = _x;
          FViewport.Y = _y;

          invalidateLocked();
        }
      }

      /// <summary>
      ///   Centre viewport.
      /// </summary>
      /// <param name="_ptg">
      ///   point to be centered
      /// </param>
      public  void  CenterViewport(
        DRAROVEL_Point _ptg
      )
      {
        // Same effect as setting Center: store the point, then reposition.
        CenterPtg = _ptg;
        Reposition();
      }

      /// <summary>
      ///   Set the coordinate system type according to given WKT coordinate system.
      /// </summary>
      /// <param name="_wkt">
      /// WKT coordinate system
      /// </param>
      public void SetCSByWKT(
            string _wkt
            )
      {
        // A blank string resets to the unknown CS through the CS setter.
        string s = Trim(_wkt);
        if (IsStringEmpty(s))
          CS = null;
        else
          CS = DRAROVEL_CSFactory.ByWKT(s);
      }


      /// <summary>
      ///   Set the coordinate system type according to given EPSG code.
      /// </summary>
      /// <param name="_epsg">
      ///   EPSG code
      /// </param>
      public void SetCSByEPSG(
            int _epsg
            )
      {
        // Codes of 0 or less reset to the unknown CS.
        if (_epsg <= 0)
          CS = null;
        else
          CS = DRAROVEL_CSFactory.ByEPSG(_epsg);
      }

      /// <summary>
      ///   Set the coordinate system type according to given WKT file.
      /// </summary>
      /// <param name="_path">
      ///   path to WKT file
      /// </param>
      public void SetCSByWKTFile(
            string _path
            )
      {
        TStringList wktl;

        wktl = new TStringList();
        try
        {
          // A missing file resets to the unknown CS instead of throwing.
          if (!__Global.SafeFileExists(_path))
            CS = null;
          else
          {
            // The whole file text goes to SetCSByWKT, which trims it.
            wktl.LoadFromFile(_path);
            SetCSByWKT (wktl.Text);
          }
        }
        finally
        {
          object obj = wktl;
          FreeObject( ref obj );
          wktl = (TStringList)obj;
        }
      }

      /// <summary>
      ///  Rotate an input point according to a rotation angle.
      /// </summary>
      /// <param name="_ptg">
      ///   input unrotated point
      /// </param>
      /// <returns>
      ///   rotated point
      /// </returns>
      public DRAROVEL_Point RotatedPoint(
        DRAROVEL_Point _ptg
      )
      {
        return rotatePtg( _ptg ) ;
      }

      /// <summary>
      ///  Unrotate an input point according to a rotation angle.
      /// </summary>
      /// <param name="_ptg">
      ///   input rotated point
      /// </param>
      /// <returns>
      ///   unrotated point
      /// </returns>
      public DRAROVEL_Point UnrotatedPoint(
        DRAROVEL_Point _ptg
      )
      {
        return unrotatePtg( _ptg ) ;
      }

       /// <summary>
       ///  Rotate an input point according to a rotation angle.
       /// </summary>
       /// <param name="_ptg">
       ///   input unrotated point
       /// </param>
       /// <returns>
       ///   rotated point
       /// </returns>
      public DRAROVEL_Point3D RotatedPoint3D(
        DRAROVEL_Point3D _ptg
      )
      {
        return rotatePtg3D( _ptg ) ;
      }

      /// <summary>
      ///  Rotate an input point according to a rotation angle.
      /// </summary>
      /// <param name="_ptg">
      ///   input unrotated point
      /// </param>
      public void RotatedPoint3D_ref(
        ref DRAROVEL_Point3D _ptg
      )
      {
        rotatePtg3D_ref( ref _ptg ) ;
      }

      /// <summary>
      ///  Unrotate an input point according to a rotation angle.
      /// </summary>
      /// <param name="_ptg">
      ///   input rotated point
      /// </param>
      /// <returns>
      ///   unrotated point
      /// </returns>
      public DRAROVEL_Point3D UnrotatedPoint3D(
        DRAROVEL_Point3D _ptg
      )
      {
        return unrotatePtg3D( _ptg ) ;
      }

      /// <summary>
      ///  Unrotate an input point according to a rotation angle.
      /// </summary>
      /// <param name="_ptg">
      ///   input rotated point
      /// </param>
      public void UnrotatedPoint3D_ref(
        ref DRAROVEL_Point3D _ptg
      )
      {
        unrotatePtg3D_ref( ref _ptg ) ;
      }

      /// <summary>
      ///  Rotate an input Extent according to the current control rotation angle.
      /// </summary>
      /// <param name="_extent">
      ///   input unrotated extent
      /// </param>
      /// <returns>
      ///   rotated extent
      /// </returns>
      public DRAROVEL_Extent RotatedExtent(
        DRAROVEL_Extent _extent
      )
      {
        // All four corners are rotated and their bounding box returned, so for a nonzero angle the
        // box is larger than the rotated shape: a 0..2 square turned a quarter turn about the
        // origin gives X -2..0 and Y 0..2.
        var pt1 = rotatePtg( GisPoint(_extent.XMin, _extent.YMin) );
        var pt2 = rotatePtg( GisPoint(_extent.XMin, _extent.YMax) );
        var pt3 = rotatePtg( GisPoint(_extent.XMax, _extent.YMax) );
        var pt4 = rotatePtg( GisPoint(_extent.XMax, _extent.YMin) );
        var extent = GisExtent(
              Min(Min(Min(pt1.X, pt2.X), pt3.X), pt4.X),
              Min(Min(Min(pt1.Y, pt2.Y), pt3.Y), pt4.Y),
              Max(Max(Max(pt1.X, pt2.X), pt3.X), pt4.X),
              Max(Max(Max(pt1.Y, pt2.Y), pt3.Y), pt4.Y)
          );
        return extent;
      }

      /// <summary>
      ///  Unrotate an input Extent according to the current control rotation angle.
      /// </summary>
      /// <param name="_extent">
      ///   input rotated extent
      /// </param>
      /// <returns>
      ///   unrotated extent
      /// </returns>
      public DRAROVEL_Extent UnrotatedExtent(
        DRAROVEL_Extent _extent
      )
      {
        // Same bounding-box approach with the inverse rotation.
        var pt1 = unrotatePtg( GisPoint(_extent.XMin, _extent.YMin) );
        var pt2 = unrotatePtg( GisPoint(_extent.XMin, _extent.YMax) );
        var pt3 = unrotatePtg( GisPoint(_extent.XMax, _extent.YMax) );
        var pt4 = unrotatePtg( GisPoint(_extent.XMax, _extent.YMin) );
        var extent = GisExtent(
              Min(Min(Min(pt1.X, pt2.X), pt3.X), pt4.X),
              Min(Min(Min(pt1.Y, pt2.Y), pt3.Y), pt4.Y),
              Max(Max(Max(pt1.X, pt2.X), pt3.X), pt4.X),
              Max(Max(Max(pt1.Y, pt2.Y), pt3.Y), pt4.Y)
          );
        return extent;
      }

    /// <summary>
    ///   <para>
    ///     Add a layer to the viewer.
    ///   </para>
    ///   <para>
    ///     Object's LayerIndexManager property is set to Viewer's LayerIndexManager.
    ///   </para>
    /// </summary>
    /// <param name="_layer">
    ///   layer to be added
    /// </param>
    public void Add(
      DRAROVEL_LayerAbstract _layer
    )
    {
      string      wL_name;
      TStringList wL_FSQ;
      DRAROVEL_Layer  layer ;
      object      wL_obj;

      // When painting cannot be synchronized the layer is dropped silently, and so is a null
      // layer.
      if ( !SynchronizePaint( true ) ) return;
      if ( _layer == null ) return;

      layer = _layer as DRAROVEL_Layer ;

      // The layer is attached before naming, events and Prepare so that all of them can reach this
      // viewer.
      layer.ViewerReParent( viewerRef ) ;

      // Automatic naming applies only when the layer has no name; a local existing file gives its
      // file name without extension.
      if ( IsStringEmpty( layer.Name ) )
      {
        if ( !IsServerPath( layer.Path ) && __Global.SafeFileExists( layer.Path ) )
          wL_name = GetFileNameNoExt( layer.Path );
        else
        {
          wL_FSQ = new TStringList(  ) ;
          try
          {
            // Other paths are read as SQL-style parameters, trying the "Layer" value first and
            // then "NAME".
            ReadSQLParamsFromPath( layer.Path, wL_FSQ ) ;
            wL_name = wL_FSQ.get_Values( "Layer" );
          }
          finally
          {
            wL_obj = wL_FSQ;
            FreeObject( ref wL_obj );
            wL_FSQ = (TStringList)wL_obj;
          }

          if ( IsStringEmpty( wL_name ) )
          {
            wL_FSQ = new TStringList(  ) ;
            try
            {
              ReadSQLParamsFromPath( layer.Path, wL_FSQ ) ;
              wL_name = wL_FSQ.get_Values( "NAME" );
            }
            finally
            {
              wL_obj = wL_FSQ;
              FreeObject( ref wL_obj );
              wL_FSQ = (TStringList)wL_obj;
            }
          }

          // The server name is used only when it differs from the whole path.
          if ( IsStringEmpty( wL_name ) )
          {
            wL_name = GetServerName( layer.Path );
            if ( wL_name == layer.Path )
              wL_name = "" ;
          }

          // The last fallback is the default layer name from the resources.
          if ( IsStringEmpty( wL_name ) )
            wL_name = _rsrc( GIS_RS_GENERAL_DEFAULT_LAYERNAME ) ;
        }

        // The generated name is made unique, so the duplicate check below can only fail for a name
        // the caller set.
        layer.Name = uniqueLayerName( wL_name ) ;
      }

      // LayerAdd fires before the layer is prepared or opened.
      if ( FOnLayerAdd != null )
        FOnLayerAdd( this, new DRAROVEL_LayerEventArgs( layer ) );

      if ( FOnPassword != null ) layer.FOnPassword = FOnPassword;
      // Layers that are not opened yet are prepared; opened ones get the automatic style only when
      // AutoStyle is on.
      if ( !layer.IsOpened )
        layer.Prepare();
      else if ( AutoStyle )
        layer.ApplyAutoStyle();

      if ( IsStringEmpty( layer.Caption ) )
        layer.Caption = layer.Name ;

      // A duplicate name throws after the layer has been attached, announced and prepared, but
      // before it enters Items.
      if ( Get( layer.Name ) != null )
        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYEREXIST ),
                                  layer.Name,
                                  0
        );

      // From here on Items owns the layer and frees it.
      Items.Add( layer );

      // Layers are opened unless the "DRAROVEL_Viewer.OpenNonActive" metadata is false and the layer
      // is inactive.
      if ( GisMetadataAsBoolean( "DRAROVEL_Viewer.OpenNonActive", true ) || layer.Active )
        layer.Open();

      // While the viewer still holds the unknown CS object, compared by reference, the first
      // layer's CS is adopted if its EPSG differs.
      if ( ( (object)this.FCS == (object)CSUnknownCoordinateSystem() ) && ( Items.Count == 1 ) && ( this.FCS.EPSG != layer.CS.EPSG ) )
      {
        this.FCS = layer.CS;
        this.Parent.ControlExtentChanged();
      }

      // The new layer's extent joins the map extent.
      RecalcExtent() ;

      // Assigning the property to itself runs the UseRTree setter again on the new layer.
      if ( _layer is DRAROVEL_LayerVector )
        (_layer as DRAROVEL_LayerVector).UseRTree = (_layer as DRAROVEL_LayerVector).UseRTree;

      // Only persistent layers mark the project as modified.
      if ( layer.IsPersistent )
        bModified = true ;
    }

    /// <summary>
    ///   Rebuild layer hierarchy from the project file.
    /// </summary>
    public void AddHierarchy(
    )
    {
      // Order matters: existing groups are cleared, the hierarchy is loaded from the project file,
      // the other layers are added, and the modified flag is cleared because loading is no user
      // change.
      FHierarchy.ClearGroups();
      FHierarchy.LoadHierarchy( ProjectFile );
      FHierarchy.AddOtherLayers();
      FHierarchy.IsModified = false;
    }

    /// <summary>
    ///   Increase viewer lock counter.
    /// </summary>
    public void Lock(
      )
    {
      // Locks nest; each Lock needs one Unlock before held-back repaints go out.
      lockState.Level = lockState.Level + 1;
    }

    /// <summary>
    ///   Increase viewer lock counter.
    /// </summary>
    public void ReParentLock(
      )
    {
      // This counter is separate from Level and does not affect IsLocked.
      lockState.Reparent = lockState.Reparent + 1;
    }

    /// <summary>
    ///   Decrease viewer lock counter.
    /// </summary>
    public void ReParentUnlock(
      )
    {
      lockState.Reparent = lockState.Reparent - 1;
    }

    /// <summary>
    ///   Reparent control.
    /// </summary>
    /// <param name="_parent">
    ///   new parent
    /// </param>
    public IGIS_ViewerParent ReParent(
        IGIS_ViewerParent _parent
    )
    {
      // The previous parent is returned so the caller can put it back later.
      IGIS_ViewerParent result = oParent;
      oParent = _parent;
      // The new parent may report a different PPI, so the cache is cleared.
      iPPI = 0 ;
      return result;
    }

    /// <summary>
    ///   Attach layer to the viewer.<br />
    ///   To detach a layer call method with 'nil' as a parameter.
    /// </summary>
    /// <param name="_layer">
    ///   layer to be attached
    /// </param>
    public IGIS_Viewer AttachLayer(
      DRAROVEL_LayerAbstract _layer
    )
    {
      IGIS_Viewer result;

      // A null layer returns null at once.
      if ( _layer == null )
        return null ;

      // The layer's previous viewer is returned through its reference wrapper, or null when it had
      // none.
      if ( (_layer as DRAROVEL_Layer).Viewer != null )
        result = (_layer as DRAROVEL_Layer).Viewer.Ref ;
      else
        result = null ;

      (_layer as DRAROVEL_Layer).ViewerReParent( viewerRef );
      return result;
    }

    /// <summary>Open a new project file.</summary>
    /// <param name="_path">
    ///   path of project file or layer for one layer project
    /// </param>
    public void Open(
        string _path
      )
     {
       // Strict by default: missing layers are reported as an error.
       Open(_path, true);
     }

    /// <summary>Open a new project file.</summary>
      /// <param name="_path">
      ///   path to file or project name; for a project file
      ///   must be either ttkgp or ttkproject file; if path is empty string,
      ///   project will be closed
      /// </param>
      /// <param name="_strict">
      ///   when true, if any layer is missed whole project will not open</param>
     public void Open(
        string _path,
        bool   _strict
      )
      {
        string             strnew;
        DRAROVEL_ImportProject wL_import;
        DRAROVEL_Config        wL_config;

        // When painting cannot be synchronized, nothing happens and the finally block does not
        // run.
        if ( !SynchronizePaint( true ) ) return;
        try
        {
          // An empty path returns here, and the finally block still clears the modified flag and
          // allows upgrading.
          if ( IsStringEmpty( _path ) ) return;

          // Local paths are expanded to full paths; server paths are used as given.
          if ( !IsServerPath( _path ) )
            strnew = ExpandFileNameEx( _path );
          else
            strnew = _path ;

          // Raised before anything is loaded; for a project or layer path, OpenEx raises the same
          // event again after closing the current project.
          if ( FOnProjectOpen != null )
            FOnProjectOpen( this, new EventArgs() );

          wL_import = new DRAROVEL_ImportProject( this );
          try
          {
            // Foreign formats the importer supports are imported into an empty viewer instead of
            // being opened directly.
            if ( wL_import.IsSupported( strnew ) )
            {
              // An empty path makes OpenEx close the current project and return.
              OpenEx( null, "", _strict ); //open empty
              wL_import.Import( strnew );
              // The import's temporary folder is kept so that Close can delete it.
              fLastProjectImportDir = wL_import.TemporaryDir;
              return;
            }
          }
          finally
          {
            // The importer is freed on every path, including the early return after an import.
            object obj = wL_import;
            FreeObject( ref obj );
            wL_import = (DRAROVEL_ImportProject)obj;
          }

          // Project files get a config; any other path opens as a single layer with a null config.
          if ( DRAROVEL_ConfigFactory.IsProject( strnew ) )
            wL_config = DRAROVEL_ConfigFactory.CreateConfig( null, _path );
          else
            wL_config = null;

          OpenEx( wL_config, strnew, _strict ) ;
        }
        finally
        {
          // Runs on every path after synchronization, so a freshly opened project is never
          // modified and may be upgraded on its first save.
          bModified = false ;
          bUpgradable = true;
        }
      }

      /// <summary>
      ///   Open a project from a given config file.
      /// </summary>
      /// <param name="_configFile">
      ///   project config file or null for a single layer
      /// </param>
      /// <param name="_path">
      ///   path of project file or layer
      /// </param>
      public void OpenEx(
        DRAROVEL_ConfigAbstract _configFile,
        string              _path
      )
      {
        OpenEx( _configFile, _path, true );
      }

      /// <summary>
      ///   Open a project from a given config file.
      /// </summary>
      /// <param name="_configFile">
      ///   project config file or null for a single layer
      /// </param>
      /// <param name="_path">
      ///   path of project file or layer
      /// </param>
      /// <param name="_strict">
      ///   when true, missing layers are reported as an error
      /// </param>
      public void OpenEx(
        DRAROVEL_ConfigAbstract _configFile,
        string              _path,
        bool                _strict
      )
      {
        string      wL_errors;
        bool        wL_abort;
        bool        wL_busy;
        string      wL_dir;
        string      wL_oldcfg;
        DRAROVEL_Extent wL_ext;
        DRAROVEL_Layer  wL_layer;
        int         wL_count;
        object      wL_obj;

        // When painting cannot be synchronized the call returns before anything is closed.
        if ( !SynchronizePaint( true ) ) return;

        wL_busy   = false;
        wL_abort  = false;
        wL_errors = "";
        // Marks the open so nested SynchronizePaint calls return true; the finally block clears
        // it.
        bUponOpen = true;
        try
        {
          // The current project is always closed first, even when _path is empty.
          Close();
          // The color before the project's own background is applied, put back later by Close.
          oldColor = FColor;
          if ( IsStringEmpty( _path ) ) return;

          if ( FOnProjectOpen != null )
            FOnProjectOpen( this, new EventArgs() );

          bModified = false;
          wL_dir = GetFileDir( _path );

          // A config that is a project loads each listed layer; anything else opens _path as one
          // layer.
          if ( ( _configFile != null ) && ( _configFile as DRAROVEL_Config ).IsProject )
          {
            FProjectFile = _configFile as DRAROVEL_Config;
            // Busy progress runs from 1 to 5 while reading the project settings, then from 5 to
            // 100 over the layers.
            BusyPrepare( this, Format( _rsrc( GIS_RS_BUSY_OPEN ), new object[] { GetFileNameNoExt( _path ) } ) );
            wL_busy = true;
            BusyShake( this, 1, 100, ref wL_abort );
            ReadConfig();
            BusyShake( this, 5, 100, ref wL_abort );
            FProjectName = _path;
            try
            {
              // Locked while loading so layer additions and extent changes collect their repaint
              // requests into one, sent by the Unlock below.
              Lock();
              wL_count = FProjectFile.PrjLayersCount;
              for ( int i = 1; i <= wL_count; i++ )
              {
                // Layer i of n reports 5 + 95*i/n, so the last layer always reports 100.
                BusyShake( this, RoundS( 5.0 + i * 95.0 / wL_count ), 100, ref wL_abort );
                // Layer paths in the project are taken relative to the project folder.
                wL_layer = GisCreateLayer( FProjectFile[i], GetPathAbsolute( wL_dir, FProjectFile.get_PrjLayerPath( i ) ) );
                if ( wL_layer != null )
                {
                  // Non-strict opening adds only layers whose file or server path exists and frees
                  // the others silently; strict opening tries them all.
                  if ( _strict || IsFileOrServerPath( GetPathAbsolute( wL_dir, wL_layer.Path ) ) )
                  {
                    try
                    {
                      Add( wL_layer );
                    }
                    catch ( Exception e )
                    {
                      // Remove gives a negative index when the layer never reached Items, so it is
                      // freed here; otherwise the owning list freed it.
                      if ( Items.Remove( wL_layer ) < 0 )
                      {
                        wL_obj = wL_layer;
                        FreeObject( ref wL_obj );
                      }
                      wL_layer = null;
                      // Failures are collected only in strict mode and thrown together at the end;
                      // loading goes on with the next layer.
                      if ( _strict )
                        wL_errors = wL_errors + "\r\n" + e.Message;
                      continue;
                    }
                    // The project may name a different config file for the layer; the config is
                    // read again only when the name changed.
                    wL_oldcfg = wL_layer.ConfigName;
                    wL_layer.ConfigName = GetPathAbsolute( wL_dir, FProjectFile.get_PrjLayerConfig( i ) );
                    if ( wL_layer.ConfigName != wL_oldcfg )
                      wL_layer.ReadConfig();
                  }
                  else
                  {
                    wL_obj = wL_layer;
                    FreeObject( ref wL_obj );
                    wL_layer = (DRAROVEL_Layer)wL_obj;
                  }
                }
                else
                {
                  // A layer type that cannot be created is reported only in strict mode.
                  if ( _strict )
                    wL_errors = wL_errors + "\r\n" +
                                new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERUNKNOWN ),
                                                    FProjectFile.get_PrjLayerPath( i ),
                                                    0
                                                  ).Message;
                }
                // An abort from the busy event stops loading further layers but keeps those
                // already loaded.
                if ( wL_abort ) break;
              }

              // The hierarchy is rebuilt and the view goes to full extent first, so that full
              // extent values serve as defaults for the saved visible extent.
              AddHierarchy();
              FullExtent();

              // Selects the project-level section, where the visible extent is stored.
              FProjectFile.SetLayer( null );
              wL_ext = default(DRAROVEL_Extent);
              wL_ext.XMin = FProjectFile.ReadFloat( "VisibleExtent.XMin", VisibleExtent.XMin );
              wL_ext.XMax = FProjectFile.ReadFloat( "VisibleExtent.XMax", VisibleExtent.XMax );
              wL_ext.YMin = FProjectFile.ReadFloat( "VisibleExtent.YMin", VisibleExtent.YMin );
              wL_ext.YMax = FProjectFile.ReadFloat( "VisibleExtent.YMax", VisibleExtent.YMax );
              // The saved visible extent is applied last and overrides the full extent.
              VisibleExtent = wL_ext;
            }
            finally
            {
              // Sends the repaint collected while loading and clears the modified flag that
              // loading set.
              Unlock();
              bModified = false;
            }
          }
          else
          {
            // Single layer: a failed Add or extent step removes or frees the layer and passes the
            // error on.
            wL_layer = GisCreateLayer( "", _path );
            if ( wL_layer != null )
            {
              try
              {
                Add( wL_layer );
                AddHierarchy();
                FullExtent();
              }
              catch ( Exception )
              {
                if ( Items.Remove( wL_layer ) < 0 )
                {
                  wL_obj = wL_layer;
                  FreeObject( ref wL_obj );
                }
                wL_layer = null;
                throw;
              }
            }
          }
        }
        finally
        {
          // When any opened layer has an unknown CS, the viewer CS is reset to unknown as well.
          for ( int i = 0; i < Items.Count; i++ )
          {
            wL_layer = Items[i] as DRAROVEL_Layer;
            if ( wL_layer.IsOpened && ( wL_layer.CS is DRAROVEL_CSUnknownCoordinateSystem ) )
            {
              CS = null;
              break;
            }
          }
          // Released only if this call did BusyPrepare, keeping the busy stack balanced on all
          // paths.
          if ( wL_busy )
            BusyRelease( this );
          bModified = false;
          bUponOpen = false;
          // The hash baseline is taken with all layers included, while SaveProject and MustSave
          // use the persistent-only hash.
          iLastHash = ChangeHash();
          // Missing-layer errors are thrown only after cleanup, so the layers that loaded stay
          // open.
          if ( !IsStringEmpty( wL_errors ) )
            throw new EGIS_Exception( _rsrc( GIS_RS_ERR_LAYERMISSED ), wL_errors, 0 );
        }
      }

      /// <summary>
      ///   Close all layers.
      /// </summary>
      public virtual void  Close(
      )
      {
        DRAROVEL_Layer l;
        object     obj;

        // When painting cannot be synchronized nothing is closed.
        if ( !SynchronizePaint( true ) ) return;

        // Subscribers get event 4 only when there were layers.
        if ( Items.Count > 0 )
          NotifySubscribers( 4, this ) ;

        Parent.ControlClose() ;

        if ( FOnProjectClose != null )
          FOnProjectClose( this, new EventArgs() );

        // The pre-open color is put back only if OpenEx stored one.
        if ( oldColor.ARGB != DRAROVEL_Color.None.ARGB )
          FColor = oldColor ;

        // The shared password list is cleared only when a project with layers was open.
        if ( Items.Count > 0 )
           GisPasswordList().Clear();

        // While destroying, the hierarchy groups are left alone.
        if ( ( FHierarchy != null ) && ( !UponDestroy ) )
          FHierarchy.ClearGroups();

        // Walks backwards so removals do not shift the indexes still to be visited.
        for ( int i = Items.Count - 1; i >= 0; i-- )
        {
          l = Items[i] as DRAROVEL_Layer ;

          // While the list owns its layers, a layer whose viewer is not this one is polled every
          // 100 ms, reassigning its Viewer property to itself each time.
          while ( Items.OwnsObjects && ( (object)l.Viewer != (object)viewerRef ) )
          {
            l.Viewer = l.Viewer ;
            Sleep(100);
          }

          // Layers attached to another viewer are skipped for events and snapping but are still
          // removed by Clear.
          if ( (object)l.Viewer != (object)viewerRef ) continue ;

          if ( FOnLayerDelete != null )
            FOnLayerDelete( this, new DRAROVEL_LayerEventArgs( l ) );

          if ( Editor != null )
              oEditor.RemoveSnapLayer( l );
        }

        // The owning list frees every layer here.
        Items.Clear() ;
        FExtent = GisNoWorld();
        FProjectName = "";
        // The project config is freed and the name cleared, so SaveProject and MustSave treat the
        // viewer as having no project.
        obj = FProjectFile;
        FreeObject( ref obj );
        FProjectFile = (DRAROVEL_Config)obj;

        // A folder left by an import is deleted now that its project is closed.
        if ( !IsStringEmpty( fLastProjectImportDir ) )
        {
          DeleteDirectory( fLastProjectImportDir );
          fLastProjectImportDir = "";
        }

        // Zoom goes back to the same start value doCreate uses.
        FZoom = 1.0031415926535898;
        // Restores the color and paint mode that ReadConfig saved before applying project values.
        if ( oldProperties.Modified )
        {
          Color = oldProperties.Color;
          IncrementalPaint = oldProperties.IncrementalPaint;
          oldProperties.Modified = false ;
        }
        // Outside destruction, the control is redrawn empty and the CS reset to unknown.
        if ( !UponDestroy )
        {
          oParent.ControlUpdateWholeMap();
          CS = null;
        }
        bModified = false ;
      }

      /// <summary>
      ///   Read a parameter from xml file.
      /// </summary>
      public void ReadConfig(
      )
      {
        // Without a project file nothing is read.
        if ( ProjectFile == null ) return ;

        // Selects the project-level section instead of a layer section.
        FProjectFile.SetLayer( null ) ;

        // The current color and paint mode are saved so Close can restore them after the project
        // values replace them.
        oldProperties.Modified = true;
        oldProperties.Color = Color;
        oldProperties.IncrementalPaint = IncrementalPaint;
        // The current values serve as defaults when the project lacks a key.
        Color = FProjectFile.ReadColor( "BackgroundColor", Color );
        IncrementalPaint = FProjectFile.ReadBoolean( "IncrementalPaint", IncrementalPaint ) ;
        // A code above 0 is tried first; when it yields no usable code, or there is only WKT, the
        // WKT is used; with neither, the CS is left alone.
        var epsg = FProjectFile.ReadInteger( "CS.EPSG", 0 ) ;

        var wkt = FProjectFile.ReadString( "CS.WKT", "" ) ;
        if ( ( epsg > 0 ) || ( !IsStringEmpty( wkt ) ) )
        {
          if ( epsg <= 0 )
            FCS = CSUnknownCoordinateSystem();
          else
            FCS = DRAROVEL_CSFactory.ByEPSG( epsg );
          // FCS is set directly and not through the CS setter, so the extent is not recalculated,
          // the view does not move and the project is not marked modified.
          if ( FCS.EPSG <= 0 )
            FCS = DRAROVEL_CSFactory.ByWKT( wkt );
        }

        // Custom key-value data from the project fills CustomData.
        FProjectFile.ReadCustomData( "Custom", CustomData ) ;
      }

      /// <summary>
      ///   Reread a parameter from xml file for all layers.
      /// </summary>
      public void RereadConfig(
      )
      {
        if ( ProjectFile != null )
          ReadConfig();

        // The project settings are read first, then each layer from last to first.
        for ( int i = Items.Count - 1; i >= 0; i-- )
          ( Items[i] as DRAROVEL_Layer ).RereadConfig() ;
      }

      /// <summary>
      ///   Write a parameter to xml file.
      /// </summary>
      public void WriteConfig(
      )
      {
        if ( ProjectFile == null ) return;

        // Selects the project-level section before writing.
        FProjectFile.SetLayer( null ) ;

        FProjectFile.WriteBoolean( "IncrementalPaint", IncrementalPaint, true );
        FProjectFile.WriteFloat( "VisibleExtent.XMin", VisibleExtent.XMin, 0 );
        FProjectFile.WriteFloat( "VisibleExtent.XMax", VisibleExtent.XMax, 0 );
        FProjectFile.WriteFloat( "VisibleExtent.YMin", VisibleExtent.YMin, 0 );
        FProjectFile.WriteFloat( "VisibleExtent.YMax", VisibleExtent.YMax, 0 );
        // Codes below 7000000 are written as EPSG codes with the WKT cleared; any other is written
        // as full WKT with the code 0, which ReadConfig reads back through its WKT branch.
        if ( CS.EPSG < 7000000 )
        {
          FProjectFile.WriteInteger( "CS.EPSG", CS.EPSG, 0 );
          FProjectFile.WriteString( "CS.WKT", "", "" );
        }
        else
        {
          FProjectFile.WriteInteger( "CS.EPSG", 0, 0 );
          FProjectFile.WriteString( "CS.WKT", CS.FullWKT, "" );
        }
        FProjectFile.WriteCustomData( "Custom", CustomData ) ;
      }

      /// <summary>
      ///   Return reference to layer by name.<br />
      ///   LayerIndex can be assigned from layer name which
      ///   can be in a form of something.somthng.something ;
      ///   Method is case insensitive.
      /// </summary>
      /// <param name="_name">
      ///   name
      /// </param>
      public DRAROVEL_LayerAbstract Get(
        string _name
      )
      {
        DRAROVEL_LayerAbstract wL_layer = null ;
        int    l ;
        string str1 ;
        string wL_temp;

        // No layers means no match, and null is returned.
        if ( Items.Count == 0 ) return wL_layer;

        // Splits at the first dot only: "Group.Sub.Leaf" gives "Group" and "Sub.Leaf", so deeper
        // levels are resolved by the compound layer or sublayer lookup; Pos gives -1 when there is
        // no dot.
        l = Pos( ".", _name );

        if ( l >= 0 )
        {
          str1    = Copy( _name, 0, l );
          wL_temp = Copy( _name, l + 1, 32767 );
        }
        else
        {
          str1 = _name;
          wL_temp = "";
        }

        // A layer whose full name, dots included, matches case-insensitively wins over any split
        // match.
        for ( int i = 0; i < Items.Count; i++ )
        {
          if ( CompareText( ( Items[i] as DRAROVEL_Layer ).Name, _name ) == 0 )
            return Items[i] as DRAROVEL_Layer ;
        }

        // Otherwise the layer named by the first part is searched for, and the rest is resolved
        // inside it.
        for ( int i = 0; i < Items.Count; i++ )
        {
          if ( CompareText( ( Items[i] as DRAROVEL_Layer ).Name, str1 ) == 0 )
          {
            wL_layer = Items[i] as DRAROVEL_Layer ;

            // A name that ends in a dot leaves the rest empty and returns the matched layer
            // itself.
            if ( ( wL_layer != null ) && ( IsStringEmpty( wL_temp ) ) )
              return wL_layer ;

            // Compound layers resolve the rest themselves; other layers use their sublayers when
            // they have any.
            if ( ( wL_layer != null ) && ( wL_layer is DRAROVEL_LayerCompoundAbstract ) )
            {
              if ( !IsStringEmpty( wL_temp ) )
              {
                wL_layer = ( wL_layer as DRAROVEL_LayerCompoundAbstract ).Get( wL_temp ) ;
                if ( wL_layer != null )
                  return wL_layer ;
              }
            }
            else
            {
              if ( ( wL_layer != null ) && ( ( wL_layer as DRAROVEL_Layer ).SubLayers != null ) )
                wL_layer = ( wL_layer as DRAROVEL_Layer ).GetSubLayer( wL_temp );
              else
                wL_layer = null ;
            }
          }
        }
        // Without a match the last lookup result is returned, which is null unless a sublayer
        // lookup found something.
        return wL_layer;
      }

     /// <summary>
     ///   Delete layer by name
     /// </summary>
     /// <param name="_name">
     ///   name of layer to be deleted
     /// </param>
     public  void Delete(
         string _name
     )
     {
       DRAROVEL_Layer l;

       // When painting cannot be synchronized nothing is deleted and no exception is raised.
       if ( !SynchronizePaint( true ) ) return;

       // Searches backwards and deletes only the first match, compared case-insensitively.
       for ( int i = Items.Count - 1; i >= 0; i-- )
         if ( CompareText( ( Items[i] as DRAROVEL_Layer ).Name, _name ) == 0 )
         {
           l = Items[i] as DRAROVEL_Layer ;
           // Same polling as Close for layers whose viewer is not this one.
           while ( Items.OwnsObjects && ( (object)l.Viewer != (object)viewerRef ) )
           {
             l.Viewer = l.Viewer ;
             Sleep(100);
           }

           if ( FOnLayerDelete != null )
             FOnLayerDelete( this, new DRAROVEL_LayerEventArgs( l ) );

           if ( oEditor != null )
             oEditor.RemoveSnapLayer( l );

           // The layer leaves the hierarchy before it is freed.
           FHierarchy.DeleteLayer( l );
           if ( l.IsPersistent )
             bModified = true ;

           object obj = l;
           FreeObject( ref obj );
           l = (DRAROVEL_Layer)obj;
           Items.Delete( i ) ;
           // The project file's layer list is rebuilt to leave the deleted layer out.
           if ( FProjectFile != null )
             FProjectFile.BuildProject( this as IGIS_Viewer );
           return;
         }

        // Reached only when no layer had the name.
        throw new EGIS_Exception(
                                  _rsrc( GIS_RS_ERR_LAYERNOEXIST ),
                                  _name,
                                  0
        ) ;
     }

      /// <summary>
      ///   Draw a viewer. Drawing is performed in following steps:
      ///   <list type="number">
      ///     <item>
      ///       an empty control (without hourglass) is shown
      ///     </item>
      ///     <item>
      ///       layer by layer image is drawn in back buffer
      ///     </item>
      ///     <item>
      ///       after all layers are drawn back buffer is buffered to the control
      ///       and hourglass is restored
      ///     </item>
      ///   </list>
      /// </summary>
      /// <param name="_renderer">
      ///   renderer
      /// </param>
      /// <param name="_mode">
      ///   way in which layer is redrawn
      /// </param>
      public void Draw(
        object        _renderer,
        DRAROVEL_DrawMode _mode
      )
     {
       DrawState td;
       int       i;
       int       start_top;
       bool      sametrans;

       // All per-draw state lives in one struct handed by ref to testLayer and dormantTest.
       td = default(DrawState);
       td.This = this;
       // A renderer of any other type draws nothing.
       if ( !( _renderer is DRAROVEL_RendererAbstract ) ) return ;

       // clear interruption state
       asapInterrupted = false ;
       // The dormant budget counts from zero on each draw.
       td.idormant = 0;
       td.bdormant = false;
       // -1 means no cached layer, so Top modes draw nothing and AllExceptTop modes draw every
       // layer.
       start_top = -1 ;
       // One pass marks layers outside the view as dormant, unless they belong to a slave viewer,
       // and finds the last CachedPaint index; for layers [cached, cached, not cached], start_top
       // is 1, so Top draws 0 and 1 and AllExceptTop draws 2.
       for ( i = 0; i < Items.Count; i++ )
       {
         // An Interrupt call before or during this pass stops the scan, leaving start_top at the
         // last cached index found so far.
         if ( Interrupted() ) break ;
         td.la = Items[i] as DRAROVEL_Layer ;

         if ( ( !GisIsCommonExtent( td.la.ProjectedExtent, VisibleExtent ) ) &&
              ( td.la.Viewer.Ref.MasterViewer == null ) )
           td.la.Dormant();

         if ( td.la.CachedPaint )
           start_top = i ;
       }

       // With incremental and not tiled painting, leading basemap layers are skipped while
       // sametrans is still true; the first layer that is drawn clears it, so later basemaps are
       // drawn.
       sametrans = IncrementalPaint && ( !TiledPaint );

       // A temporary visible extent, when set, replaces the real one for non-pixel layer tests.
       if ( GisIsNoWorld( TemporaryVisibleExtent ) )
         td.visext = VisibleExtent;
       else
         td.visext = TemporaryVisibleExtent ;

       // Each case walks a range of Items. Top modes cover indices 0..start_top, AllExceptTop modes
       // cover start_top+1 to the end, and the others cover all layers.
       switch ( _mode )
       {
        case DRAROVEL_DrawMode.All :
          for ( i = 0; i < Items.Count; i++ )
          {
            td.la = Items[i] as DRAROVEL_Layer ;
            // Layers that fail the test are not painted but still count in dormantTest and let the
            // hourglass shake.
            if ( testLayer( ref td, td.la ) )
            {
              // A skipped basemap also skips dormantTest and the hourglass shake for that layer.
              if ( sametrans && td.la.Basemap ) continue ;
              sametrans = false ;
              (_renderer as DRAROVEL_RendererAbstract).LockTransparent( td.la.Transparency );
              // The finally block always undoes LockTransparent, even when painting throws.
              try
              {
                try
                {
                  td.la.Renderer = _renderer ;
                  td.la.Paint();
                }
                catch ( Exception te )
                {
                  // With a paint-exception handler assigned, the error is reported and drawing
                  // goes on with the next layer; without one it is thrown again.
                  if ( !NotifyPaintException( td.la.Name, te ) )
                    throw ;
                }
              }
              finally
              {
                (_renderer as DRAROVEL_RendererAbstract).UnlockTransparent();
              }
            }

            // Adds the layer's dormant gain once it meets the view and makes layers dormant once
            // the budget passes 250.
            dormantTest( ref td, td.la );

            // A true result, from an interrupt or the parent, stops drawing the remaining layers.
            if ( HourglassShake() ) break;
          }
          break;

        case DRAROVEL_DrawMode.Top :
          // Cached layers from index 0 to start_top; here the basemap skip comes before testLayer,
          // so every layer clears sametrans whether or not it is drawn.
          for ( i = 0; i <= start_top; i++ )
          {
            td.la = Items[i] as DRAROVEL_Layer ;
            if ( sametrans && td.la.Basemap ) continue;
            sametrans = false ;
            if ( testLayer( ref td, td.la ) )
            {
              (_renderer as DRAROVEL_RendererAbstract).LockTransparent( td.la.Transparency );
              try
              {
                try
                {
                  td.la.Renderer = _renderer ;
                  td.la.Paint();
                }
                catch ( Exception te )
                {
                  if ( !NotifyPaintException( td.la.Name, te ) )
                    throw ;
                }
              }
              finally
              {
                (_renderer as DRAROVEL_RendererAbstract).UnlockTransparent();
              }
            }

            dormantTest( ref td, td.la );

            if ( HourglassShake() ) break;
          }
          break;

        case DRAROVEL_DrawMode.AllExceptTop :
          // Layers after the last cached one up to the end of the list.
          for ( i = start_top + 1; i < Items.Count; i++ )
          {
            td.la = Items[i] as DRAROVEL_Layer ;
            if ( testLayer( ref td, td.la ) )
            {
              if ( sametrans && td.la.Basemap ) continue;
              sametrans = false ;
              (_renderer as DRAROVEL_RendererAbstract).LockTransparent( td.la.Transparency );
              try
              {
                try
                {
                  td.la.Renderer = _renderer ;
                  td.la.Paint();
                }
                catch ( Exception te )
                {
                  if ( !NotifyPaintException( td.la.Name, te ) )
                    throw ;
                }
              }
              finally
              {
                (_renderer as DRAROVEL_RendererAbstract).UnlockTransparent();
              }
            }

            dormantTest( ref td, td.la );

            if ( HourglassShake() ) break;
          }
          break;

        case DRAROVEL_DrawMode.OnlySelectedAll :
          for ( i = 0; i < Items.Count; i++ )
          {
            td.la = Items[i] as DRAROVEL_Layer ;
            if ( testLayer( ref td, td.la ) )
            {
              if ( sametrans && td.la.Basemap ) continue;
              sametrans = false ;
              try
              {
                td.la.Renderer = _renderer ;
                // The selection modes draw only selected shapes and do not lock transparency.
                td.la.DrawSelected();
              }
              catch ( Exception te )
              {
                if ( !NotifyPaintException( td.la.Name, te ) )
                  throw ;
              }
            }

            dormantTest( ref td, td.la );

            if ( HourglassShake() ) break;
          }
          break;

        case DRAROVEL_DrawMode.OnlySelectedTop :
          // Same range as Top, but layers already painting are skipped.
          for ( i = 0; i <= start_top; i++ )
          {
            td.la = Items[i] as DRAROVEL_Layer ;

            // A layer still in its own paint is passed over without the hourglass shake.
            if ( td.la.InPaint ) continue;
            if ( testLayer( ref td, td.la ) )
            {
              if ( sametrans && td.la.Basemap ) continue;
              sametrans = false ;
              try
              {
                td.la.Renderer = _renderer ;
                td.la.DrawSelected();
              }
              catch ( Exception te )
              {
                if ( !NotifyPaintException( td.la.Name, te ) )
                  throw ;
              }
            }

            dormantTest( ref td, td.la );

            if ( HourglassShake() ) break;
          }
          break;

        case DRAROVEL_DrawMode.OnlySelectedAllExceptTop :
          // Selected shapes for layers after the last cached one.
          for ( i = start_top + 1; i < Items.Count; i++ )
          {
            td.la = Items[i] as DRAROVEL_Layer ;
            if ( testLayer( ref td, td.la ) )
            {
              if ( sametrans && td.la.Basemap ) continue;
              sametrans = false ;
              try
              {
                td.la.Renderer = _renderer ;
                td.la.DrawSelected();
              }
              catch ( Exception te )
              {
                if ( !NotifyPaintException( td.la.Name, te ) )
                  throw ;
              }
            }

            dormantTest( ref td, td.la );

            if ( HourglassShake() ) break;
          }
          break;

        case DRAROVEL_DrawMode.Flash :
          // Flash mode draws each eligible layer's flash output.
          for ( i = 0; i < Items.Count; i++ )
          {
            td.la = Items[i] as DRAROVEL_Layer ;
            if ( testLayer( ref td, td.la ) )
            {
              if ( sametrans && td.la.Basemap ) continue;
              sametrans = false ;
              try
              {
                td.la.Renderer = _renderer ;
                // Called on every layer that passes the test, in list order.
                td.la.DrawFlash() ;
              }
              catch ( Exception te )
              {
                if ( !NotifyPaintException( td.la.Name, te ) )
                  throw ;
              }
            }

            dormantTest( ref td, td.la );

            if ( HourglassShake() ) break;
          }
          break;

        case DRAROVEL_DrawMode.AllExcept3D :
          // Like All, except that layers whose 3D view mode is Shapes are not painted.
          for ( i = 0; i < Items.Count; i++ )
          {
            td.la = Items[i] as DRAROVEL_Layer ;
            if ( testLayer( ref td, td.la ) )
            {
              if ( sametrans && td.la.Basemap ) continue;
              sametrans = false ;
              // Checked after sametrans is cleared, so a skipped 3D layer still lets later
              // basemaps draw.
              if ( td.la.View3D.Mode == DRAROVEL_3DLayerType.Shapes )
                continue ;
              (_renderer as DRAROVEL_RendererAbstract).LockTransparent( td.la.Transparency );
              try
              {
                try
                {
                  td.la.Renderer = _renderer ;
                  td.la.Paint();
                }
                catch ( Exception te )
                {
                  if ( !NotifyPaintException( td.la.Name, te ) )
                    throw ;
                }
              }
              finally
              {
                (_renderer as DRAROVEL_RendererAbstract).UnlockTransparent();
              }
            }

            dormantTest( ref td, td.la );

            if ( HourglassShake() ) break;
          }
          break;
       }
    }

      /// <summary>
      ///   Get a grid for a current world extent: compute how many
      ///   layers are pixel layers and how many returned a valid grid.<br />
      ///   Returned grid has the same size as provided.<br />
      ///   Grid value -3.4E+038 should e treated as an error.<br />
      /// </summary>
      /// <param name="_extent">
      ///   upon input a required extent in the world coordinates;
      ///   upon return an extent actually used by the load function
      /// </param>
      /// <param name="_grid">
      ///   grid to be filled
      /// </param>
      /// <returns>
      ///   True if at least one layer returned valid grid.
      /// </returns>
      public  bool  GetGrid(
            DRAROVEL_Extent _extent ,
            float[][]   _grid
      )
      {
        int k = 0 ;
        // Every pixel layer is asked in list order with the same grid and extent; other layers are
        // ignored.
        for ( int i = 0; i < Items.Count; i++ )
        {
          if ( Items[i] is DRAROVEL_LayerPixel )
          {
            if ( ( Items[i] as DRAROVEL_LayerPixel ).GetGrid( _extent, _grid ) )
              k = k + 1;
          }
        }
        // True when at least one pixel layer reported success.
        return k > 0 ;
      }

      /// <summary>
      ///   Drop the modified flag on all layers.
      /// </summary>
      public void RevertAll(
            )
      {
        // Each layer, in list order, drops its own changes.
        for ( int i = 0; i < Items.Count; i++ )
        {
          ( Items[i] as DRAROVEL_Layer ).RevertAll();
        }
      }

    /// <summary>
    ///   Save project file.
    /// </summary>
    public void  SaveProject(
      )
    {
      SaveProject( true ) ;
    }

      /// <summary>
      ///   Save project file.
      /// </summary>
      /// <param name="_relativepath">
      ///   indicate whether to save the relative paths to the layers
      /// </param>
    public void  SaveProject(
      bool _relativepath
      )
    {
      // Without a project file or name nothing is saved.
      if ( ( FProjectFile != null ) && ( !IsStringEmpty( ProjectName ) ) )
      {
        iUponSave++;
        try
        {
          // A .ttkgp project, when upgrading is allowed by metadata (default true) and by
          // bUpgradable, is saved next to itself with a .ttkproject extension, and the old file is
          // kept with ".old" added.
          if ( GisMetadataAsBoolean( "DRAROVEL_Viewer.UpgradeProject", true ) &&
               ( CompareText( GetFileExt( FProjectName ), ".ttkgp" ) == 0 ) && bUpgradable )
          {
            var old = FProjectName;
            // With _check true the new .ttkproject path becomes the project name.
            saveProjectInternal( __Global.GetPathNoExt( FProjectName ) + ".ttkproject" , _relativepath, true, true );
            // Runs only after a successful save, because saveProjectInternal throws on failure.
            RenameFile( old, old + ".old" );
          }
          else
            saveProjectInternal( FProjectName, _relativepath, true, true ) ;
        }
        finally
        {
          iUponSave--;
        }
        // The baseline uses persistent layers only, matching the comparison in MustSave.
        iLastHash = computeHash( true );
      }
    }

      /// <summary>
      ///   Save project file as a new project.
      /// </summary>
      /// <param name="_path">
      ///   project file where xml configuration should be saved
      /// </param>
    public void SaveProjectAs(
          string _path
        )
      {
        SaveProjectAs( _path, true );
      }

      /// <summary>
      ///   Save project file as a new project.
      /// </summary>
      /// <param name="_path">
      ///   project file where xml configuration should be saved
      /// </param>
      /// <param name="_relativepath">
      ///   indicate whether to save the relative paths to the layers
      /// </param>
    public void SaveProjectAs(
          string _path,
          bool   _relativepath
      )
    {
      iUponSave++;
      try
      {
        // After a save-as the project is no longer moved from .ttkgp on later saves.
        bUpgradable = false;
        // _save is false, so layer configs are not cleared and the viewer stays modified, while
        // _check makes _path the new project.
        saveProjectInternal( _path, _relativepath, false, true ) ;
      }
      finally
      {
        iUponSave--;
      }
    }

      /// <summary>
      ///   Save project file as a new project.
      /// </summary>
      /// <param name="_configFile">
      ///   config file used in saving process
      /// </param>
      /// <param name="_path">
      ///   path for relative paths
      /// </param>
    public void SaveProjectAsEx(
          DRAROVEL_ConfigAbstract _configFile,
          string _path
    )
    {
      SaveProjectAsEx( _configFile, _path, true ) ;
    }

      /// <summary>
      ///   Save project file as a new project.
      /// </summary>
      /// <param name="_configFile">
      ///   config file used in saving process
      /// </param>
      /// <param name="_path">
      ///   path for relative paths
      /// </param>
      /// <param name="_relativepath">
      ///   indicate whether to save the relative paths to the layers
      /// </param>
    public void SaveProjectAsEx(
          DRAROVEL_ConfigAbstract _configFile,
          string _path,
          bool   _relativepath
    )
    {
      DRAROVEL_Layer         wL_layer;
      DRAROVEL_Config        wL_config,
                         wL_oldconfig;
      TStringList        wL_sl;

      iUponSave = iUponSave + 1;
      try
      {
        // The caller's config receives the project; it must be a DRAROVEL_Config.
        wL_config = _configFile as DRAROVEL_Config ;
        wL_sl = new TStringList();
        try
        {
          if ( FProjectFile != null )
            FProjectFile.GetStrings( wL_sl );
          wL_config.SetStrings( wL_sl );
        }
        finally
        {
          object obj = wL_sl;
          FreeObject( ref obj );
          wL_sl = (TStringList)obj;
        }

        // The given config is swapped in only for writing; the finally block always restores the
        // old one.
        wL_oldconfig = FProjectFile ;
        FProjectFile = wL_config;

        try
        {
          // Unlike saveProjectInternal, the project config is not saved to disk here and is not
          // freed, so the caller keeps it.
          FProjectFile.UseRelativePath = _relativepath ;
          FProjectFile.BuildProject( this as IGIS_Viewer );
          WriteConfig() ;

          for ( int wL_idx = 0; wL_idx < Items.Count; wL_idx++ )
          {
            wL_layer = Items[ wL_idx ] as DRAROVEL_Layer;
            wL_layer.WriteConfig() ;
            // Same per-layer rule as in saveProjectInternal, except that ClearSave is called only
            // in the fallback path.
            if ( ( wL_layer.ConfigFile != null ) &&
                 ( ( wL_layer.ConfigFile as DRAROVEL_Config ).MustSave ) &&
                 ( wL_layer.UseConfig ) )
            {
              try
              {
                ( wL_layer.ConfigFile as DRAROVEL_Config ).Save() ;
              }
              catch ( Exception )
              {
                // this must be done in order to write the config file
                // in the old format
                wL_layer.UseConfig = false ;
                wL_layer.WriteConfig() ;
                wL_layer.UseConfig = true ;
                ( wL_layer.ConfigFile as DRAROVEL_Config ).ClearSave() ;
              }
            }
          }

          // Hierarchy groups are written before the original config comes back.
          FProjectFile.WriteHierarchyGroups( this as IGIS_Viewer );
        }
        finally
        {
          FProjectFile = wL_oldconfig ;
        }
      }
      finally
      {
        iUponSave--;
      }
    }

      /// <summary>
      ///   Save all shapefile layers.
      /// </summary>
      public void  SaveData(
      )
      {
        iUponSave = iUponSave + 1;
        try
        {
          // Ending the edit first makes pending editor changes part of the saved data.
          if ( oEditor != null )
            oEditor.EndEdit();

          for ( var i = 0; i < Items.Count; i++ )
            ( Items[i] as DRAROVEL_Layer ).SaveData();
          // Clears the viewer flag even though the project file is not saved.
          bModified = false ;
        }
        finally
        {
          iUponSave = iUponSave - 1;
        }
      }

      /// <summary>
      ///   Save all project and shapefile layers.
      /// </summary>
      public void  SaveAll(
      )
      {
        iUponSave = iUponSave + 1;
        try
        {
          // The edit ends before anything is written.
          if ( oEditor != null )
            oEditor.EndEdit();

          // The project is saved first, then each layer's data and config.
          SaveProject() ;
          for ( var i = 0; i < Items.Count; i++ )
            ( Items[i] as DRAROVEL_Layer ).SaveAll() ;
          bModified = false ;
        }
        finally
        {
          iUponSave = iUponSave - 1;
        }
      }

      /// <summary>
      ///   Test if any layers files must be saved.
      /// </summary>
      public bool  MustSave(
      )
      {
        bool result;

        // Inside any save the answer is false.
        if ( iUponSave > 0 )
          return false;

        // A project counts as changed when its config must be saved or the persistent-only hash
        // differs from the baseline from the last open or save.
        result = bModified;
        if ( ( FProjectFile != null ) && ( !IsStringEmpty( FProjectName ) ) )
          result = result || FProjectFile.MustSave || ( iLastHash != computeHash( true ) );

        for ( var i = 0; i < Items.Count; i++ )
        {
          var layerOfIndex = ( Items[i] as DRAROVEL_Layer );
          // Only persistent layers count; the first one needing a save settles the answer.
          if ( layerOfIndex.IsPersistent && ( Items[i] as DRAROVEL_Layer ).MustSave() )
          {
            result = true;
            break;
          }
        }

        return result;
      }

      /// <summary>
      ///   Mark project as modified.
      /// </summary>
      public void MarkModified(
      )
      {
        bModified = true;
      }

      /// <summary>
      ///   Force recalculation of bounding rectangle for all layers.
      /// </summary>
      public void RecalcExtent(
      )
      {
        DRAROVEL_Layer  wL_layer;
        DRAROVEL_Extent wL_extent0;
        DRAROVEL_Point  wL_pt2, wL_pt1;

        // The map point at the screen's top-left corner is noted first; with no extent it is taken
        // as (0,0).
        if ( !GisIsNoWorld( Extent ) )
          wL_pt1 = ScreenToMap( new Point( 0, 0 ) ); //get old extent top corner
        else
          wL_pt1 = GisPoint( 0, 0 );
        // The old extent is kept to detect a change and to adjust the viewport.
        wL_extent0 = FExtent ;
        FExtent    = GisNoWorld();

        // Each layer recomputes its projected extent, and layers with none are left out of the
        // union.
        for ( int i = 0; i < Items.Count; i++ )
        {
          wL_layer = Items[i] as DRAROVEL_Layer ;
          wL_layer.RecalcProjectedExtent();

          if ( GisIsNoWorld( wL_layer.ProjectedExtent ) ) continue;

          FExtent = GisMaxExtent( this.Extent, wL_layer.ProjectedExtent ) ;
        }

        if ( GisIsNoWorld( FExtent ) )
          for ( int i = 0; i < Items.Count; i++ )
          {
            wL_layer = Items[i] as DRAROVEL_Layer ;

            if ( GisIsNoWorld( wL_layer.ProjectedExtent ) ) continue;

            FExtent = GisMaxExtent( this.Extent, wL_layer.ProjectedExtent ) ;
          }

        //restricted Extent
        FExtent = GisCommonExtent( FRestrictedExtent, this.Extent );
        if ( ( FExtent.XMin < -1e30 ) || ( FExtent.YMin < -1e30 ) || ( FExtent.XMin > 1e30 ) || ( FExtent.YMax > 1e30 ) )
          FExtent = GisNoWorld();

        // When the extent changed, the viewport is adjusted and the parent and handlers are told;
        // an unchanged extent raises no event.
        if ( !GisIsSameExtent( FExtent, wL_extent0 ) )
        {
          // if there was a valid extent preserve old position
          if ( !GisIsNoWorld( wL_extent0 ) )
          {
           FViewport.X = Viewport.X + ( Extent.XMin - wL_extent0.XMin );
           FViewport.Y = Viewport.Y + ( wL_extent0.YMax - Extent.YMax );
          }
          else
          {
            FViewport.X = Extent.XMin;
            FViewport.Y = -Extent.YMax;
          }

          Parent.ControlExtentChanged() ;
          if ( FOnExtentChange != null )
            FOnExtentChange( this, new EventArgs() ) ;
        }

        //perserve position relative to point
        if ( !GisIsNoWorld( Extent ) )
        {
          // Moves the viewport so the point noted at the start is at the top-left corner again,
          // whatever the extent change did to the origin.
          wL_pt2 = ScreenToMap( new Point( 0, 0 ) );
          FViewport.X = ( wL_pt1.X - wL_pt2.X ) + Viewport.X ;
          FViewport.Y = ( wL_pt2.Y - wL_pt1.Y ) + Viewport.Y ;
        }
      }

      /// <summary>
      ///   Force recalculation of scale, viewport and boundin rectangle
      /// </summary>
      public virtual void Reposition(
      )
      {
        DRAROVEL_Point wL_center0;
        DRAROVEL_Point wL_center;
        double     zoom0;

        // Nothing is done with a zoom of zero or less.
        if ( Zoom <= 0 ) return ;

        // The scale before repositioning, compared at the end to decide whether to repaint.
        zoom0 = FScale;  //calculate original zoom

        if ( GisIsNoWorld( Extent ) ) return;

        // The map point now at the canvas center.
        wL_center0 = ScreenToMapEx( GisPoint( 1.0 * oParent.ControlCanvasWidth() / 2, 1.0 * oParent.ControlCanvasHeight() / 2 ) ) ;

        // Distance from that point to the wanted center; Y is negated because the viewport Y grows
        // downward.
        wL_center.X = CenterPtg.X - wL_center0.X;
        // For a wanted center (100, 50) with (90, 55) at the canvas center, the shift is (10, 5):
        // X moves the view 10 units right and Y moves it 5 units down to 50.
        wL_center.Y = -( CenterPtg.Y - wL_center0.Y );

        if ( ( wL_center.X != 0 ) || ( wL_center.Y != 0 ) )
        {
           // MoveViewportEx may clamp the shift under restricted drag and writes the clamped
           // values back into wL_center.
           MoveViewportEx( ref wL_center.X, ref wL_center.Y ) ;
           FScale = this.ScaleAsFloat;
           // A whole-map update is requested only when the view really moved and the viewer is not
           // locked.
           if ( ( ( wL_center.X != 0 ) || ( wL_center.Y != 0 ) ) && ( !IsLocked ) )
              Parent.ControlUpdateWholeMap();

          // Label positions are reset unless a temporary visible extent is in use.
          if ( GisIsNoWorld( FTemporaryVisibleExtent ) )
            FLabelsReg.Reset();

          // While fset_ScaleAsFloat iterates, the events and the lastPaint snapshot are left for
          // its final pass.
          if ( !bUponScale )
          {
            // The zoom event fires only for a relative change above 0.00001 since the last event.
            if ( ( FOnZoomChange != null ) && ( Abs( ( lastPaint.Zoom / this.Zoom ) - 1 ) > 0.00001 ) )
              FOnZoomChange( this, new EventArgs() );

            if ( ( FOnVisibleExtentChange != null ) && ( !GisIsSameExtent( this.lastPaint.VisibleExtent, this.VisibleExtent ) ) )
              FOnVisibleExtentChange( this, new EventArgs() );

            // The snapshot taken here is what the next event is compared against.
            lastPaint.Zoom  = this.Zoom;
            lastPaint.VisibleExtent = this.VisibleExtent;
          }
        }
        else
        {
          // Already centered: only the scale is measured again, and a repaint is requested when it
          // changed, which only takes effect while locked.
          FScale = this.ScaleAsFloat;
          if ( FScale != zoom0 )
            invalidateLocked(); //if scale changed, generate a paint ;
        }
      }

      /// <summary>
      ///   Force recalculation of bounding rectangle after BigExtent change.
      /// </summary>
      /// <param name="_extent">
      ///   area (in internal coordinates) to be recalculated
      /// </param>
      public  void InvalidateExtent(
        DRAROVEL_Extent _extent
      )
      {
        InvalidateExtent( _extent, true );
      }

      /// <summary>
      ///   Force recalculation of bounding rectangle after BigExtent change.
      /// </summary>
      /// <param name="_extent">
      ///   area (in internal coordinates) to be recalculated
      /// </param>
      /// <param name="_deep">
      ///   if false do not invalidate pixel layers
      /// </param>
      [System.Obsolete]
      public  void InvalidateExtent(
        DRAROVEL_Extent _extent,
        bool        _deep
      )
      {
        // Ignored while destroying.
        if ( UponDestroy ) return;

        // Under a lock the whole extent is marked as pending; otherwise _deep chooses a whole-map
        // update or a plain repaint.
        if ( IsLocked )
          lockedReposition( Extent, true );
        else if ( _deep )
          Parent.ControlUpdateWholeMap();
        else
          Parent.ControlRepaint();
      }

      /// <summary>
      ///   Recalculate everything.
      /// </summary>
      public void InvalidateWholeMap(
      )
      {
        if ( UponDestroy ) return;

        // Under a lock only the flag is set and Unlock sends the update.
        if ( lockState.Level > 0 )
          lockState.WholeMap = true;
        else
          Parent.ControlUpdateWholeMap();
      }

      /// <summary>
      ///   Recalculate topmost layers only.
      /// </summary>
      public void InvalidateTopmost(
      )
      {
        if ( UponDestroy ) return;

        if ( lockState.Level > 0 )
          lockState.Topmost = true;
        else
          Parent.ControlUpdateTopmost() ;
      }

      /// <summary>
      ///   Recalculate all non-vector layers only.
      /// </summary>
      public void InvalidateBasemap(
      )
      {
        if ( UponDestroy )
          return;

        // Unlike the other invalidate methods, this is never held back by a lock.
        Parent.ControlUpdateBasemap();
      }

      /// <summary>
      ///   Force repaint of selection indicator.
      /// </summary>
      public void InvalidateSelection(
      )
      {
        if ( UponDestroy )
          return;

        if ( lockState.Level > 0 )
          lockState.Selection = true;
        else
          Parent.ControlUpdateSelection() ;
      }

      /// <summary>
      ///   Force recalculation of editor.
      /// </summary>
      /// <param name="_final">
      ///   final repaintif true paint even if delay repainting occurs
      /// </param>
      public void InvalidateEditor(
        bool _final
      )
      {
        if ( UponDestroy )
          return;

        if ( lockState.Level > 0 )
          lockState.Editor = true;
        else
          Parent.ControlUpdateEditor( _final ) ;
      }

      /// <summary>
      ///   Compute a full extent zoom.
      /// </summary>
      /// <returns>
      ///   Full extent zoom.
      /// </returns>
      public double FullExtentZoom(
      )
      {
         double reqw,
                reqh,
                reqzoom,
                gisw,
                gish;
         int    cW, cH;

         // No valid extent gives zoom 1.
         if ( GisIsNoWorld( Extent ) )
           return 1;

         // The sizes are kept at 1e-15 or more so that a point or line extent does not divide by
         // zero.
         gisw = Max( Abs( Extent.XMax - Extent.XMin ), 1e-15 );
         gish = Max( Abs( Extent.YMax - Extent.YMin ), 1e-15 );
         cW = oParent.ControlCanvasWidth();
         cH = oParent.ControlCanvasHeight();
         // A positive margin enlarges the map size by that share; a negative one shrinks the
         // canvas: with -10, a 1000x500 extent on an 800x600 canvas uses 720x540, so the fits are
         // 0.72 and 1.08 and the zoom is 0.72.
         if ( BigExtentMargin > 0 )
         {
           gisw = gisw + ( Abs( BigExtentMargin ) / 100.0 * gisw );
           gish = gish + ( Abs( BigExtentMargin ) / 100.0 * gish );
         }
         else if ( BigExtentMargin < 0 )
         {
           cW = (int)RoundS( cW - 1.0 * Abs( BigExtentMargin ) / 100 * cW );
           cH = (int)RoundS( cH - 1.0 * Abs( BigExtentMargin ) / 100 * cH );
         }

         // With no layers or a zero-sized canvas the zoom is 1.
         if ( ( Items.Count > 0 ) &&
              ( cW > 0 ) && ( cH > 0 ) &&
              ( gisw > 0 ) &&
              ( gish > 0 ) )
         {
           reqw    = cW / gisw;
           reqh    = cH / gish;

           // The smaller fit is chosen so the whole extent is visible on both axes.
           if ( reqw < reqh )
               reqzoom = reqw;
           else
               reqzoom = reqh ;
         }
         else
             reqzoom = 1 ;

         return reqzoom;
      }

      /// <summary>
      ///   Set the minimal rectangle that is able to contain all objects and reposition.
      /// </summary>
      public virtual void FullExtent(
      )
      {
        // Returns without change when painting cannot be synchronized or there are no layers.
        if ( !SynchronizePaint( true ) ) return;

        if ( Items.Count == 0 ) return ;

        // Viewport and center are reset so that setting Zoom repositions onto the extent center.
        FViewport.X = 0;
        FViewport.Y = 0;
        FCenter     = GisCenterPoint( Extent );
        // Goes through the Zoom setter, which calls Reposition; the restricted-drag minimum is met
        // because this is the full-extent zoom.
        Zoom = FullExtentZoom();
      }

        /// <summary>
      ///   Quickly locate object under given position.
      /// </summary>
      /// <param name="_ptg">
      ///   point under which the object will be find
      /// </param>
      /// <param name="_prec">
      ///   a valid precision of point in real units
      /// </param>
      /// <returns>
      ///   DRAROVEL_ShapeAbstract object or null
      /// </returns>
      public  DRAROVEL_ShapeAbstract Locate(
        DRAROVEL_Point _ptg,
        double     _prec
      )
      {
        return Locate( _ptg, _prec, true ) ;
      }

      /// <summary>
      ///   Quickly locate object under given position.
      /// </summary>
      /// <param name="_ptg">
      ///   point under which the object will be find
      /// </param>
      /// <param name="_prec">
      ///   a valid precision of point in real units
      /// </param>
      /// <param name="_visible">
      ///   if true then only visible ones are counted
      /// </param>
      /// <returns>
      ///   DRAROVEL_ShapeAbstract object or null
      /// </returns>
      public  DRAROVEL_ShapeAbstract Locate(
        DRAROVEL_Point _ptg,
        double     _prec,
        bool       _visible
      )
      {
        double                   prec     = 0;
        double                   dist     = 0;
        int                      part     = 0;
        DRAROVEL_Point               pt       = default(DRAROVEL_Point);
        double                   oL_dist  = 1.7e308 ;
        DRAROVEL_Shape               oL_res   = null ;
        DRAROVEL_Shape               oL_shape = null ;
        DRAROVEL_LayerVector         oL_layer;
        DRAROVEL_LayerProject        oL_layerP;
        DRAROVEL_LayerCompoundVector oL_layerC;

        // Returns null during a paint.
        if ( InPaint )
          return null ;

        // The top layer is searched first, and inactive layers are skipped.
        for ( int i = Items.Count - 1; i >= 0; i-- )
        {
          // Each layer type has its own LocateEx returning the distance through ref parameters.
          if ( !( Items[i] as DRAROVEL_Layer ).Active )
            continue;
          try
          {
            if ( Items[i] is DRAROVEL_LayerVector )
            {
              oL_layer = (DRAROVEL_LayerVector)Items[i] ;
              try
              {
                oL_shape = oL_layer.LocateEx(
                  _ptg, _prec, -1L, ref prec, ref part, ref pt, ref dist, _visible
                 ) ;
              }
              catch ( Exception )
              {
                prec = 1.7e308 ;
              }
            }
            else if ( Items[i] is DRAROVEL_LayerProject )
            {
              oL_layerP = (DRAROVEL_LayerProject)Items[i] ;
              oL_shape = oL_layerP.LocateEx(
                _ptg, _prec, -1, ref prec, ref part, ref pt, ref dist, _visible
                ) ;
            }
            else if ( Items[i] is DRAROVEL_LayerCompoundVector )
            {
              oL_layerC = (DRAROVEL_LayerCompoundVector)Items[i] ;
              oL_shape = oL_layerC.LocateEx(
                _ptg, _prec, -1, ref prec, ref part, ref pt, ref dist, _visible
                ) ;
            }
            else
              oL_shape = null ;

            // The nearest shape wins; with equal distances the one from the higher layer stays,
            // because the comparison is strict.
            if ( ( oL_shape != null ) && ( dist < oL_dist ) )
            {
              oL_res   = oL_shape ;
              oL_dist  = dist ;
            }
          }
          catch ( Exception )
          {
          }
        }

        return oL_res ;
      }

      /// <summary>
      ///   Quickly locate object under given pixel.
      /// </summary>
      /// <param name="_pt">
      ///   pixels under which the object will be find
      /// </param>
      /// <param name="_prec">
      ///   a valid precision of point in real pixels
      /// </param>
      /// <returns>
      ///   DRAROVEL_ShapeAbstract object or null
      /// </returns>
      public  DRAROVEL_ShapeAbstract Locate(
        Point _pt,
        int   _prec
      )
      {
        // The pixel precision becomes map units through the zoom: 5 pixels at zoom 2 are 2.5
        // units.
        return Locate( ScreenToMap( _pt ), _prec / Zoom ) ;
      }

      /// <summary>
      ///   Quickly locate all objects under given position.
      /// </summary>
      /// <param name="_ptg">
      ///   point under which the object will be find
      /// </param>
      /// <param name="_prec">
      ///   a valid precision of point in real units
      /// </param>
      /// <param name="_visible">
      ///   if true then only visible ones are counted
      /// </param>
      /// <returns>
      ///   list of found objects
      /// </returns>
      public  TObjectList<DRAROVEL_ShapeAbstract> LocateEx(
        DRAROVEL_Point _ptg,
        double     _prec,
        bool       _visible
      )
      {
        TObjectList<DRAROVEL_ShapeAbstract> result;
        int                      part     = 0;
        double                   prec     = 0;
        DRAROVEL_Point               pt       = default(DRAROVEL_Point);
        DRAROVEL_Shape               oL_shape = null;
        DRAROVEL_LayerVector         oL_layer;
        DRAROVEL_LayerProject        oL_layerP;
        DRAROVEL_LayerCompoundVector oL_layerC;

        // The result list does not own its shapes, so freeing it leaves them alone; during a paint
        // it is returned empty.
        result = new TObjectList<DRAROVEL_ShapeAbstract>( false );

        if ( InPaint )
          return result;

        // Top layer first, so the list runs from the highest layer down.
        for ( int i = Items.Count - 1; i >= 0; i-- )
        {
          if ( !( Items[i] as DRAROVEL_Layer ).Active )
            continue;

          try
          {
            if ( Items[i] is DRAROVEL_LayerVector )
            {
              oL_layer = (DRAROVEL_LayerVector)Items[i] ;

              try
              {
                oL_shape = oL_layer.LocateEx(
                   _ptg, _prec, -1L, ref prec, ref part, ref pt, _visible
                )  ;
              }
              catch ( Exception )
              {
                prec = 1.7e308 ;
              }
            }
            else if ( Items[i] is DRAROVEL_LayerProject )
            {
              oL_layerP = (DRAROVEL_LayerProject)Items[i] ;
              oL_shape = oL_layerP.LocateEx(
                  _ptg, _prec, -1, ref prec, ref part, ref pt, _visible
                )  ;
            }
            else if ( Items[i] is DRAROVEL_LayerCompoundVector )
            {
              oL_layerC = (DRAROVEL_LayerCompoundVector)Items[i] ;
              oL_shape = oL_layerC.LocateEx(
                  _ptg, _prec, -1, ref prec, ref part, ref pt, _visible
                )  ;
            }
            else
              oL_shape = null ;

            // Each searched layer contributes at most one shape.
            if ( oL_shape != null )
              result.Add( oL_shape );
          }
          catch ( Exception )
          {
            // ignoring anything
          }
        }
        return result;
      }

      /// <summary>
      ///   Change map x-y coordinates to screen x-y.
      /// </summary>
      /// <param name="_ptg">
      ///   point coordinates
      /// </param>
      /// <returns>
      ///   point coordinates
      /// </returns>
      public Point MapToScreen(
       DRAROVEL_Point _ptg
     )
     {
       Point result = new Point( 0, 0 );
       // An empty viewer or a zoom of zero or less gives (0,0).
       if ( IsEmpty || ( FZoom <= 0 ) )
         return result;

       // Adding 0.5 before truncating rounds non-negative values; with Extent.XMin 0, YMax 100,
       // viewport 0 and zoom 2, the point (10, 90) maps to (20, 20).
       result.X = (int)TruncS( ( _ptg.X - this.Extent.XMin - ( this.Viewport.X ) ) * FZoom + 0.5 ) ;
       // Screen Y grows downward, so it is measured from Extent.YMax.
       result.Y = (int)TruncS( ( this.Extent.YMax - _ptg.Y - ( this.Viewport.Y ) ) * FZoom + 0.5 ) ;
       return result;
     }

      /// <summary>
      ///   Change map x-y coordinates to screen x-y.
      /// </summary>
      /// <param name="_ptg">
      ///   point coordinates
      /// </param>
      /// <returns>
      ///   point coordinates
      /// </returns>
      public PointF MapToScreenF(
       DRAROVEL_Point _ptg
     )
     {
       if ( IsEmpty || ( FZoom <= 0 ) )
         return new PointF( 0, 0 );

       // Same formula without rounding.
       return new PointF( (float)( ( _ptg.X - Extent.XMin - ( Viewport.X ) ) * FZoom ),
                          (float)( ( Extent.YMax - _ptg.Y - ( Viewport.Y ) ) * FZoom ) );
     }

      /// <summary>
      ///   Change map x-y coordinates to screen x-y.
      /// </summary>
      /// <param name="_ptg">
      ///   point coordinates
      /// </param>
      /// <returns>
      ///   point coordinates
      /// </returns>
      public Point MapToScreen3D(
       DRAROVEL_Point3D _ptg
     )
     {
       // Z and M are dropped before converting.
       return MapToScreen(
         GisPoint2DFrom3D( _ptg )
       );
     }

      /// <summary>
      ///   Change map x-y coordinates to screen x-y.
      /// </summary>
    /// <param name="_ptg">
    ///   point coordinates
    /// </param>
    /// <returns>
    ///   point coordinates
    /// </returns>
      public PointF MapToScreenF3D(
       DRAROVEL_Point3D _ptg
     )
     {
       return MapToScreenF(
         GisPoint2DFrom3D( _ptg )
       );
     }

      /// <summary>
      ///   Change screen x-y to map x-y.
      /// </summary>
      /// <param name="_pt">
      ///   point to convert
      /// </param>
      /// <returns>
      ///   converted point
      /// </returns>
      public DRAROVEL_Point ScreenToMap(
       Point _pt
     )
      {
        DRAROVEL_Point result;

        if ( IsEmpty || ( FZoom <= 0 ) )
          return GisPoint( 0, 0 ) ;

        // Inverse of MapToScreen: the pixel (20, 20) goes back to (10, 90) with the same settings.
        result.X = Extent.XMin + ( _pt.X / FZoom + Viewport.X );
        result.Y = Extent.YMax - ( _pt.Y / FZoom + Viewport.Y );
        return result;
      }

      /// <summary>
      ///   Change screen x-y to map x-y.
      /// </summary>
      /// <param name="_pt">
      ///   point to convert
      /// </param>
      /// <returns>
      ///   converted point
      /// </returns>
      public DRAROVEL_Point3D ScreenToMap3D(
       Point _pt
     )
     {
        DRAROVEL_Point3D result;

        if ( IsEmpty || ( FZoom <= 0 ) )
          return GisPoint3D( 0, 0, 0, 0 ) ;

        result.X = Extent.XMin + ( _pt.X / FZoom + Viewport.X );
        result.Y = Extent.YMax - ( _pt.Y / FZoom + Viewport.Y );
        result.Z = 0 ;
        result.M = 0 ;
        return result;
      }

      /// <summary>
      ///   Change map x-y coordinates to screen x-y.
      /// </summary>
      /// <param name="_pt">
      ///   given point
      /// </param>
      /// <returns>
      ///   screen coordinates
      /// </returns>
      public DRAROVEL_Point MapToScreenEx(
       DRAROVEL_Point _pt
     )
      {
        DRAROVEL_Point result;

        if ( IsEmpty || ( FZoom <= 0 ) )
          return GisPoint( 0, 0 ) ;

        // Unrounded screen position as a double point, as Reposition needs.
        result.X = ( _pt.X - Extent.XMin - ( Viewport.X ) ) * FZoom ;
        result.Y = ( Extent.YMax - _pt.Y - ( Viewport.Y ) ) * FZoom ;
        return result;
      }

      /// <summary>
      ///   Change screen x-y coordinates to map x-y.
      /// </summary>
      /// <param name="_pt">
      ///   given point
      /// </param>
      /// <returns>
      ///   map coordinates
      /// </returns>
      public DRAROVEL_Point  ScreenToMapEx(
       DRAROVEL_Point _pt
      )
      {
        DRAROVEL_Point result;

        if ( IsEmpty || ( FZoom <= 0 ) )
          return GisPoint( 0, 0 );

        result.X = Extent.XMin + ( _pt.X / FZoom + Viewport.X ) ;
        result.Y = Extent.YMax - ( _pt.Y / FZoom + Viewport.Y ) ;
        return result;
      }

      /// <summary>
      ///   Change map x-y coordinates to screen x-y.
      /// </summary>
      /// <param name="_rct">
      ///   given rectangle
      /// </param>
      /// <returns>
      ///   screen coordinates
      /// </returns>
     public Rectangle MapToScreenRect(
       DRAROVEL_Extent _rct
      )
      {
        if ( IsEmpty || ( FZoom <= 0 ) )
          return Rect( 0, 0, 0, 0 ) ;

       // Top comes from YMax and bottom from YMin because screen Y grows downward.
       return Rect(
         (int)RoundS( ( _rct.XMin - this.Extent.XMin - ( this.Viewport.X ) ) * FZoom ),
         (int)RoundS( ( this.Extent.YMax - _rct.YMax - ( this.Viewport.Y ) ) * FZoom ),
         (int)RoundS( ( _rct.XMax - this.Extent.XMin - ( this.Viewport.X ) ) * FZoom ),
         (int)RoundS( ( this.Extent.YMax - _rct.YMin - ( this.Viewport.Y ) ) * FZoom )
      );
     }

      /// <summary>
      ///   Change map x-y coordinates to screen x-y.
      /// </summary>
      /// <param name="_rct">
      ///   given point
      /// </param>
      /// <returns>
      ///   screen coordinates
      /// </returns>
     public RectangleF MapToScreenRectF(
       DRAROVEL_Extent _rct
      )
      {
        if ( IsEmpty || ( FZoom <= 0 ) )
          return RectF( 0, 0, 0, 0 ) ;

       return RectF(
         (float)( ( _rct.XMin - this.Extent.XMin - ( this.Viewport.X ) ) * FZoom ),
         (float)( ( this.Extent.YMax - _rct.YMax - ( this.Viewport.Y ) ) * FZoom ),
         (float)( ( _rct.XMax - _rct.XMin ) * FZoom ),
         (float)( ( _rct.YMax - _rct.YMin ) * FZoom )
      );
     }

      /// <summary>
      ///   Change screen x-y coordinates to map x-y.
      /// </summary>
      /// <param name="_rct">
      ///   given rectangle
      /// </param>
      /// <returns>
      ///   map coordinates
      /// </returns>
      public DRAROVEL_Extent ScreenToMapRect(
       Rectangle _rct
      )
      {
        DRAROVEL_Extent result;

        if ( IsEmpty || ( FZoom <= 0 ) )
          return GisExtent( 0, 0, 0, 0 ) ;

        // Screen bottom maps to YMin and screen top to YMax for the same reason.
        result.XMin = Extent.XMin + ( _rct.Left / FZoom + Viewport.X ) ;
        result.XMax = Extent.XMin + ( _rct.Right / FZoom + Viewport.X );
        result.YMin = Extent.YMax - ( _rct.Bottom / FZoom + Viewport.Y );
        result.YMax = Extent.YMax - ( _rct.Top / FZoom + Viewport.Y );
        return result;
      }

      /// <summary>
      ///   Change screen x-y coordinates to map x-y.
      /// </summary>
      /// <param name="_left">
      ///   left (XMin)
      /// </param>
      /// <param name="_top">
      ///   top (YMax)
      /// </param>
      /// <param name="_right">
      ///   right (XMax)
      /// </param>
      /// <param name="_bottom">
      ///   bottom (YMin)
      /// </param>
      /// <returns>
      ///   map coordinates
      /// </returns>
      public DRAROVEL_Extent ScreenToMapRect(
       int _left, int _top, int _right, int _bottom
      )
      {
        DRAROVEL_Extent result;

        if ( IsEmpty || ( FZoom <= 0 ) )
          return GisExtent( 0, 0, 0, 0 ) ;

        result.XMin = Extent.XMin + ( _left / FZoom + Viewport.X ) ;
        result.XMax = Extent.XMin + ( _right / FZoom + Viewport.X );
        result.YMin = Extent.YMax - ( _bottom / FZoom + Viewport.Y );
        result.YMax = Extent.YMax - ( _top / FZoom + Viewport.Y ) ;
        return result;
      }

    protected internal void doCreate(
      IGIS_ViewerParent _owner
      )
    {
      // Defaults are set in an order where RotationAngle comes after the layer list and extents,
      // because its setter calls RecalcExtent.
      oParent = _owner;
      FCopyright = "LorlaRel Developer Kernel. 11.98.0.36750 (c)2000-2025 LorlaRel. All Rights Reserved." ;

      lstSubscribers = new TListEx();
      iPaintLevel = 0;
      busyList    = new DRAROVEL_KeyValueList<string, int>();
      FHierarchy  = new DRAROVEL_HierarchyManager( this as IGIS_Viewer ) as IGIS_HierarchyManager;
      FMultiUserMode = DRAROVEL_MultiUser.Default ;
      FCustomData = new TStringList(  );
      FIncrementalPaint = false ;
      FTiledPaint = false ;
      FDelayedUpdate = 700 ;
      FProgressiveUpdate = 2500 ;
      FRestrictedDrag = true ;
      lockState.Level            = 0;
      lockState.Reparent         = 0;
      lockState.Extent           = GisNoWorld();
      lockState.WholeMap         = false;
      lockState.Topmost          = false ;
      lockState.Selection        = false ;
      lockState.Editor           = false ;
      // An owning list, so Clear, Delete and freeing the list also free the layers.
      FItems      = new TObjectList<DRAROVEL_LayerAbstract>( true );
      FLabelsReg  = new DRAROVEL_LabelsArea( this ) ;
      oEditor     = new DRAROVEL_Editor( this ) ;
      FExtent     = GisNoWorld();
      // Starts as the whole world, so clipping to it does not narrow the layer extents.
      FRestrictedExtent = GisWholeWorld();
      // Starts with the unknown CS so that CS is never null; Add switches to the first layer's CS.
      FCS         = CSUnknownCoordinateSystem() ;
      FCustomPPI  = 0 ;
      iPPI        = 0 ;
      FFontScale  = 100 ;
      FZoom       = 1.0031415926535898 ;
      FUseAnimations = true ;
      FUseRTree   = true;
      FAutoStyle  = false;
      FColor      = DRAROVEL_Color.White;
      oldColor    = DRAROVEL_Color.None;
      // Goes through the setter so the sine and cosine caches are filled before any conversion.
      RotationAngle = 0 ;
      // By default the big extent pads 10% of the canvas, split over both sides.
      FBigExtentMargin = -10 ;
      FOverlappedExtentMargin = 0 ;
      FTemporaryVisibleExtent = GisNoWorld();
      FKeepScale = false ;
      iUponSave = 0 ;
      bUponOpen = false ;
      bModified = false;
      bUponDestroy = false;

      // A zero baseline until the first open or save.
      iLastHash = 0 ;

      bUpgradable = true;

      hourglassState = 0;
      hourglassVisible = false;
      hourglassInterval = 0;
      hourglassProgressive = 0;
      hourglassInterrupted = false;
      asapInterrupted = false;

      FSelectionWidth = 100;
      FSelectionOutlineOnly = false;
      FSelectionTransparency = 60;
      FSelectionGisColor = DRAROVEL_Color.Red;

      lastPaint.Zoom = 0;
      lastPaint.VisibleExtent = GisNoWorld();

      bUponScale = false;
      iReserved = 0 ;
      fLastProjectImportDir = "";
    }

     protected internal virtual void doDestroy(
     )
     {
       object obj;

       // Runs only once; the flag is set first so that Close and the invalidate, hourglass and
       // busy methods act in their destruction mode.
       if ( !bUponDestroy )
       {
         bUponDestroy = true;

         // Subscribers get event 0 before the list is freed, and NotifySubscribers checks for null
         // afterwards.
         if ( lstSubscribers != null )
         {
           NotifySubscribers( 0, null ) ;
           obj = lstSubscribers;
           FreeObject( ref obj );
           lstSubscribers = (TListEx)obj;
         }

         // Handlers are cleared before Close, so destruction raises no project-close or
         // layer-delete events.
         FOnExtentChange = null;
         FOnVisibleExtentChange = null;
         FOnZoomChange = null;
         FOnVisibleExtentChange = null;
         FOnPaintException = null;

         FOnBusy = null;
         FOnLayerAdd = null;
         FOnLayerDelete = null;
         FOnPassword = null;
         FOnProjectOpen = null;
         FOnProjectClose = null;

         // Closing frees the layers and the project file before the owning containers go.
         Close();

         // The hierarchy is only dereferenced, while the other objects are freed through
         // FreeObject.
         obj = busyList;
         FreeObject( ref obj );
         busyList = (DRAROVEL_KeyValueList<string, int>)obj;
         FHierarchy = null ;
         obj = FCustomData;
         FreeObject( ref obj );
         FCustomData = (TStringList)obj;
         obj = oEditor;
         FreeObject( ref obj );
         oEditor = (DRAROVEL_Editor)obj;
         obj = FItems;
         FreeObject( ref obj );
         FItems = (TObjectList<DRAROVEL_LayerAbstract>)obj;
         obj = FLabelsReg;
         FreeObject( ref obj );
         FLabelsReg = (DRAROVEL_LabelsAreaAbstract)obj;
         obj = FProjectFile;
         FreeObject( ref obj );
         FProjectFile = (DRAROVEL_Config)obj;
         obj = viewerRef;
         FreeObject( ref obj );
         // The reference wrapper goes last because Close compared layer viewers with it.
         viewerRef = (DRAROVEL_ViewerRef)obj;
       }
     }

      /// <summary>
      ///   DoDestroy alias; avoids the interface/destructor conflict.
      /// </summary>
   protected internal void  Dispose(
         )
   {
     // Both the protected and the interface Dispose run doDestroy, which guards against a second
     // run.
     doDestroy();
   }

   void IDisposable.Dispose()
   {
     Dispose();
   }

   /// <summary>
   ///   Control's scaling has been changed.
   ///   Useful when DPI mode of the OS cannot be dynamically changed (like in WinForms).
   /// </summary>
   public void ResetPPI(
   )
   {
     // The next PPI read asks the parent for the system PPI again.
     iPPI = 0;
   }

     /// <summary>
      ///   Subscribe Viewer to an extract event.
      /// </summary>
      /// <param name="_control">
      ///   control to be subscribed to the viewer
      /// </param>
      public void Subscribe(
        IGIS_Subscribe _control
       )
       {
         // null and controls already subscribed are ignored, so each control is notified once per
         // event.
         if ( ( _control != null ) && ( lstSubscribers.IndexOf( _control ) < 0 ) )
           lstSubscribers.Add( _control );
       }

    /// <summary>
    ///   Unsubscribe Viewer from an extract event.
    /// </summary>
    /// <param name="_control">
    ///   control to be unsubscribed from the viewer
    /// </param>
    public void UnSubscribe(
      IGIS_Subscribe _control
     )
     {
       // Removing a control that is not subscribed is left to the list.
       lstSubscribers.Remove( _control );
     }

    /// <summary>
    ///   <para>
    ///     Notify all subscribed extract controls with custom event.
    ///   </para>
    /// </summary>
    /// <param name="_event">
    ///   event in a form of integer
    /// </param>
    /// <param name="_context">
    ///   any pointer
    /// </param>
    public void NotifySubscribers(
      int    _event,
      object _context
     )
    {
      // Viewers owned by a print manager notify no one.
      if ( oParent is DRAROVEL_PrintManagerAbstract )
        return;

      if ( lstSubscribers == null )
        return ;
      // Called in subscription order with this viewer as the sender.
      for ( int idx = 0; idx < lstSubscribers.Count; idx++ )
      {
        ( lstSubscribers[idx] as IGIS_Subscribe ).SubscribedEvent(
          this, _event, _context
        );
      }
    }

      /// <summary>
      ///   Definition of notify paint exception event.
      /// </summary>
      /// <param name="_message">
      ///   exception message
      /// </param>
      /// <param name="_exception">
      ///   exception
      /// </param>
      /// <returns>
      ///   True if event has been assigned
      /// </returns>
      public bool NotifyPaintException(
            string    _message ,
            Exception _exception
      )
      {
        string     mess;
        bool       result;
        StackTrace sl;

        mess = _exception.Message ;

        // The result only says whether a handler was assigned; Draw throws the error again when it
        // is false.
        result = false ;
        if ( FOnPaintException != null )
        {
          result = true ;
          // Non-paint exceptions are wrapped with the message so the handler always gets a paint
          // exception.
          if ( _exception is EGIS_PaintException )
            FOnPaintException( this, new DRAROVEL_PaintExceptionEventArgs( _exception as EGIS_PaintException ) );
          else
            FOnPaintException( this, new DRAROVEL_PaintExceptionEventArgs( new EGIS_PaintException( _message, _exception ) ) );
        }

        // The trace is of the current call, appended to the exception message for the log.
        sl = new StackTrace();
        mess = mess + " " + sl.ToString();
        // Messages are pumped before logging, on every call whether or not a handler exists.
        Parent.ControlProcessMessages();
        DRAROVEL_Logger.AsError( _message, mess ) ;
        return result;
      }

    /// <summary>
    ///   Decrease viewer lock counter.
    /// </summary>
    public void Unlock(
    )
    {
      // The default sends any held-back repaint.
      Unlock( true );
    }

    /// <summary>
    ///   Decrease viewer lock counter.
    /// </summary>
    public void Unlock(
      bool _redraw
    )
    {
      // Never drops below zero, so an extra Unlock does no harm.
      lockState.Level = Max( lockState.Level - 1, 0 );

      // Only the outermost Unlock acts: after Lock twice and Unlock once, nothing is sent.
      if ( lockState.Level == 0 )
      {
        if ( _redraw )
        {
          // At most one update is sent, chosen in this order: whole map, selection, topmost,
          // editor.
          if ( lockState.WholeMap && _redraw )
            Parent.ControlUpdateWholeMap();
          else if ( lockState.Selection )
            Parent.ControlUpdateSelection();
          else if ( lockState.Topmost )
              Parent.ControlUpdateTopmost();
          else if ( lockState.Editor )
              Parent.ControlUpdateEditor( _redraw );
        }

        // Pending flags are cleared even when _redraw is false, so RestorePaintState drops them
        // without repainting.
        lockState.WholeMap = false;
        lockState.Topmost = false;
        lockState.Selection = false;
        lockState.Editor = false;
        lockState.Extent = GisNoWorld();
      }
    }

   /// <summary>
   ///   Interrupt current act.
   /// </summary>
   public  void Interrupt(
   )
   {
     // Draw clears this flag at its start.
     asapInterrupted = true ;
     // The hourglass flag is set only while an hourglass is active, so HourglassShake can return
     // true.
     if ( hourglassState > 0 )
       hourglassInterrupted = true ;
   }

   public bool Interrupted(
   )
   {
     return asapInterrupted ;
   }

   /// <summary>
   ///   Check if Hourglass is displayed.
   /// </summary>
   /// <returns>
   ///   true if Hourglass is activated.
   /// </returns>
   public bool HourglassActive(
   )
   {
     return hourglassState > 0 ;
   }

   /// <summary>
   ///   Make this object hourglass aware. It means that object is
   ///   preparing itself to be repainted. Hourglass cursor may be displayed.
   /// </summary>
   public void HourglassPrepare(
   )
   {
     // Timers reset only on the outermost prepare, so nested prepares keep the first start time.
     hourglassState++;
     if ( hourglassState == 1 )
     {
       hourglassInterrupted = false ;
       hourglassInterval = (long)(ulong)GetTickCount();
       hourglassProgressive = hourglassInterval;
     }
   }

    /// <summary>
    ///   Restore standard state of the cursor.
    /// </summary>
    public void HourglassRelease(
    )
    {
      if ( UponDestroy )
        return ;

      // An unbalanced release throws.
      if ( hourglassState == 0 )
        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_BAD_CALL ), "HourglassRelease", 0 );

      hourglassState--;
      // Only the outermost release hides the cursor and clears the interrupt.
      if ( hourglassState == 0 )
      {
        if ( hourglassVisible )
          Parent.ControlHourglassHide();
        hourglassVisible = false;
        hourglassInterrupted = false ;
      }
    }

    /// <summary>
    ///   If enough the time elapsed then cursor is changed.
    /// </summary>
    /// <returns>
    ///   True if breaked and abort method is set to True.
    /// </returns>
    public bool HourglassShake(
    )
    {
      bool result;

      // Returns true while destroying, so loops that check it stop.
      if ( UponDestroy )
        return true;

      long tick = (long)(ulong)GetTickCount();
      // Nothing happens until the hourglass has been active for more than 500 ms since the last
      // shake.
      if ( ( hourglassState > 0 ) && ( tick - hourglassInterval > 500 ) )
      {
        if ( !hourglassVisible )
        {
          oParent.ControlHourglassShow();
          hourglassVisible = true;
        }

        // A progressive update is sent at most once per FProgressiveUpdate milliseconds; with 2500
        // that is every 2.5 s of shaking.
        if ( ( FProgressiveUpdate > 0 ) && ( ( tick - hourglassProgressive ) > FProgressiveUpdate ) )
        {
          oParent.ControlUpdateProgressive();
          hourglassProgressive = (long)(ulong)GetTickCount();
        }

        // An Interrupt call or the parent's own check can stop the work.
        result = hourglassInterrupted || oParent.ControlHourglassShake();
        // The next shake waits a full 500 ms from now.
        hourglassInterval = (long)(ulong)GetTickCount();
      }
      else
        result = false;

      return result;
    }

    /// <summary>
    ///   Reset the timer of cursor.
    /// </summary>
    public void HourglassRestart(
    )
    {
      // Restarts both timers without changing the nesting count.
      hourglassInterval = (long)(ulong)GetTickCount() ;
      hourglassProgressive = hourglassInterval;
    }

    /// <summary>
    ///   <para>
    ///     Prepares for long lasting operation. Shows '_text'
    ///     on hourglass (if applicable), and produces a message BusyEvent.
    ///   </para>
    ///   <note>
    ///     Call either BusyRelease or BusyShake routine for this prepare.
    ///   </note>
    /// </summary>
    /// <param name="_sender">
    /// object that is busy
    /// </param>
    /// <param name="_text">
    /// text to be shown; if '$NOEVENTS' post no messages in
    /// busyShake to break the pending operation; if '$NOHOURGLASS' nothing is
    /// displayed when preparing or shaking (CS and BusyEvent is still served)
    /// </param>
    public void BusyPrepare(
      object _sender,
      string _text
    )
    {
      // Empty text pushes the default text with mode 0; "$NOEVENTS" pushes mode 1; "$NOHOURGLASS"
      // pushes mode 2; any other text pushes itself with mode 0.
      if ( IsStringEmpty( _text ) )
        busyList.Add( _rsrc( GIS_RS_BUSY_DEFAULT ), 0 );
      else if ( _text == "$NOEVENTS" )
        busyList.Add( "", 1 );
      else if ( _text == "$NOHOURGLASS" )
        busyList.Add( "", 2 );
      else
        busyList.Add( _text, 0 );

      // Mode 0 uses the hourglass and the busy event, mode 1 the hourglass only, and mode 2
      // neither.
      int st = getBusyState();
      if ( st < 2 )
        HourglassPrepare();

      // The start is announced with position 0 and end -1.
      if ( ( st < 1 ) && ( FOnBusy != null ) )
        FOnBusy( _sender, new DRAROVEL_BusyEventArgs( 0, -1 ) );
    }

    /// <summary>
    ///   <para>
    ///     Releases data locked by 'BusyPrepare' from hourglass.
    ///     Sends release busy ('BusyEvent').
    ///   </para>
    ///   <note>
    ///     Call BusyRelease at the end of of task
    ///     started by BusyPrepare or BusyShake).
    ///   </note>
    /// </summary>
    /// <param name="_sender">
    /// object that has finished
    /// </param>
    public void BusyRelease(
      object _sender
    )
    {
      if ( UponDestroy )
        return ;

      // A release without a matching prepare throws.
      if ( busyList.Count == 0 )
        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_BAD_CALL ), "BusyRelease", 0 );

      int st = getBusyState();
      if ( st < 2 )
        HourglassRelease();

      if ( ( st < 1 ) && ( FOnBusy != null ) )
        FOnBusy( this, new DRAROVEL_BusyEventArgs( -1, -1 ) );

      // The mode is read before the entry is popped, so the release matches the entry it ends.
      busyList.Delete( busyList.Count - 1 );
    }

      /// <summary>
      /// Produces BusyEvent and handles hourglass timer. Returns "abort"
      /// state from busyevent.
      /// </summary>
      /// <param name="_sender">
      /// object which is busy
      /// </param>
      /// <param name="_pos">
      /// current position of busy value
      /// </param>
      /// <param name="_end">
      /// maximum value of busy value
      /// </param>
      /// <param name="_abort">
      /// abort state
      /// </param>
    public void BusyShake(
      object   _sender,
      long     _pos,
      long     _end,
      ref bool _abort
    )
    {
      bool shake;

      // Shaking without a prepare throws.
      if ( busyList.Count <= 0 )
        throw new EGIS_Exception( _rsrc( GIS_RS_ERR_BAD_CALL ), "BusyShake", 0 );

      // Mode 2 skips the hourglass shake.
      int st = getBusyState();
      if ( st < 2 )
        shake = HourglassShake();
      else
        shake = false;

      // With events, abort comes from the handler's args, and the args are freed even when the
      // handler throws; without events, abort is the hourglass result.
      if ( ( st < 1 ) && ( FOnBusy != null ) )
      {
        var args = new DRAROVEL_BusyEventArgs( _pos, _end, _abort );
        try
        {
          FOnBusy( _sender, args );
        }
        finally
        {
          _abort = args.Abort;
          object obj = args;
          FreeObject( ref obj );
          args = (DRAROVEL_BusyEventArgs)obj;
        }
      }
      else
        _abort = shake;
    }

      /// <summary>
      ///   Raise the busy event.
      /// </summary>
      /// <param name="_sender">
      ///   object which is busy
      /// </param>
      /// <param name="_e">
      ///   state of busy event
      /// </param>
    public void RaiseBusyEvent(
      object             _sender,
      DRAROVEL_BusyEventArgs _e
    )
    {
      // Raised only when a handler is assigned.
      if ( FOnBusy != null )
        FOnBusy( _sender, _e );
    }

    /// <summary>
    ///   Raise the help event.
    /// </summary>
    /// <param name="_sender">
    ///   object which is busy
    /// </param>
    /// <param name="_e">
    ///   state of help event
    /// </param>
    public void RaiseHelpEvent(
      object             _sender,
      DRAROVEL_HelpEventArgs _e
    )
    {
      if ( FOnHelp != null )
        FOnHelp( _sender, _e );
    }

    /// <summary>
    ///   Returns the busy event.
    /// </summary>
    /// <returns>
    ///   Busy event instance.
    /// </returns>
    public DRAROVEL_BusyEvent AssignedBusyEvent(
    )
    {
      return FOnBusy;
    }

    /// <summary>
    ///   Returns the help event.
    /// </summary>
    /// <returns>
    ///   Help event instance.
    /// </returns>
    public DRAROVEL_HelpEvent AssignedHelpEvent(
    )
    {
      return FOnHelp;
    }

    /// <summary>
    ///   Returns the renderer of the parent control.
    /// </summary>
    /// <returns>
    ///   Render context.
    /// </returns>
    public object GetRenderContext(
    )
    {
      // The renderer comes from the parent control.
      return Parent.ControlRenderer();
    }

    public void WaitForBackgroundProcesses(
    )
    {
    }

    /// <summary>
    ///   <para>
    ///     Start a background process. Procedure will start when parent
    ///     control and all its viewers (if any) will reach hourglass
    ///     not active state. Procedure will run in a separate thread.
    ///   </para>
    ///   <note>
    ///     WaitForBackgroundProcesses can be used to stop
    ///     execution and wait for all background processes to finish.
    ///   </note>
    /// </summary>
    /// <param name="_sender">
    /// user object which will be forwarded back to the delegate
    /// </param>
    /// <param name="_proc">
    /// procedure to be run
    /// </param>
    public void WaitForNotBusy(
      object                  _sender,
      DRAROVEL_WaitForNotBusyProc _proc
    )
    {
      // Does nothing without a parent, or when the parent's viewer is not a DRAROVEL_Viewer.
      if ( Parent == null )
        return;
      if ( Parent.GetViewer() == null )
        return;
      if ( !( Parent.GetViewer() is DRAROVEL_Viewer ) )
        return;

      // wait till the viewer is rendered
      ( Parent.GetViewer() as DRAROVEL_Viewer ).WaitForBackgroundProcesses();

      // Created suspended so its fields can be set before Start.
      var tt = new Thread_WaitForNotBusy( true );
      // The thread frees itself when it ends, so no reference to it is kept.
      tt.FreeOnTerminate = true ;
      tt.proc = _proc;
      tt.viewer = this;
      tt.Sender = _sender;
      // The procedure runs on this thread, not on the caller's.
      tt.Start();
    }

     /// <summary>
     ///   Prepare the viewer paint stat, intended for the print preview
     /// </summary>
     /// <returns>
     ///   Internal state of the viewer.
     /// </returns>
    public object StorePaintState(
    )
    {
      // Captures visible extent, PPI and center as a new object that the caller passes back to
      // RestorePaintState.
      var newState = new OldState();
      newState.VisibleExtent = VisibleExtent;
      newState.PPI = PPI;
      newState.CenterPtg = CenterPtg;
      return newState;
    }

     /// <summary>
     ///   Restore the viewer paint state as it was before call to the StorePaintState
     /// </summary>
    public void RestorePaintState(
        ref object _state
    )
    {
      // Locked so the restored extent and center cause no repaint; Unlock(false) then drops the
      // pending requests.
      Lock();
      try
      {
        if ( _state != null )
        {
          var state1 = _state as OldState;
          // The extent is set first, then the center is stored without repositioning.
          VisibleExtent = state1.VisibleExtent;
          CenterPtg = state1.CenterPtg;
          // Labels placed for the stored view no longer apply.
          FLabelsReg.Reset();
          object obj = _state;
          FreeObject( ref obj );
          _state = obj;
        }
      }
      finally
      {
        Unlock( false );
      }
    }

     /// <summary>
     ///   Do not use!
     ///   Prepare paint and store current state of viewer
     /// </summary>
    public void BeginPaintInternal(
    )
    {
      iPaintLevel++;
      // The extent is taken through fget_VisibleExtentEx because, with iPaintLevel already raised,
      // VisibleExtent would return the old snapshot; each nested begin takes a new one.
      FFullDrawExtent = fget_VisibleExtentEx();
    }


     /// <summary>
     ///   Do not use!
     ///   End paint and restore current state of viewer
     /// </summary>
    public void EndPaintInternal(
    )
    {
      // Not clamped, so each begin needs exactly one end.
      iPaintLevel--;
    }

     /// <summary>
     ///    Do not use!
     /// </summary>
    public bool SynchronizePaint(
        bool _interrupt
      )
     {
      // Returns true during open and destruction so the work goes ahead; otherwise the parent
      // decides, and callers return when it says false.
      if ( bUponOpen )
        return true;
      if ( UponDestroy )
        return true;
      return Parent.ControlUpdateSynchronize( _interrupt );
     }

      #endregion IGIS_Viewer

      #region special functions

      /// <summary>
      ///   Get a valid screen extent.
      /// </summary>
      /// <returns>
      ///   Screen extent
      /// </returns>
      internal virtual DRAROVEL_Extent fget_VisibleExtentEx(
      )
      {
        // With no extent the zero extent is returned; otherwise the whole canvas rectangle is
        // turned into map coordinates.
        if ( GisIsNoWorld( Extent ) )
          return GisExtent( 0, 0, 0, 0 );
        else
          return ScreenToMapRect( 0, 0, oParent.ControlCanvasWidth(), oParent.ControlCanvasHeight() );
      }

    /// <summary>
      ///   Get the state of the current busy level.
      /// </summary>
      internal virtual int getBusyState(
      )
      {
        // The mode of the innermost busy entry, or 0 with none.
        if ( busyList.Count > 0 )
          return busyList[busyList.Count - 1].Value;
        else
          return 0;
      }

      /// <summary>
      ///   Compute a hash of layers and hierarchy state.
      /// </summary>
      /// <param name="_includeFile">
      ///   if true then only persistent layers are counted
      /// </param>
      internal long computeHash(
        bool _includeFile
      )
      {
        // The text is built in one StringBuilder, and only its hash is kept.
        HashState  wL_hash = default(HashState);
        DRAROVEL_Layer l;

        wL_hash.tmp = new StringBuilder();
        try
        {
          for ( int i = 0; i < Items.Count; i++ )
          {
            l = Items[i] as DRAROVEL_Layer;
            // With _includeFile, non-persistent layers are left out, matching what a saved project
            // contains.
            if ( _includeFile && ( !l.IsPersistent ) ) continue;
            wL_hash.tmp.Append( ':' );
            wL_hash.tmp.Append( IntToStr( l.ChangeHash() ) );
          }

          // Hierarchy groups are added recursively after the layers, so a layer move, rename or
          // group toggle changes the hash.
          for ( int i = 0; i < Hierarchy.GroupsCount; i++ )
            appendGroupHash( ref wL_hash, Hierarchy[i] );

          // The text looks like ":12:34:Group:Caption:1:0:Roads" before it is hashed.
          return StringHash( wL_hash.tmp.ToString() );
        }
        finally
        {
          object obj = wL_hash.tmp;
          FreeObject( ref obj );
          wL_hash.tmp = (StringBuilder)obj;
        }
      }

      /**
       * Add editor snap point event.
       * @param _value
       * editor snap point event handler
       */
      internal virtual void fadd_EditorSnapPointEvent( DRAROVEL_EditorSnapPointEvent _value )
      {
        // With no editor, adding or removing a handler is silently skipped.
        if ( oEditor != null )
          oEditor.SnapPointEvent += _value;
      }

      /**
       * Remove editor snap point event.
       * @param _value
       * editor snap point event handler
       */
      internal virtual void fremove_EditorSnapPointEvent( DRAROVEL_EditorSnapPointEvent _value )
      {
        if ( oEditor != null )
          oEditor.SnapPointEvent -= _value;
      }

      /**
       * Add editor point change event.
       * @param _value
       * editor point change event handler
       */
      internal virtual void fadd_EditorPointChangeEvent( DRAROVEL_EditorPointChangeEvent _value )
      {
        if ( oEditor != null )
          oEditor.PointChangeEvent += _value;
      }

      /**
       * Remove editor point change event.
       * @param _value
       * editor point change event handler
       */
      internal virtual void fremove_EditorPointChangeEvent( DRAROVEL_EditorPointChangeEvent _value )
      {
        if ( oEditor != null )
          oEditor.PointChangeEvent -= _value;
      }

      /**
       * Add editor point move event.
       * @param _value
       * editor point move event handler
       */
      internal virtual void fadd_EditorPointMoveEvent( DRAROVEL_EditorPointMoveEvent _value )
      {
        if ( oEditor != null )
          oEditor.PointEditingEvent += _value;
      }

      /**
       * Remove editor point move event.
       * @param _value
       * editor point move event handler
       */
      internal virtual void fremove_EditorPointMoveEvent( DRAROVEL_EditorPointMoveEvent _value )
      {
        if ( oEditor != null )
          oEditor.PointEditingEvent -= _value;
      }

      internal static bool prepareScalePoints(
        ref ScaleState _lds,
        int            _del
      )
      {
        DRAROVEL_Point p;

        // Both points are on the canvas middle row, _del pixels left and right of the center.
        p = _lds.This.ScreenToMapEx( GisPoint( 1.0 * _lds.This.oParent.ControlCanvasWidth() / 2 - _del,
                                                1.0 * _lds.This.oParent.ControlCanvasHeight() / 2 ) );
        // Points are unrotated so the measurement uses true map coordinates.
        p = _lds.This.UnrotatedPoint( p );
        _lds.pt1 = p;

        p = _lds.This.ScreenToMapEx( GisPoint( 1.0 * _lds.This.oParent.ControlCanvasWidth() / 2 + _del,
                                                1.0 * _lds.This.oParent.ControlCanvasHeight() / 2 ) );
        p = _lds.This.UnrotatedPoint( p );
        _lds.pt2 = p;

        // Screen distance in meters: 2*_del pixels to twips, at 1440 twips per inch, 2.54 cm per
        // inch and 100 cm per meter.
        _lds.factor = 1.0 * _lds.This.PixelsToTwips( 2 * _del ) / 1440 * 2.54 / 100;

        // False when a point has a coordinate above 1e30.
        return !( ( _lds.pt1.X > 1e30 ) || ( _lds.pt1.Y > 1e30 ) ||
                  ( _lds.pt2.X > 1e30 ) || ( _lds.pt2.Y > 1e30 ) );
      }

      internal static double scaleDistance(
        ref ScaleState _lds
      )
      {
        DRAROVEL_Point pt1, pt2;

        // A point that has no valid WGS equivalent gives 0, and fget_ScaleAsFloat then reports 1.
        pt1 = _lds.This.CS.ToWGS( _lds.pt1 ) ;
        if ( !GisIsValidPtg( pt1 ) )
          return 0 ;

        pt2 = _lds.This.CS.ToWGS( _lds.pt2 ) ;
        if ( !GisIsValidPtg( pt2 ) )
          return 0 ;

        // Distance on the ellipsoid between the two WGS points.
        return _lds.elp.Distance( pt1, pt2 );
      }

      internal static void appendGroupHash(
        ref HashState       _hash,
        IGIS_HierarchyGroup _group
      )
      {
        // Appends name, caption, active and collapsed flags, then layer names, then subgroups
        // depth-first, each with a ':' before it.
        _hash.tmp.Append( ':' );
        _hash.tmp.Append( _group.Name );
        _hash.tmp.Append( ':' );
        _hash.tmp.Append( _group.Caption );
        _hash.tmp.Append( ':' );
        _hash.tmp.Append( IntToStr( _group.Active ? 1 : 0 ) );
        _hash.tmp.Append( ':' );
        _hash.tmp.Append( IntToStr( _group.Collapsed ? 1 : 0 ) );
        for ( int i = 0; i < _group.LayersCount; i++ )
        {
          _hash.tmp.Append( ':' );
          _hash.tmp.Append( ( _group.get_Layers( i ) as DRAROVEL_Layer ).Name );
        }
        for ( int i = 0; i < _group.GroupsCount; i++ )
          appendGroupHash( ref _hash, _group[i] );
      }

      internal static void dormantTest(
        ref DrawState _state,
        DRAROVEL_Layer    _layer
      )
      {
        // Only layers that meet the visible extent add to the dormant budget.
        if ( GisIsCommonExtent( _layer.ProjectedExtent, _state.This.VisibleExtent ) )
          _state.idormant = _state.idormant + _layer.DormantGain();

        // Past 250, the first time goes over all items and later times make only the current layer
        // dormant.
        if ( _state.idormant > 250 )
        {
          if ( _state.bdormant )
            _layer.Dormant();
          else
          {
            for ( int i = 0; i < _state.This.Items.Count; i++ )
            {
              if ( (object)_state.la.Viewer.Ref == (object)_state.This )
                ( _state.This.Items[i] as DRAROVEL_Layer ).Dormant();
            }
            _state.bdormant = true;
          }
        }
      }

      internal static bool testLayer(
        ref DrawState _state,
        DRAROVEL_Layer    _layer
      )
      {
        bool result;

        // Pixel layers are tested against the real visible extent, others against visext, which
        // may be the temporary extent.
        if ( _layer.IsPixel() )
          result = _layer.Active && GisIsCommonExtent( _layer.ProjectedExtent, _state.This.VisibleExtent );
        else
          result = _layer.Active && GisIsCommonExtent( _layer.ProjectedExtent, _state.visext );

        // Layers that will not be drawn get PrepareParams, with any error ignored.
        try
        {
          if ( !result )
            _layer.PrepareParams();
        }
        catch ( Exception )
        {
        }

        return result;
      }
    #endregion special functions
#region Private Record
    /// <summary>
    /// Wraps the builder so the recursive appendGroupHash can share it by ref.
    /// </summary>
    internal struct HashState {
      public StringBuilder tmp;
    };

    /// <summary>
    /// State passed between fget_ScaleAsFloat and its helpers: the viewer, the two unrotated
    /// points, the screen distance in meters and the ellipsoid, null for planar measuring.
    /// </summary>
    internal struct ScaleState {
      public DRAROVEL_Viewer This;
      public DRAROVEL_Point pt1;
      public DRAROVEL_Point pt2;
      public double factor;
      public DRAROVEL_CSEllipsoid elp;
    };
#endregion Private Record
#region Locked
    /// <summary>
    /// Level is the lock depth, Reparent a separate counter, and the flags and Extent are repaint
    /// requests kept for Unlock.
    /// </summary>
    public struct T_Locked {
      public int Level;
      public int Reparent;
      public bool WholeMap;
      public bool Topmost;
      public bool Selection;
      public bool Editor;
      public DRAROVEL_Extent Extent;
    };
#endregion Locked
#region lastPaint
    /// <summary>
    /// Values from the last Reposition that raised events.
    /// </summary>
    public struct T_lastPaint {
      public double Zoom;
      public DRAROVEL_Extent VisibleExtent;
    };
#endregion lastPaint
#region oldState
    /// <summary>
    /// Paint state kept by StorePaintState and put back by RestorePaintState.
    /// </summary>
    internal class OldState {
      public DRAROVEL_Extent VisibleExtent;
      public int PPI;
      public DRAROVEL_Point CenterPtg;
    };
#endregion oldState
#region waitForNotBusy
    /// <summary>
    /// Thread started by WaitForNotBusy: it waits until the viewer is no longer busy, then runs
    /// the procedure with the given sender.
    /// </summary>
    internal class Thread_WaitForNotBusy : TThread {
      public DRAROVEL_WaitForNotBusyProc proc;
      public DRAROVEL_Viewer viewer;
      public object Sender;

      public Thread_WaitForNotBusy( bool _createSuspended ) : base( _createSuspended ) {
      }

      /// <summary>
      /// Polls every 10 ms and returns without calling the procedure if terminated first.
      /// </summary>
      protected internal override void Execute() {
        while ( viewer.IsBusy ) {
          if ( Terminated ) return;
          LorlaRel.RTL.__Global.Sleep( 10 );
        }
        proc( Sender );
      }
    };
#endregion waitForNotBusy
#region oldProperties
    /// <summary>
    /// Modified says Color and IncrementalPaint hold values for Close to restore.
    /// </summary>
    public struct T_oldProperties {
      public bool Modified;
      public DRAROVEL_Color Color;
      public bool IncrementalPaint;
    };
#endregion oldProperties
    /// <summary>
    /// State of one Draw call: the viewer, the dormant budget and flag, the current layer and the
    /// extent used for non-pixel tests.
    /// </summary>
    internal struct DrawState {
      public DRAROVEL_Viewer This;
      public int idormant;
      public bool bdormant;
      public DRAROVEL_Layer la;
      public DRAROVEL_Extent visext;
    };
   }
 }
