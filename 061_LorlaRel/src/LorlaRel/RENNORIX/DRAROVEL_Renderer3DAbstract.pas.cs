/*
 * Holds the shared state and common helpers of a 3D renderer: concrete subclasses implement the
 * abstract drawing, buffer, selection and printing members, and this part supplies clamped
 * settings, conversion between map and scene coordinates, DEM height sampling and the eye
 * reference-level logic. Each detail setting goes through a setter that clamps it and writes it to
 * both an f-prefixed backing field and the working field the renderer reads. A reference height
 * flows from setReferencePoint through setReferenceParams into zEyeTo and zOffset,
 * getReferenceLevel converts it back, and traceReferenceLevel samples the DEM grid through zValue
 * to place the eye over the terrain. doTimer drives delayed repaints and whole-map updates, and
 * doDestroy stops the timer before releasing geometry buffers and helper objects.
 */
using System;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{

  //##gendoc
  /// <summary>
  ///   Skeletal class for 3D renderer.
  /// </summary>
  public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
  {

    /// <summary>
    /// Value returned by getDetailCoeff; setDetailCoeff writes it together with detailCoeff,
    /// clamped to the range 0.5 to 2.0.
    /// </summary>
    internal double fDetailCoeff;
    /// <summary>
    /// Value returned by getRoughCoeff; setRoughCoeff writes it together with roughCoeff, never
    /// below 1.0.
    /// </summary>
    internal double fRoughCoeff;
    /// <summary>
    /// Value returned by getVectorCoeff; setVectorCoeff writes it together with vectorCoeff, never
    /// below 1.0.
    /// </summary>
    internal double fVectorCoeff;
    /// <summary>
    /// Copy of vertexBufferSize taken at the end of setDemCachedSize and returned by
    /// getVertexBufferSize.
    /// </summary>
    internal int fVertexBufferSize;

    /// <summary>
    /// doTimer disables this timer on every tick, so each tick does one repaint; doDestroy disables
    /// and frees it.
    /// </summary>
    internal LorlaRel.RTL.DRAROVEL_Timer fTimer;

    /// <summary>
    /// Set first in doDestroy so that a timer tick arriving during teardown returns at once instead
    /// of repainting.
    /// </summary>
    internal bool fDestroying;
    internal System.EventHandler    fOnUpdate;
    internal double fStoredValue1;
    internal double fStoredValue2;
    internal double fStoredValue3;
    internal double fStoredValue4;
    internal bool fStoredFlag1;
    internal bool fStoredFlag2;
    internal double fStoredValue5;
    internal double fStoredValue6;
    internal double fStoredValue7;
    internal double fStoredValue8;
    /// <summary>
    /// Level last passed to setReferenceParams or setReferenceLevel; traceReferenceLevel(false)
    /// applies it again through setReferenceParams.
    /// </summary>
    internal double fReferenceLevel;
    internal bool fStoredFlag3;
    internal bool fStoredFlag4;
    internal int fStoredInt1;
    internal int fStoredInt2;
    internal int fStoredInt3;
    internal int fStoredInt4;
    internal bool fStoredFlag5;
    internal double fStoredValue9;
    internal bool fStoredFlag6;
    internal double fStoredValue10;
    internal double fStoredValue11;
    internal double fStoredValue12;
    internal int fStoredInt5;
    internal int fStoredInt6;
    internal DRAROVEL_3DGroundType fGroundType;
    internal DRAROVEL_3DBasementType fBasementType;
    internal double fStoredValue13;
    internal double fStoredValue14;
    internal bool fStoredFlag7;
    protected internal IGIS_Viewer oGIS;
    protected internal IGIS_Viewer3D oViewer;
    protected internal object oPolyRoof;
    protected internal object oTextureHelper;
    protected internal DRAROVEL_Viewer3DMode viewerMode;
    protected internal bool reRenderCall;
    /// <summary>
    /// zValue reads this grid as [row][col], with both indices clamped to 0 through demFrameSize-1.
    /// </summary>
    protected internal float[][] arGrid_r; // DEM data buffer for reading
    protected internal float[][] arGrid_w; // DEM data buffer for writing
    protected internal DRAROVEL_Bitmap arBitmap_w; // image data buffer for writing
    /// <summary>
    /// Samples per side of the DEM grid; xValue, yValue and tuValue divide by demFrameSize-1, so
    /// the last index maps to the far edge.
    /// </summary>
    protected internal int demFrameSize;
    protected internal int imgFrameSize;
    /// <summary>
    /// Set by setDemCachedSize: 512 for Medium, or a window-based size capped at 2048 for Window.
    /// </summary>
    protected internal int vertexBufferSize;
    /// <summary>
    /// Height returned by zValue for no-data cells and used by traceReferenceLevel when the origin
    /// falls outside the grid.
    /// </summary>
    protected internal float defaultZ;
    protected internal bool lightSwitch;
    protected internal int lockReadingData;
    protected internal DRAROVEL_Point3D cameraPosition;
    protected internal DRAROVEL_Point3D cameraRotation;
    protected internal double cameraFocus;
    protected internal double cameraViewAngle;
    protected internal double cameraHalfViewAngle;
    protected internal DRAROVEL_Point3D cameraPositionEx;
    protected internal DRAROVEL_Point sunPosition;
    protected internal bool keepSunCamera;
    protected internal float shadowsLevel;
    protected internal DRAROVEL_Renderer3DColorTriangleListBuffer vTLBufCR;
    protected internal DRAROVEL_Renderer3DColorTriangleListBuffer vTLBufCW;
    protected internal DRAROVEL_Renderer3DTextureTriangleListBuffer vTLBufTR;
    protected internal DRAROVEL_Renderer3DTextureTriangleListBuffer vTLBufTW;
    protected internal DRAROVEL_Renderer3DDemTriangleListBuffer wTLBufT;
    protected internal DRAROVEL_Renderer3DPointBuffer wPBuf;
    protected internal DRAROVEL_Renderer3DPointListBuffer wPLBuf;
    protected internal DRAROVEL_Renderer3DColorTriangleListBuffer tinBufC;
    protected internal DRAROVEL_Renderer3DDemTriangleListBuffer tinBufT;
    protected internal DRAROVEL_Renderer3DColorTriangleListBuffer mpatchBufC;
    protected internal DRAROVEL_Renderer3DTextureTriangleListBuffer mpatchBufT;
    protected internal DRAROVEL_Renderer3DSelectionInfo[] arBufSelInfo;
    protected internal int bufSelInfoCounter;
    protected internal int meshDemDetailIndex;
    protected internal int meshDemTilesCounter;
    protected internal int meshWallTilesCounter;
    protected internal int meshTinTilesCounterC;
    protected internal int meshTinTilesCounterT;
    protected internal int meshMPatchTilesCounterC;
    protected internal int meshMPatchTilesCounterT;
    protected internal int mpatchSubsetCounter;
    protected internal int meshVectTilesCounterCR;
    protected internal int meshVectTilesCounterCW;
    protected internal int meshVectTilesCounterTR;
    protected internal int meshVectTilesCounterTW;
    protected internal int meshLineTilesCounter;
    protected internal int meshPointTilesCounter;
    protected internal float[][] arVectPolyRoofC;
    protected internal int arVectPolyRoofCounterC;
    protected internal float[][] arVectPolyRoofT;
    protected internal int arVectPolyRoofCounterT;
    protected internal DRAROVEL_Renderer3DVectorTileInfo[] meshLineTiles;
    protected internal DRAROVEL_Renderer3DVectorTileInfo[] meshPointTiles;
    protected internal DRAROVEL_Renderer3DTrackingLayerInfo[] arVectorTilesInfo;
    protected internal int vectorTilesInfoCounter;
    protected internal DRAROVEL_Renderer3DMeshTransparencyInfo transpInfo;
    protected internal int curMeshSubset;
    protected internal int lastMeshSubsetR;
    protected internal int lastMeshSubsetW;
    protected internal bool demMeshExists;
    protected internal bool firstScene;
    protected internal bool firstRowFound;
    protected internal double lastRadius;
    protected internal double lastTurn;
    protected internal double lastFly;
    protected internal double lastScaleZ;
    protected internal bool bMustReRender;
    protected internal double dRadius;
    protected internal double dTurn;
    protected internal double dFly;
    protected internal double initRadius;
    protected internal double initTurn;
    protected internal double initFly;
    protected internal double zFactor;
    protected internal double mFactor;
    protected internal double spinX;
    protected internal double spinY;
    protected internal double spinZ;
    protected internal double cspinX;
    protected internal bool bLightVector;
    protected internal DRAROVEL_Shape currentSHP;
    protected internal DRAROVEL_LayerVector currentVL;
    protected internal DRAROVEL_LayerPixel currentML;
    /// <summary>
    /// doTimer handles the value 4 differently: it keeps labelMode on and sets wasTimer.
    /// </summary>
    protected internal int renderer3D;
    protected internal string errorMsg;
    protected internal bool bVectorSimplification;
    protected internal int iVectorSmartSize;
    protected internal long timeStart;
    protected internal long timeEnd;
    protected internal int generalLock;
    protected internal bool inPaint;
    protected internal bool inPaint1;
    protected internal DRAROVEL_Viewer3DDemCacheSize enDemCachedSize;
    protected internal bool advNavigation;
    protected internal bool orthoMode;
    protected internal bool dispMode;
    protected internal bool labelMode;
    protected internal bool labelModeEx;
    protected internal bool preciseSwitch;
    protected internal bool vectorEdges;
    protected internal bool drawTransparent;
    protected internal bool bArrow;
    protected internal bool bPartialUpdate;
    protected internal bool bTrace;
    protected internal bool noDem;
    protected internal bool noImg;
    protected internal bool noRoof;
    protected internal bool noWall;
    protected internal bool bFastMode;
    protected internal bool bIgnoreEllipsoidHeight;
    protected internal bool newTransform;
    protected internal bool changeRotPoint;
    protected internal bool tinBmp;
    protected internal bool arBmp;
    protected internal bool ouBmp;
    /// <summary>
    /// Together with zUnit, zLevel and the DEM layer's Nz, this converts map heights to scene
    /// heights in zValue and setReferenceParams.
    /// </summary>
    protected internal double zDEMNormCoeff;
    protected internal double zScaleFactor;
    protected internal double gisCSzUnit;
    protected internal int windowWidth;
    protected internal int windowHeight;
    protected internal int oldwindowWidth;
    protected internal int oldwindowHeight;
    protected internal double wndXSize;
    protected internal double zLevel;
    protected internal double zLevelMin;
    protected internal double zLevelMax;
    protected internal double zUnit;
    protected internal double scrRatio;
    protected internal double adjustRatio;
    /// <summary>
    /// Scales the scene Y half-extent: scene Y runs over plus and minus baseSize*grdRatio while X
    /// runs over plus and minus baseSize.
    /// </summary>
    protected internal double grdRatio;
    protected internal double noDataValue;
    /// <summary>
    /// Half the scene width along X; d3DToMap and mapToD3D map gridsExt.XMin..XMax onto
    /// -baseSize..+baseSize.
    /// </summary>
    protected internal double baseSize;
    protected internal DRAROVEL_Extent gridsExt;
    protected internal DRAROVEL_Extent3D rangeExtent;
    protected internal DRAROVEL_Extent detailExtent;
    /// <summary>
    /// traceReferenceLevel skips sampling when this extent has zero width in X.
    /// </summary>
    protected internal DRAROVEL_Extent roughExtent;
    protected internal DRAROVEL_Extent vectExtent;
    protected internal DRAROVEL_Extent cutVectExtentV;
    protected internal DRAROVEL_Extent cutVectExtentL;
    /// <summary>
    /// Map extent covered by the DEM grid, used by traceReferenceLevel to turn the origin point
    /// into a grid row and column.
    /// </summary>
    protected internal DRAROVEL_Extent traceExtent;
    protected internal DRAROVEL_Extent exExtent;
    protected internal DRAROVEL_Extent normExt;
    protected internal DRAROVEL_Extent scrExtent;
    protected internal DRAROVEL_Extent mapExtent;
    protected internal DRAROVEL_Color edgesColor;
    protected internal global::SharpDX.Vector3 basicEyeAt;
    protected internal global::SharpDX.Vector3 basicEyeTo;
    protected internal global::SharpDX.Vector3 eyeAt;
    protected internal global::SharpDX.Vector3 eyeTo;
    protected internal float eyeX;
    protected internal float eyeY;
    /// <summary>
    /// Eye height in scene units; setReferenceParams and traceReferenceLevel set it and
    /// getReferenceLevel reads it back.
    /// </summary>
    protected internal double zEyeTo;
    /// <summary>
    /// Extra eye height in scene units; only the AboveDem mode gives it a nonzero value (offset
    /// divided by zUnit).
    /// </summary>
    protected internal double zOffset;
    protected internal DRAROVEL_Viewer3DReferenceMode referencePointMode;
    protected internal double referencePointOffset;
    protected internal DRAROVEL_Viewer3DReferenceLevelMode referenceMode;
    protected internal DRAROVEL_Viewer3DViewRestriction viewRestriction;
    /// <summary>
    /// canUseFastMode adds curVLSize and curDemSize and refuses fast mode when the sum exceeds one.
    /// </summary>
    protected internal int curVLSize;
    protected internal int curVLListSize;
    protected internal DRAROVEL_Renderer3DVectorLayerInfo[] curVL;
    protected internal int[] curVLlist;
    protected internal int curDemSize;
    protected internal DRAROVEL_Renderer3DDemLayerInfo[] curDem;
    protected internal DRAROVEL_Renderer3DDemLayerInfo[] curMesh;
    protected internal int curMeshSize;
    protected internal int curTEX;
    protected internal double xDemSize;
    protected internal double yDemSize;
    protected internal double nxDemSize;
    protected internal double nyDemSize;
    protected internal double zMin;
    protected internal bool bDefaultIgnoreCut;
    /// <summary>
    /// Height thresholds used by zValue: values beyond the ignore limits or the cut limits are
    /// replaced by the matching single-precision scene heights.
    /// </summary>
    protected internal double dIgnoreAbove;
    protected internal float sglIgnoreAbove;
    protected internal double dIgnoreBelow;
    protected internal float sglIgnoreBelow;
    protected internal double dCutAbove;
    protected internal double dCutBelow;
    protected internal float sglCutBelow;
    protected internal DRAROVEL_Point3D mousePos3D;
    protected internal System.Drawing.Point lastMouseDownPos;
    protected internal DRAROVEL_Viewer3DDemWall demWall;
    protected internal bool imageTexture;
    protected internal double isolineGap;
    protected internal DRAROVEL_Color isolineColor;
    protected internal DRAROVEL_Color solidWallColor;
    protected internal DRAROVEL_Viewer3DFlood flood;
    protected internal DRAROVEL_Viewer3DBasePlane basePlane;
    protected internal uint demTransparency;
    protected internal uint curDemTransp;
    protected internal DRAROVEL_Viewer3DTransparencyPriority transpPrior;
    protected internal double roughCoeff;
    protected internal double detailCoeff;
    protected internal double vectorCoeff;
    protected internal int lod;
    protected internal int lodStep;
    protected internal int iFps;
    protected internal bool mustAdjust;
    protected internal bool texDir;
    protected internal bool texMode;
    protected internal bool captureScreen;
    protected internal DRAROVEL_ShapeType srcShpType;
    protected internal double currentVLnz;
    protected internal double currentVLnm;
    protected internal double currentVLzmi;
    protected internal double currentVLmmi;
    protected internal int subsetTexMP;
    protected internal System.Drawing.Rectangle detWnd;
    protected internal int shpNo;
    protected internal DRAROVEL_Bitmap curTxt;
    protected internal double pixSize;
    protected internal double projFactor;
    protected internal double projMFactor;
    protected internal uint edColor;
    protected internal bool shpIsTin;
    protected internal bool falseMultiPatch;
    protected internal double markerLgth;
    protected internal double xMin1;
    protected internal double xMax1;
    protected internal double yMin1;
    protected internal double yMax1;
    protected internal double xMin;
    protected internal double xMax;
    protected internal double yMin;
    protected internal double yMax;
    protected internal bool windowSizeChanged;
    protected internal int printBmpPPI;
    protected internal int printBmpImgSize;
    protected internal System.Drawing.Point printBmpOutSize;
    protected internal bool wasTimer;
    protected internal bool optionSelected;
    protected internal int initVideoVBSize;
    protected internal int videoVBIncrement;
    protected internal int videoVertexBufferSize;
    protected internal int maxVertexBufferSize;
    protected internal bool safeRendering;
    protected internal bool safeRenderingDone;
    /// <summary>
    /// Members a concrete renderer implements; the code here calls freeMeshStore from
    /// releaseGeometry.
    /// </summary>
    protected internal abstract void prepareVertexBuffersToDraw();
    protected internal abstract void prepareLabelTexture(System.Drawing.Point _org, DRAROVEL_Shape _shp, object _shp_lt);
    /// <summary>
    /// Called first by releaseGeometry, before the shared triangle and point buffers are emptied.
    /// </summary>
    protected internal abstract void freeMeshStore();
    protected internal abstract void scaleMeshTilesZ(double _value);
    protected internal abstract void scaleMeshTilesM(double _value);
    protected internal abstract float tvValue(int _row);
    protected internal abstract float reverseValue(float _value);
    protected internal abstract void setAmbientLightColor(int _val);
    protected internal abstract void makeWallTexture();
    protected internal abstract void makeBasementTex();
    protected internal abstract void makeSkyBoxTex();
    protected internal abstract void releaseDataVB();
    protected internal abstract void reInit3D();
    protected internal abstract void adjustTransformSetting(bool _value);
    protected internal abstract int transformSetting();
    protected internal abstract void markSelShape(DRAROVEL_Layer _layer, int _shpid, int _part, DRAROVEL_Color _color, bool _mode, bool _update);
    protected internal abstract int restore3DEnvironment();
    protected internal abstract void lightOn();
    protected internal abstract void lightOff();
    protected internal abstract int setD3D_Data();
    protected internal abstract void drawBasement();
    protected internal abstract void drawSkyBox();
    protected internal abstract DRAROVEL_Point screenTo3D(System.Drawing.Point _pt);
    protected internal abstract System.Drawing.Point mapToScreen2(DRAROVEL_Point _ptg, double _z);
    protected internal abstract global::SharpDX.Vector3 triangleNormal(global::SharpDX.Vector3 _v0, global::SharpDX.Vector3 _v1, global::SharpDX.Vector3 _v2);
    protected internal abstract void detailTexture(ref DRAROVEL_Renderer3DVertex[] _pardata, int _k, int _kk, int _jj);
    protected internal abstract int addDemMeshTile(ref DRAROVEL_Renderer3DVertex[] _pardata, int _first, int _tri);
    protected internal abstract int addWallMeshTile(int _tri);
    protected internal abstract void addToVTLBufT(bool _part, ref DRAROVEL_Renderer3DTextureTriangleListBuffer _buf, DRAROVEL_Renderer3DVertex _ptg1, DRAROVEL_Renderer3DVertex _ptg2, DRAROVEL_Renderer3DVertex _ptg3);
    protected internal abstract int saveWTLBufT();
    protected internal abstract int saveMPatchBufC();
    protected internal abstract int addTinMeshTileC(int _tri);
    protected internal abstract int addTinMeshTileT(int _tri);
    protected internal abstract int getDemBufSize(int _row);
    protected internal abstract int getWallBufSize(int _row);
    protected internal abstract void blitToWindow();
    protected internal abstract void clearScreen();
    protected internal abstract int draw3DVector();
    protected internal abstract int doRender(uint _rows, bool _detail);
    protected internal abstract int northArrow(bool _value);
    protected internal abstract void drawLabels();
    protected internal abstract void blendOn();
    protected internal abstract void blendOff();
    protected internal abstract int drawVectorTexture(Object _shp, bool _part, DRAROVEL_Renderer3DVertex[] _data, int _prim, int _num, double _len);
    protected internal abstract int saveVTLBufC(bool _part, ref DRAROVEL_Renderer3DColorTriangleListBuffer _buf);
    protected internal abstract void setPolyRoofN(ref DRAROVEL_Renderer3DVertex _ver1, ref DRAROVEL_Renderer3DVertex _ver2, ref DRAROVEL_Renderer3DVertex _ver3, bool _wind);
    protected internal abstract System.Drawing.Point getWindowSize();
    protected internal abstract void reset3DEnvironment();
    protected internal abstract uint getTimeTic();
    protected internal abstract int pdataVB_Unlock(ref global::SharpDX.DataStream _strm, ref DRAROVEL_Renderer3DVertex[] _data);
    protected internal abstract int cdataVB_Unlock(ref global::SharpDX.DataStream _strm, ref DRAROVEL_Renderer3DVertex[] _data);
    protected internal abstract int pdataVB_Lock(ref global::SharpDX.DataStream _strm);
    protected internal abstract int cdataVB_Lock(ref global::SharpDX.DataStream _strm);

    //##gendoc
    /// <summary>
    ///   Init Direct3D environment.
    /// </summary>
    /// <returns>
    ///   True if success.
    /// </returns>
    public abstract bool Init3D();

    //##gendoc
    /// <summary>
    ///   Draw.
    /// </summary>
    /// <returns>
    ///   Error state (0=OK).
    /// </returns>
    public abstract int Draw();

    //##gendoc
    /// <summary>
    ///   Set sun position.
    /// </summary>
    /// <param name="_value">
    ///   value
    /// </param>
    public abstract void SetSunPosition(DRAROVEL_Point _value);

    //##gendoc
    /// <summary>
    ///   Select 3D object based on the position on the screen.
    /// </summary>
    /// <param name="_pt">
    ///   point on the screen
    /// </param>
    /// <param name="_prec">
    ///   search precission
    /// </param>
    /// <param name="_layer">
    ///   found layer
    /// </param>
    /// <param name="_ptg">
    ///   found point in 3D space
    /// </param>
    /// <param name="_shp">
    ///   found shape
    /// </param>
    /// <param name="_part">
    ///   found part
    /// </param>
    /// <param name="_mode">
    ///   if false, select exactly ONE shape that matches criteria otherwise select ALL
    /// </param>
    /// <returns>
    ///   True if found shape, false otherwise.
    /// </returns>
    public abstract bool Select3DObject(System.Drawing.Point _pt, int _prec, ref DRAROVEL_LayerAbstract _layer, ref DRAROVEL_Point3D _ptg, ref DRAROVEL_ShapeAbstract _shp, ref int _part, bool _mode);

    //##gendoc
    /// <summary>
    ///   Get universe color.
    /// </summary>
    /// <returns>
    ///   DRAROVEL_Color
    /// </returns>
    public abstract DRAROVEL_Color GetUniverseColor();

    //##gendoc
    /// <summary>
    ///   Set universe color.
    /// </summary>
    /// <param name="_value">
    ///   value
    /// </param>
    public abstract void SetUniverseColor(DRAROVEL_Color _value);

    //##gendoc
    /// <summary>
    ///   Converts a point on the screen to a point on the map in current projection.
    /// </summary>
    /// <param name="_pt">
    ///   point on the screen
    /// </param>
    /// <returns>
    ///   Point on the map in current projection.
    /// </returns>
    public abstract DRAROVEL_Point ScreenToMap(System.Drawing.Point _pt);
    
    //##gendoc
    /// <summary>
    ///   Find point (if any) of intersection between ray and loaded Dem.
    /// </summary>
    /// <param name="_orig">
    ///   point of origin of the ray
    /// </param>
    /// <param name="_dir">
    ///   direction of the ray (vector)
    /// </param>
    /// <param name="_ptg">
    ///   output point (if any)
    /// </param>
    /// <returns>
    ///   True iff any point found.
    /// </returns>
    public abstract bool RayIntersectDem(DRAROVEL_Point3D _orig, DRAROVEL_Point3D _dir, out DRAROVEL_Point3D _ptg) ;
    
    //##gendoc
    /// <summary>
    ///   Prepare the bitmap from current 3D window.
    /// </summary>
    /// <param name="_rect">
    ///   Position on the current 3D window.
    /// </param>
    /// <param name="_bmp">
    ///   Output bitmap.
    /// </param>
    public abstract void PrintBmp(System.Drawing.Rectangle _rect, DRAROVEL_Bitmap _bmp);

    //##gendoc
    /// <summary>
    ///   Set printing environment.
    /// </summary>
    /// <param name="_width">
    ///   Width of the print paper.
    /// </param>
    /// <param name="_height">
    ///   Height of the print paper.
    /// </param>
    /// <returns>
    ///   Point of optimal preffered rendering.
    /// </returns>
    public abstract System.Drawing.Point PrintBegin(int _width, int _height);

    //##gendoc
    /// <summary>
    ///   Print one bitmap.
    /// </summary>
    /// <param name="_bmp">
    ///   Bitmap to print.
    /// </param>
    /// <param name="_offsetx">
    ///   X paper offset.
    /// </param>
    /// <param name="_offsety">
    ///   Y paper offset.
    /// </param>
    public abstract void PrintTile(DRAROVEL_Bitmap _bmp, int _offsetx, int _offsety);

    //##gendoc
    /// <summary>
    ///   End print.
    /// </summary>
    public abstract void PrintEnd();

    internal double getDetailCoeff()
    {
      double Result = fDetailCoeff;
      return Result;
    }

    /// <summary>
    /// Clamps the requested detail coefficient: 0.3 becomes 0.5, 3.0 becomes 2.0, and 1.2 stays
    /// 1.2.
    /// </summary>
    internal void setDetailCoeff(double _value)
    {
      double val = _value;
      if (val < 0.5)
      {
        val = 0.5;
      }
      if (val > 2.0)
      {
        val = 2.0;
      }
      fDetailCoeff = val;
      detailCoeff = val;
    }

    internal double getRoughCoeff()
    {
      double Result = fRoughCoeff;
      return Result;
    }

    /// <summary>
    /// Clamps to at least 1.0, so 0.4 is stored as 1.0 and 2.5 stays 2.5.
    /// </summary>
    internal void setRoughCoeff(double _value)
    {
      double val = _value;
      if (val < 1.0)
      {
        val = 1.0;
      }
      fRoughCoeff = val;
      roughCoeff = val;
    }

    internal double getVectorCoeff()
    {
      double Result = fVectorCoeff;
      return Result;
    }

    /// <summary>
    /// Clamps to at least 1.0 and writes both the backing and the working field.
    /// </summary>
    internal void setVectorCoeff(double _value)
    {
      double val = _value;
      if (val < 1.0)
      {
        val = 1.0;
      }
      fVectorCoeff = val;
      vectorCoeff = val;
    }

    internal bool getVectorSimplification()
    {
      bool Result = bVectorSimplification;
      return Result;
    }

    internal void setVectorSimplification(bool _value)
    {
      bVectorSimplification = _value;
    }

    internal int getVectorSmartSize()
    {
      int Result = iVectorSmartSize;
      return Result;
    }

    /// <summary>
    /// Negative sizes are stored as 0; there is no upper limit.
    /// </summary>
    internal void setVectorSmartSize(int _value)
    {
      int val = _value;
      if (val < 0)
      {
        val = 0;
      }
      iVectorSmartSize = val;
    }

    internal int getVertexBufferSize()
    {
      int Result = fVertexBufferSize;
      return Result;
    }

    internal DRAROVEL_Viewer3DDemCacheSize getDemCachedSize()
    {
      DRAROVEL_Viewer3DDemCacheSize Result = enDemCachedSize;
      return Result;
    }

    /// <summary>
    /// Picks the vertex buffer size from the cache mode and refreshes the window-derived ratios;
    /// reads windowWidth, windowHeight and detailCoeff, so those must already hold current values.
    /// </summary>
    internal void setDemCachedSize(DRAROVEL_Viewer3DDemCacheSize _value)
    {
      bool b = true;
      enDemCachedSize = _value;
      // True only when both noDem and noImg are set; with nothing to sample, the mode is forced to
      // Medium whatever was requested.
      if (noDem != b ? false : noImg == b)
      {
        enDemCachedSize = DRAROVEL_Viewer3DDemCacheSize.Medium;
        vertexBufferSize = 512;
      }
      else
      {
        // Enum values other than Medium and Window leave vertexBufferSize at its previous value.
        switch (enDemCachedSize)
        {
          case DRAROVEL_Viewer3DDemCacheSize.Medium:
            vertexBufferSize = 512;
            break;
          case DRAROVEL_Viewer3DDemCacheSize.Window:
            // Detail coefficient times the larger window side, truncated: with detailCoeff 1.0 and
            // a 1024 by 768 window this is 1024; with 1.5 and 1600 by 900 it is 2400, which the
            // next check caps at 2048.
            vertexBufferSize = (int)(RTL.__Global.TruncS(detailCoeff * RTL.__Global.Max(windowWidth, windowHeight)));
            if (vertexBufferSize > 2048)
            {
              vertexBufferSize = 2048;
            }
            break;
        }
      }
      fVertexBufferSize = vertexBufferSize;
      imgFrameSize = RTL.__Global.Max(windowWidth, windowHeight);
      // The 1.0 factor forces floating-point division: 768 / 1024 gives 0.75 rather than the
      // integer 0.
      scrRatio = 1.0 * windowHeight / windowWidth;
      adjustRatio = scrRatio;
    }

    internal bool getInPaint()
    {
      bool b = true;
      bool Result;
      // True when inPaint or inPaint1 is set.
      if (inPaint != b ? inPaint1 == b : true)
      {
        Result = true;
      }
      else
      {
        Result = false;
      }
      return Result;
    }

    /// <summary>
    /// Returns true only when the window size has not changed, fast mode is on, there is no DEM
    /// layer and exactly one vector layer, and that layer's GetLastUid() returns 1; any other case
    /// returns false.
    /// </summary>
    internal bool canUseFastMode()
    {
      DRAROVEL_LayerVector layer;
      bool Result = false;
      if (windowSizeChanged)
      {
        return Result;
      }
      // One DEM plus one vector layer, or two of either, gives a sum of 2 and rules fast mode out.
      if (curDemSize + curVLSize > 1)
      {
        return Result;
      }
      if (!bFastMode)
      {
        return Result;
      }
      // With curVLSize 0 (and no DEM) the result stays false.
      if (curVLSize == 1)
      {
        layer = curVL[0].Lv;
        if (layer.GetLastUid() == 1)
        {
          Result = true;
        }
      }
      return Result;
    }

    /// <summary>
    /// Timer callback: repaints once, optionally with labels, and then runs a whole-map update when
    /// checkReRender reports that one is needed.
    /// </summary>
    internal void doTimer(Object _sender)
    {
      DRAROVEL_Renderer3DAbstract self = this;
      if (fDestroying)
      {
        return;
      }
      // Disabling here makes the timer one-shot; code elsewhere has to enable it again for the
      // next tick.
      if (fTimer != null)
      {
        fTimer.Enabled = false;
      }
      // labelMode is switched on just for this repaint; for renderer 4 it stays on and wasTimer
      // records that the timer produced it.
      if (labelModeEx)
      {
        labelMode = true;
        self.Repaint();
        if (renderer3D != 4)
        {
          labelMode = false;
        }
        else
        {
          wasTimer = true;
        }
      }
      else
      {
        self.Repaint();
      }
      // Without a pending re-render the method stops after the repaint and wasTimer is not set by
      // this branch.
      if (!(self.checkReRender()))
      {
        return;
      }
      self.UpdateWholeMap();
      if (renderer3D == 4)
      {
        wasTimer = true;
      }
    }

    /// <summary>
    /// Teardown order: flag destruction so doTimer exits early, stop and free the timer, empty
    /// geometry, free the helper objects, release the DirectX manager, then run the base teardown.
    /// </summary>
    protected internal override void doDestroy()
    {
      fDestroying = true;
      // The timer is dereferenced without a null check, so it must exist by the time doDestroy
      // runs.
      fTimer.Enabled = false;
      Object _ref = fTimer;
      // FreeObject takes an object reference, so the field is copied into a local and the result
      // is cast back into the field.
      RTL.__Global.FreeObject(ref _ref);
      fTimer = (LorlaRel.RTL.DRAROVEL_Timer)_ref;
      // Runs before oPolyRoof and oTextureHelper are freed; releaseGeometry calls freeMeshStore,
      // which subclasses implement.
      releaseGeometry();
      _ref = oPolyRoof;
      RTL.__Global.FreeObject(ref _ref);
      oPolyRoof = _ref;
      _ref = oTextureHelper;
      RTL.__Global.FreeObject(ref _ref);
      oTextureHelper = _ref;
      RTL.SharpDX.__Global.FreeDirectXManager();
      base.doDestroy();
    }

    /// <summary>
    /// Empties every shared geometry buffer, transparency index array, DEM grid and layer list by
    /// resizing it to zero length, then frees the write bitmap if present.
    /// </summary>
    protected internal virtual void releaseGeometry()
    {
      int i;
      int size;
      int upperBound;
      // The subclass releases its own mesh storage before the shared arrays are emptied.
      freeMeshStore();
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref wTLBufT.TriLst, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref vTLBufCR.TriLst, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref vTLBufCW.TriLst, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref vTLBufTR.TriLst, 0);
      Array.Resize<int> (ref vTLBufTR.Subset, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref vTLBufTW.TriLst, 0);
      Array.Resize<int> (ref vTLBufTW.Subset, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref tinBufT.TriLst, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref tinBufC.TriLst, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref mpatchBufC.TriLst, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref mpatchBufT.TriLst, 0);
      Array.Resize<int> (ref mpatchBufT.Subset, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref wPLBuf.PntLst, 0);
      Array.Resize<DRAROVEL_Renderer3DVertex> (ref wPBuf.PntLst, 0);
      i = 0;
      size = 0;
      size = 0;
      if (arVectPolyRoofC != null)
      {
        size = arVectPolyRoofC.Length;
      }
      if (size > 0 ? !(arVectPolyRoofC[0].Length == 0) : false)
      {
        size = 0;
      }
      // Array.Resize to zero turns a null array into an empty one, so these arrays are empty
      // rather than null afterwards.
      Array.Resize<float[]> (ref arVectPolyRoofC, 0);
      upperBound = 0 - 1;
      for (i = size; i <= upperBound; ++i) {
        Array.Resize<float> (ref arVectPolyRoofC[i], 0);
      }
      i = 0;
      size = 0;
      size = 0;
      if (arVectPolyRoofT != null)
      {
        size = arVectPolyRoofT.Length;
      }
      if (size > 0 ? !(arVectPolyRoofT[0].Length == 0) : false)
      {
        size = 0;
      }
      Array.Resize<float[]> (ref arVectPolyRoofT, 0);
      upperBound = 0 - 1;
      for (i = size; i <= upperBound; ++i) {
        Array.Resize<float> (ref arVectPolyRoofT[i], 0);
      }
      // Per-category transparency index arrays, each emptied the same way.
      Array.Resize<uint> (ref transpInfo.TCT, 0);
      Array.Resize<uint> (ref transpInfo.TTT, 0);
      Array.Resize<uint> (ref transpInfo.MPC, 0);
      Array.Resize<uint> (ref transpInfo.MPT, 0);
      Array.Resize<uint> (ref transpInfo.PCTR, 0);
      Array.Resize<uint> (ref transpInfo.PCTW, 0);
      Array.Resize<uint> (ref transpInfo.PTTR, 0);
      Array.Resize<uint> (ref transpInfo.PTTW, 0);
      Array.Resize<uint> (ref transpInfo.LT, 0);
      Array.Resize<uint> (ref transpInfo.PT, 0);
      // After this, zValue and traceReferenceLevel have no grid to read until a new one is loaded.
      Array.Resize<float[]> (ref arGrid_r, 0);
      Array.Resize<float[]> (ref arGrid_w, 0);
      Array.Resize<DRAROVEL_Renderer3DDemLayerInfo> (ref curDem, 0);
      Array.Resize<DRAROVEL_Renderer3DDemLayerInfo> (ref curMesh, 0);
      Array.Resize<DRAROVEL_Renderer3DVectorLayerInfo> (ref curVL, 0);
      Array.Resize<int> (ref curVLlist, 0);
      // The bitmap is the only object here that is freed rather than resized, and only when it
      // exists.
      if (arBitmap_w != null)
      {
        Object _ref = arBitmap_w;
        RTL.__Global.FreeObject(ref _ref);
        arBitmap_w = (DRAROVEL_Bitmap)_ref;
      }
    }

    /// <summary>
    /// Inverse of mapToD3D: scene X in -baseSize..+baseSize maps to gridsExt.XMin..XMax, and scene
    /// Y in plus and minus baseSize*grdRatio maps to YMin..YMax. With baseSize 100 and X extent
    /// 0..1000, scene X -50 gives map X 250.
    /// </summary>
    protected internal DRAROVEL_Point3D d3DToMap(DRAROVEL_Point3D _pnt)
    {
      DRAROVEL_Point3D Result = new DRAROVEL_Point3D();
      double baseSize;
      DRAROVEL_Point3D point;

      // Shifting by baseSize moves X from -baseSize..+baseSize to 0..2*baseSize before scaling to
      // the map extent.
      Result.X = this.baseSize + _pnt.X;
      Result.X = gridsExt.XMin + Result.X * (gridsExt.XMax - gridsExt.XMin) / (2.0 * this.baseSize);
      // The local baseSize shadows the field and holds the Y half-extent; this.baseSize still
      // refers to the field.
      baseSize = this.baseSize * grdRatio;
      Result.Y = baseSize + _pnt.Y;
      Result.Y = gridsExt.YMin + Result.Y * (gridsExt.YMax - gridsExt.YMin) / (2.0 * baseSize);
      // Z and M use the X scale (map units per scene unit along X), so heights keep the same
      // proportion as horizontal distances.
      Result.Z = _pnt.Z * (gridsExt.XMax - gridsExt.XMin) / (2.0 * this.baseSize);
      Result.M = _pnt.M * (gridsExt.XMax - gridsExt.XMin) / (2.0 * this.baseSize);
      point = Result;
      return point;
    }

    /// <summary>
    /// Maps map coordinates into the scene box: with baseSize 100 and X extent 0..1000, map X 250
    /// gives 2*100*250/1000 - 100 = -50, and a height of 200 gives 2*100*200/1000 = 40.
    /// </summary>
    protected internal DRAROVEL_Point3D mapToD3D(DRAROVEL_Point3D _pnt)
    {
      DRAROVEL_Point3D Result = new DRAROVEL_Point3D();
      double baseSize;
      DRAROVEL_Point3D point;

      // Dividing by the extent width means a zero-width gridsExt gives no finite result.
      Result.X = 2.0 * this.baseSize * (_pnt.X - gridsExt.XMin) / (gridsExt.XMax - gridsExt.XMin);
      Result.X = -this.baseSize + Result.X;
      baseSize = this.baseSize * grdRatio;
      Result.Y = 2.0 * baseSize * (_pnt.Y - gridsExt.YMin) / (gridsExt.YMax - gridsExt.YMin);
      Result.Y = -baseSize + Result.Y;
      Result.Z = 2.0 * this.baseSize * _pnt.Z / (gridsExt.XMax - gridsExt.XMin);
      Result.M = 2.0 * this.baseSize * _pnt.M / (gridsExt.XMax - gridsExt.XMin);
      point = Result;
      return point;
    }

    /// <summary>
    /// Turns a reference mode and offset into level parameters; Lowest and Highest add the range's
    /// minimum or maximum Z to the offset and then treat the sum as an absolute AboveZero level.
    /// </summary>
    protected internal void setReferencePoint(DRAROVEL_Viewer3DReferenceMode _mode, double _offset)
    {
      DRAROVEL_Renderer3DAbstract self = this;
      DRAROVEL_Viewer3DReferenceMode mode = _mode;
      switch (mode)
      {
        case DRAROVEL_Viewer3DReferenceMode.Base:
          self.setReferenceParams(DRAROVEL_Viewer3DReferenceLevelMode.Default, _offset);
          break;
        case DRAROVEL_Viewer3DReferenceMode.Zero:
          self.setReferenceParams(DRAROVEL_Viewer3DReferenceLevelMode.AboveZero, _offset);
          break;
        case DRAROVEL_Viewer3DReferenceMode.OnDem:
          // OnDem samples the terrain once through setPointOnDEM instead of tracing continuously.
          self.setPointOnDEM(_offset);
          break;
        case DRAROVEL_Viewer3DReferenceMode.Lowest:
          self.setReferenceParams(DRAROVEL_Viewer3DReferenceLevelMode.AboveZero, _offset + rangeExtent.ZMin);
          break;
        case DRAROVEL_Viewer3DReferenceMode.Highest:
          self.setReferenceParams(DRAROVEL_Viewer3DReferenceLevelMode.AboveZero, _offset + rangeExtent.ZMax);
          break;
        // FlyOnDem is the only mode that turns on continuous tracing.
        case DRAROVEL_Viewer3DReferenceMode.FlyOnDem:
          self.setReferenceParams(DRAROVEL_Viewer3DReferenceLevelMode.AboveDem, _offset);
          break;
      }
    }

    /// <summary>
    /// Stores the mode and offset and derives zEyeTo, zOffset and bTrace. With zScaleFactor 1,
    /// zUnit 10, zLevel 100 and offset 150, AboveZero gives zEyeTo 5, while the default branch
    /// gives 15 because it does not subtract zLevel.
    /// </summary>
    protected internal void setReferenceParams(DRAROVEL_Viewer3DReferenceLevelMode _mode, double _offset)
    {
      referenceMode = _mode;
      fReferenceLevel = _offset;
      if (_mode == DRAROVEL_Viewer3DReferenceLevelMode.AboveZero)
      {
        zOffset = 0.0;
        zEyeTo = zScaleFactor * (_offset - zLevel) / zUnit;
        bTrace = false;
      }
      else
      {
        // In AboveDem mode zEyeTo is left unchanged; tracing supplies the terrain height and
        // zOffset adds the offset above it, converted with zUnit.
        if (_mode == DRAROVEL_Viewer3DReferenceLevelMode.AboveDem)
        {
          zOffset = _offset / zUnit;
          bTrace = true;
        }
        else
        {
          // Every mode other than AboveZero and AboveDem falls here and scales the offset without
          // subtracting zLevel.
          zOffset = 0.0;
          zEyeTo = zScaleFactor * fReferenceLevel / zUnit;
          bTrace = false;
        }
      }
    }

    /// <summary>
    /// Only records the level and switches to AboveZero; zEyeTo changes only when
    /// setReferenceParams runs, as traceReferenceLevel(false) does.
    /// </summary>
    protected internal void setReferenceLevel(double _value)
    {
      referenceMode = DRAROVEL_Viewer3DReferenceLevelMode.AboveZero;
      fReferenceLevel = _value;
    }

    /// <summary>
    /// Reverses the AboveZero conversion: zEyeTo 5, zOffset 0, zUnit 10, zScaleFactor 1 and zLevel
    /// 100 give 5*10/1 + 100 = 150. When zFactor is zero it returns zLevel alone.
    /// </summary>
    protected internal double getReferenceLevel()
    {
      double Result;
      if (zFactor != 0.0)
      {
        Result = (zEyeTo + zOffset) * zUnit / zScaleFactor + zLevel;
      }
      else
      {
        Result = zLevel;
      }
      return Result;
    }

    /// <summary>
    /// Places the reference level a fixed offset above the terrain under the origin, sampled once.
    /// </summary>
    protected internal void setPointOnDEM(double _offset)
    {
      DRAROVEL_Renderer3DAbstract self = this;
      // Sets zEyeTo to the sampled terrain height under the current origin.
      self.traceReferenceLevel(true);
      // getReferenceLevel turns that height back into a map level; the offset is added and stored
      // as an AboveZero level.
      self.setReferenceLevel(self.getReferenceLevel() + _offset);
      // The mode is now AboveZero, so this call applies the stored level through
      // setReferenceParams.
      self.traceReferenceLevel(false);
      bTrace = false;
    }

    /// <summary>
    /// With false, reapplies the stored level unless the mode is AboveDem; with true, samples the
    /// DEM under the origin point and updates zEyeTo.
    /// </summary>
    protected internal void traceReferenceLevel(bool _value)
    {
      DRAROVEL_Renderer3DAbstract self = this;
      if (!(_value))
      {
        // In AboveDem mode the traced zEyeTo is kept rather than recomputed.
        if (referenceMode != DRAROVEL_Viewer3DReferenceLevelMode.AboveDem)
        {
          self.setReferenceParams(referenceMode, fReferenceLevel);
        }
      }
      else
      {
        // No DEM or a zero-width rough extent means no grid to sample, so zEyeTo stays as it is.
        if (noDem)
        {
          return;
        }
        if (roughExtent.XMin == roughExtent.XMax)
        {
          return;
        }
        double ratioX;
        double ratioY;
        double z;
        DRAROVEL_Point3D origin;
        int row;
        int col;
        DRAROVEL_Extent ext = traceExtent;
        origin = self.GetOriginPoint();
        // Both ratios are measured from the maximum edge: origin at XMax gives 0, origin at XMin
        // gives 1.
        ratioX = (ext.XMax - origin.X) / (ext.XMax - ext.XMin);
        ratioY = (ext.YMax - origin.Y) / (ext.YMax - ext.YMin);
        // Column counts from the low X edge and row from the high Y edge: with demFrameSize 100, X
        // extent 0..1000 and origin X 250, ratioX is 0.75 and col is 100 - 75 = 25; an origin Y of
        // 250 in 0..1000 gives row 75.
        col = (int)(demFrameSize - RTL.__Global.TruncS(ratioX * demFrameSize));
        row = (int)RTL.__Global.TruncS(ratioY * demFrameSize);
        // True when row is outside 0..demFrameSize-2 or col is outside 0..demFrameSize-2, in which
        // case defaultZ is used instead of a grid read.
        if (!(!(row >= 0 ? row >= demFrameSize - 1 : true) ? col < 0 : true) ? col >= demFrameSize - 1 : true)
        {
          z = defaultZ;
        }
        else
        {
          z = self.zValue(col, row);
        }
        // zEyeTo takes the sample unless it equals defaultZ while the mode is AboveDem; in that
        // case the previous eye height is kept.
        if (!(z != (double)defaultZ ? false : referenceMode == DRAROVEL_Viewer3DReferenceLevelMode.AboveDem))
        {
          zEyeTo = z;
        }
        // The eye height in map units is zEyeTo times zUnit plus zLevel.
        origin.Z = zEyeTo * zUnit + zLevel;
      }
    }

    /// <summary>
    /// Linear map from grid column to map X: with demFrameSize 5 and xMin..xMax 0..100, column 2
    /// gives 50 and column 4 gives 100.
    /// </summary>
    protected internal double xValue(int _col)
    {
      double Result = 0.0;
      Result = xMin + _col * (xMax - xMin) / (demFrameSize - 1);
      return Result;
    }

    /// <summary>
    /// Same mapping as xValue, from grid row to map Y.
    /// </summary>
    protected internal double yValue(int _row)
    {
      double Result = 0.0;
      Result = yMin + _row * (yMax - yMin) / (demFrameSize - 1);
      return Result;
    }

    /// <summary>
    /// Returns the scene height of one DEM cell after clamping indices and applying no-data, ignore
    /// and cut rules; the scale uses the first DEM layer's Nz, so curDem must not be empty.
    /// </summary>
    protected internal float zValue(int _col, int _row)
    {
      float Result = 0.0f;
      int col = _col;
      int row = _row;
      // Out-of-range indices read the nearest edge cell: a row of -3 reads row 0 and a row of
      // demFrameSize+2 reads the last row.
      if (row > demFrameSize - 1)
      {
        row = demFrameSize - 1;
      }
      if (col > demFrameSize - 1)
      {
        col = demFrameSize - 1;
      }
      if (row < 0)
      {
        row = 0;
      }
      if (col < 0)
      {
        col = 0;
      }
      // No-data is matched by exact equality with noDataValue.
      if (arGrid_r[row][col] == noDataValue)
      {
        Result = (float)defaultZ;
      }
      else
      {
        // Above the ignore limit: if that limit is not above the cut limit, the precomputed ignore
        // height is used; otherwise the value is flattened to the cut-above height.
        if (arGrid_r[row][col] > dIgnoreAbove)
        {
          if (dIgnoreAbove <= dCutAbove)
          {
            Result = sglIgnoreAbove;
          }
          else
          {
            Result = (float)(zScaleFactor * curDem[0].Nz * (dCutAbove - zLevel) / zUnit);
          }
        }
        else
        {
          // Below the ignore limit: if that limit is above the cut limit, the ignore height is
          // used; otherwise the cut-below height.
          if (arGrid_r[row][col] < dIgnoreBelow)
          {
            if (dIgnoreBelow > dCutBelow)
            {
              Result = sglIgnoreBelow;
            }
            else
            {
              Result = sglCutBelow;
            }
          }
          else
          {
            // Inside the ignore range, values are still flattened to the cut limits when they fall
            // outside them.
            if (arGrid_r[row][col] < dCutBelow)
            {
              Result = sglCutBelow;
            }
            else
            {
              if (arGrid_r[row][col] > dCutAbove)
              {
                Result = (float)(zScaleFactor * curDem[0].Nz * (dCutAbove - zLevel) / zUnit);
              }
              else
              {
                // Normal case: with zScaleFactor 1, Nz 1, zLevel 100 and zUnit 10, a cell value of
                // 250 gives a height of 15.
                Result = (float)(zScaleFactor * curDem[0].Nz * (arGrid_r[row][col] - zLevel) / zUnit);
              }
            }
          }
        }
      }
      return Result;
    }

    /// <summary>
    /// Texture U coordinate for a grid column, clamped to the grid and spread evenly over 0..1:
    /// with demFrameSize 257, column 128 gives 0.5 and column 300 gives 1.0.
    /// </summary>
    protected internal float tuValue(int _col)
    {
      float Result = 0.0f;
      int i = _col;
      if (i < 0)
      {
        i = 0;
      }
      if (i > demFrameSize - 1)
      {
        i = demFrameSize - 1;
      }
      // The 1.0 factor makes the division floating-point, so intermediate columns give fractions
      // rather than 0.
      Result = (float)(1.0 * i / (demFrameSize - 1));
      return Result;
    }
  }
}
