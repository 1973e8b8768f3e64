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
    protected internal LorlaRel.RTL.DRAROVEL_Timer navigationTimer;
    protected internal bool arrowNavigation;
    protected internal bool MapRefreshLock;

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
  }
}
