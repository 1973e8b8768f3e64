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

    internal struct dS
    {
      internal DRAROVEL_Renderer3DAbstract dn;
      internal sbyte _buftype;
      internal long _shpid;
      internal int _part;
    }

    internal struct gv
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

    internal struct AR
    {
      internal DRAROVEL_Renderer3DAbstract dq;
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

    internal struct ey
    {
      internal DRAROVEL_Renderer3DAbstract ds;
      internal uint _color;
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
  }
}
