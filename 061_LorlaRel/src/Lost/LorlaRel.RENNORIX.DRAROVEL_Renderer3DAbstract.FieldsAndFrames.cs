using System;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Lost field part of the 3D renderer: the fields its other parts use that no part declares
  ///   (types from their uses).
  /// </summary>
  public abstract partial class DRAROVEL_Renderer3DAbstract : DRAROVEL_ObjectDisposable
  {
    protected internal System.EventHandler updateEventHandler;
    protected internal System.EventHandler onCameraUpdate;

    protected internal LorlaRel.RTL.DRAROVEL_Timer timerCallTimer;
    protected internal bool arrowNavigation;

    protected internal bool isLoaded;
    protected internal bool dataReady;
    protected internal bool bTerrainAt;
    protected internal bool bOriginPointer;
    protected internal bool bReferencePointLocked;
    protected internal bool bHeightAdjusted;
    protected internal bool bLightsUpdated;
    protected internal bool bTransparentUpdated;
    protected internal bool bFirstRange;

    protected internal double vectorZMin;
    protected internal double vectorZMax;
    protected internal DRAROVEL_3DGroundType vectorGroundType;
    protected internal DRAROVEL_3DGroundType shpGround;
    protected internal DRAROVEL_3DBasementType shpBasement;
    protected internal double minTerrainZ;
    protected internal double minShpZ;

    protected internal double extentLimit;
    protected internal double limitXMin;
    protected internal double limitXMax;
    protected internal double limitYMin;
    protected internal double limitYMax;
    protected internal double extXMin;
    protected internal double extXMax;
    protected internal double extYMin;
    protected internal double extYMax;
    protected internal double extMaxAbs;

    protected internal int gridCols;
    protected internal int gridRows;
    protected internal int frameMargin;
    protected internal double levelOffset;
    protected internal double heightOffset;
    protected internal double heightFactor;
    protected internal double rangeMinValue;
    protected internal double rangeMaxValue;

    protected internal double initZoom;
    protected internal double initScaleAsFloat;
    protected internal int initLod;
    protected internal int initLodStep;
    protected internal int initVertexBufferSize;
    protected internal double initDetailCoeff;
    protected internal double initRoughCoeff;
    protected internal double initVectorCoeff;

    protected internal int JAT;
    protected internal double MHK;
    protected internal double kA1;
    protected internal bool fAp;
    protected internal bool IAS;
    protected internal bool BAL;
    protected internal double bAO;
    protected internal bool mAc;

    // Frames of the nested routines: the caller's locals and parameters that the routine
    // reaches, with the renderer itself (dj, dl, dm, dn, dp, dq, dr, ds).
    internal struct A1
    {
      internal DRAROVEL_Renderer3DAbstract dj;
      internal DRAROVEL_LayerPixel _lx;
    }

    internal struct VX
    {
      internal DRAROVEL_Renderer3DAbstract dl;
      internal DRAROVEL_LayerPixel _lx;
    }

    internal struct wj
    {
      internal DRAROVEL_Renderer3DAbstract dm;
      internal DRAROVEL_Renderer3DVertex[] _pardata;
    }

    internal struct BufferInfoFrame
    {
      internal DRAROVEL_Renderer3DAbstract dn;
      internal sbyte _buftype;
      internal long _shpid;
      internal int _part;
    }

    internal struct TinCallbackFrame
    {
      internal DRAROVEL_Renderer3DAbstract dp;
      internal DRAROVEL_Renderer3DVertex[] cbuffer;
      internal DRAROVEL_Renderer3DVertex[] tbuffer;
      internal global::SharpDX.Vector3 v0;
      internal global::SharpDX.Vector3 v1;
      internal global::SharpDX.Vector3 v2;
    }

    internal struct Dq
    {
      internal DRAROVEL_Renderer3DVertex[] pardata;
    }

    internal struct TLineParams
    {
      internal DRAROVEL_Renderer3DAbstract owner;
      internal uint _color;
    }

    internal struct Ji
    {
      internal double X;
      internal double Y;
      internal double Z;
      internal double s2;
      internal double c2;
      internal double s3;
      internal double c3;
    }

    internal struct TPointParams
    {
      internal DRAROVEL_Renderer3DAbstract owner;
      internal uint _color;
      internal DRAROVEL_Renderer3DVertex[] _pardata;
      internal double x;
      internal double y;
      internal double z;
      internal double r;
      internal DRAROVEL_Renderer3DVertex p0;
      internal DRAROVEL_Renderer3DVertex p1;
      internal DRAROVEL_Renderer3DVertex p2;
      internal DRAROVEL_Renderer3DVertex p3;
    }

    internal struct VE
    {
      internal DRAROVEL_Renderer3DAbstract dr;
    }

    /// <summary>
    ///   Buffer kinds of the selection info (arBufSelInfo): the numbers the buffer switches of
    ///   fillBufferInfoEntry and AHW give each buffer.
    /// </summary>
    internal static class E_BUFFER_INFO_ARRAY
    {
      internal const sbyte BUFFER_INFO_WALLCOLOR   = 1 ;  // vTLBufCW
      internal const sbyte BUFFER_INFO_ROOFCOLOR   = 2 ;  // vTLBufCR
      internal const sbyte BUFFER_INFO_WALLTEXTURE = 3 ;  // vTLBufTW
      internal const sbyte BUFFER_INFO_ROOFTEXTURE = 4 ;  // vTLBufTR
      internal const sbyte BUFFER_INFO_VOLUMETRIC  = 9 ;  // mpatchBufC (drawVolumetricLine)
      internal const sbyte BUFFER_INFO_BASELINE    = 11 ; // wPLBuf (linStripToList1)
    }

    internal struct TRotationData
    {
      internal double X;
      internal double Y;
      internal double Z;
      internal double s1;
      internal double c1;
      internal double s2;
      internal double c2;
      internal double s3;
      internal double c3;
    }

    /// <summary>
    ///   Packs alpha and the three channels into one 32-bit colour, alpha in the top byte.
    /// </summary>
    protected internal uint color2ARGB( uint _a, uint _r, uint _g, uint _b )
    {
      return ( (uint)( _a & 0xFF ) << 24 ) | ( (uint)( _r & 0xFF ) << 16 ) |
             ( (uint)( _g & 0xFF ) << 8 ) | (uint)( _b & 0xFF ) ;
    }

    /// <summary>
    ///   Rotation about the X axis by the s1/c1 values stored in _rot. X passes through unchanged.
    /// </summary>
    internal DRAROVEL_Point3D rotateAroundX( ref TRotationData _rot )
    {
      return __Global.GisPoint3D( _rot.X,
                                  _rot.c1 * _rot.Y - _rot.s1 * _rot.Z,
                                  _rot.s1 * _rot.Y + _rot.c1 * _rot.Z ) ;
    }

    /// <summary>
    ///   Rotation about the Y axis by s2/c2. Y passes through unchanged.
    /// </summary>
    internal DRAROVEL_Point3D rotateAroundY( ref TRotationData _rot )
    {
      return __Global.GisPoint3D( _rot.c2 * _rot.X + _rot.s2 * _rot.Z,
                                  _rot.Y,
                                  -_rot.s2 * _rot.X + _rot.c2 * _rot.Z ) ;
    }

    /// <summary>
    ///   Rotation about the Z axis by s3/c3. Z passes through unchanged.
    /// </summary>
    internal DRAROVEL_Point3D rotateAroundZ( ref TRotationData _rot )
    {
      return __Global.GisPoint3D( _rot.c3 * _rot.X - _rot.s3 * _rot.Y,
                                  _rot.s3 * _rot.X + _rot.c3 * _rot.Y,
                                  _rot.Z ) ;
    }

    // The readable names of the DEM and mesh routines whose bodies stand in the nested-routine
    // part (WHH, PHr, yH6, sHL, lHu): each builds the frame the routine reads.

    protected internal void calculateBounderyBox( DRAROVEL_LayerPixel _lx )
    {
      A1 frame = new A1() ; frame.dj = this ; frame._lx = _lx ;
      WHH( ref frame ) ;
    }

    protected internal void calculateBounderyBoxEx( DRAROVEL_LayerPixel _lx, double _value )
    {
      A1 frame = new A1() ; frame.dj = this ; frame._lx = _lx ;
      PHr( ref frame, _value ) ;
    }

    protected internal void calculateMeshBounderyBox( DRAROVEL_LayerPixel _lx )
    {
      VX frame = new VX() ; frame.dl = this ; frame._lx = _lx ;
      yH6( ref frame ) ;
    }

    protected internal void calculateMeshBounderyBoxEx( DRAROVEL_LayerPixel _lx, double _value )
    {
      VX frame = new VX() ; frame.dl = this ; frame._lx = _lx ;
      sHL( ref frame, _value ) ;
    }

    protected internal double nLayerZNormalized( DRAROVEL_LayerPixel _lx )
    {
      A1 frame = new A1() ; frame.dj = this ; frame._lx = _lx ;
      return yHA( ref frame ) ;
    }

    protected internal double nMeshZNormalized( DRAROVEL_LayerPixel _lx )
    {
      VX frame = new VX() ; frame.dl = this ; frame._lx = _lx ;
      return lHu( ref frame ) ;
    }

    // Lost routines: nothing in the tree tells their work.

    protected internal void findRadius( ref double _low, ref double _high, double _scale, ref double _step )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_Renderer3DAbstract.findRadius", "", 0 ) ;
    }

    protected internal void setRotationPoint( System.Drawing.Point _pt )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_Renderer3DAbstract.setRotationPoint", "", 0 ) ;
    }

    protected internal void readjustCursor()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_Renderer3DAbstract.readjustCursor", "", 0 ) ;
    }

    protected internal void taskTimer( object _sender )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_Renderer3DAbstract.taskTimer", "", 0 ) ;
    }

    protected internal void updateOriginPoint()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_Renderer3DAbstract.updateOriginPoint", "", 0 ) ;
    }

    internal static float defPointType_C_T( ref TPointParams _frame, bool _cross )
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_Renderer3DAbstract.defPointType_C_T", "", 0 ) ;
    }

    internal int QHO()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_Renderer3DAbstract.QHO (DemGridSize)", "", 0 ) ;
    }

    internal bool zHt()
    {
      throw new EGIS_Exception( "lost routine DRAROVEL_Renderer3DAbstract.zHt (MapRefreshLock)", "", 0 ) ;
    }
  }

  /// <summary>
  ///   Side of the DEM frame a vertical wall stands on (makeVerticalWall): opposite sides take
  ///   opposite windings.
  /// </summary>
  public enum DRAROVEL_Wall
  {
    Left = 0,
    Right = 1,
    Upper = 2,
    Bottom = 3
  }
}
