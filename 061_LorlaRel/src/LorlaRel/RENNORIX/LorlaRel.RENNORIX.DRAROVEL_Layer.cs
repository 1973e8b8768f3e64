using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Base class for all GIS layers.
    /// </summary>
    public abstract partial class DRAROVEL_Layer : DRAROVEL_LayerAbstract
    {
        #region structures
        public struct T_View3D
      {
        /// <summary>
        ///   Type of 3D layer rendering.
        /// </summary>
        public DRAROVEL_3DLayerType Mode;

        internal bool isMode;
     }

        internal struct T_ZOrderWalk
        {
            public int zmin;
            public int zmax;
            public TObjectList<DRAROVEL_LayerAbstract> itms;
            public int zox;
            public DRAROVEL_Layer[] ar;
            public int zo;
        }
        #endregion

        #region global variables

        #region drawVars

        internal   int    drawRecurseCount = 0;
        internal   IGIS_Viewer    drawViewer     = null;
        internal  DRAROVEL_CSCoordinateSystem drawViewerCS   = null;
        internal  double  drawViewerRot  = 0;
        internal  long    lastProgress   = 0;
        internal  TCriticalSection FSemaphore;
        internal  bool    mustSaveCS;
        internal  bool    mustSaveCP;
        internal  long    lastChangeHash;
        public T_View3D View3D;
        #endregion

        #region Protected
        protected internal bool     FSupportsAutoStyle;
        protected internal bool     FSupportsTiledPaint;

        protected internal DRAROVEL_ViewerRef  FViewer;
        protected internal String   FPath;
        protected internal string   FDriver;
        protected internal Stream   FStream;
        protected internal String   FCaption;

        protected internal int      FTag;
        protected internal Object   FTagPointer;
        protected internal int      FTagInternal;
        protected internal Object   FUserObject;

        protected internal String   FName;
        protected internal String   FComments;

        protected internal DRAROVEL_Extent FProjectedExtent;

        protected internal int      FProjectedExtentViewerEPSG;
        protected internal int      FProjectedExtentEPSG;
        protected internal DRAROVEL_Extent FProjectedExtentBase;
        protected internal double   FProjectedExtentRotationAngle;
        protected internal DRAROVEL_Point  FProjectedExtentRotationPoint;

        protected internal bool     FActive;
        protected internal bool     FHideFromLegend;
        protected internal bool     FCollapsed;

        protected internal  bool     FUseConfig;
        protected internal  bool     FInPaint;

        protected internal  bool     FBasemap;
        protected internal  bool     FCachedPaint;
        protected internal  int      FTransparency;
        protected internal  int      FAddition;
        protected internal  DRAROVEL_LayerDormantMode FDormantMode;

        protected internal  bool     FIsLocked;
        protected internal  bool     FIsPrepared;
        protected internal  bool     FIsOpened;
        protected internal  bool     FIsModified;

        protected internal DRAROVEL_Config FConfigFile;
        protected internal DRAROVEL_Config FConfigFile2;
        protected internal int            FCodePage;
        protected internal int            FCodePageForced;
        protected internal String         FConfigName;
        protected internal DRAROVEL_CSCoordinateSystem FCS;
        protected internal DRAROVEL_ParamsList FParamsList;
        protected internal TStringList    FCustomData;
        protected internal DRAROVEL_BusyEvent FOnBusy;

        protected internal TObjectList<DRAROVEL_LayerAbstract>  FSubLayers;
        protected internal DRAROVEL_Layer                 FParentLayer;

        protected internal DRAROVEL_MultiUser FMultiUserMode;
        protected internal bool           FIsReadOnly;

        protected internal DRAROVEL_Transform FTransform;
        protected internal DRAROVEL_StatisticsAbstract FStatistics;
        protected internal Point FMaxTileSize;

        protected internal object FRenderer;

        protected internal DRAROVEL_OperationType FUnSupportedOperations;

        protected internal bool FBasemapDraw;
        protected internal DRAROVEL_LayerTiledMode FTiledDrawMode;

        protected internal DRAROVEL_LayerEvent FOnPaintLayer;

        protected internal DRAROVEL_TemplateProducerEvent FOnPassword;

        protected internal DRAROVEL_ReadWriteEvent FOnRead;
        protected internal DRAROVEL_ReadWriteEvent FOnWrite;

        protected internal String FFileInfo;
        protected internal String FFileCopyright;

        protected internal DateTime FAge;
        protected internal int FSubType;
        protected internal DRAROVEL_Extent FExtent;

        protected internal DRAROVEL_Extent3D FExtent3D;

        #region FGauss

        protected internal bool forceCachedMode;
        #endregion FGauss

        #region paramsCache

        protected internal bool inDraw;

        protected internal TList<DRAROVEL_ParamsSection> paramsCache;

        protected internal bool paramsCacheUpdated;

        #endregion
        #endregion Protected

        #endregion

        #region GettersSettersMethods

        #region Path
        protected internal virtual String fget_Path()
        {
            return FPath;
        }

        /// <summary>
        /// Anything after the first "?" is the driver name, unless the value is a server path,
        /// which is kept whole. For example, "roads.shp?X" gives Path "roads.shp" and Driver "X".
        /// </summary>
        protected internal virtual void fset_Path(String _value)
        {
            if (!__Global.IsServerPath(_value))
            {
                int p = LorlaRel.RTL.__Global.Pos("?", _value);
                if (p < 0)
                    FPath = _value;
                else
                {
                    FPath = LorlaRel.RTL.__Global.Copy(_value, 0, p - 0);
                    // 32767 serves as "to the end of the string".
                    FDriver = LorlaRel.RTL.__Global.Copy(_value, p + 1, 32767);
                }
            }
            else
                FPath = _value;
        }

        #endregion

        #region PathWithDriver
        /// <summary>
        /// Rebuilds "path?driver" and is the inverse of fset_Path. Without a driver it returns just
        /// the path.
        /// </summary>
        protected internal virtual String fget_PathWithDriver()
        {
            string Result;
            if (LorlaRel.RTL.__Global.IsStringEmpty(FDriver))
                Result = FPath;
            else
                Result = LorlaRel.RTL.__Global.Format("%s?%s", new object[] { FPath, FDriver });

            return Result;
        }

        #endregion

        #region Statistics

        /// <summary>
        /// Only a statistics object bound to this layer is accepted, and the previous one is freed.
        /// Any other value is ignored.
        /// </summary>
        protected internal void fset_Statistics(DRAROVEL_StatisticsAbstract _value)
        {
            if (_value != null)
            {
                if ((_value as DRAROVEL_StatisticsLayer).Layer == this) {
                    object obj = FStatistics;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    FStatistics = obj as DRAROVEL_StatisticsAbstract;
                    FStatistics = _value;
                }
            }
        }

        #endregion

        #region Stream
        protected internal virtual Stream fget_Stream()
        {
            return FStream;
        }

        protected internal virtual void fset_Stream(Stream _value)
        {
            FStream = _value;
        }

        #endregion

        #region Caption
        protected internal virtual String fget_Caption()
        {
            return FCaption;
        }
        protected internal virtual void fset_Caption(String _value)
        {
            FCaption = _value;
        }
        #endregion

        #region Tag
        protected internal virtual int fget_Tag()
        {
            return FTag;
        }

        protected internal virtual void fset_Tag(int _value)
        {
            FTag = _value;
        }
        #endregion

        #region TagPointer
        protected internal virtual Object fget_TagPointer()
        {
            return FTagPointer;
        }

        protected internal virtual void fset_TagPointer(Object _value)
        {
            FTagPointer = _value;
        }
        #endregion

        #region TagInternal
        protected internal virtual int fget_TagInternal()
        {
            return FTagInternal;
        }

        protected internal virtual void fset_TagInternal(int _value)
        {
            FTagInternal = _value;
        }
        #endregion

        #region UserObject
        protected internal virtual Object fget_UserObject()
        {return FUserObject;}

        /// <summary>
        /// The layer owns UserObject. The previous object is freed when it is replaced, and again
        /// in doDestroy.
        /// </summary>
        protected internal virtual void fset_UserObject(Object _value)
        {
            object obj = FUserObject;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FUserObject = obj;

            FUserObject = _value;
        }
        #endregion UserObject

        #region Name

        protected internal virtual String fget_Name()
        {
            return FName;
        }

        /// <summary>
        /// Null is ignored, and a case-only rename of the same name is a no-op. A name already used
        /// in the viewer throws.
        /// </summary>
        protected internal virtual void fset_Name(String _value)
        {
            String val = _value;

            if (_value == null)
                return;
            if (LorlaRel.RTL.__Global.CompareText(FName, val) == 0)
                return;
            if (this.Viewer != null && this.Viewer.Ref.Get(val) != null)
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_LAYEREXIST),
                                         _value, 0);
            FName = val;
        }
        #endregion

        #region FileInfo
        protected internal virtual String fget_FileInfo()
        {
            return FFileInfo;
        }

        #endregion

        #region FileCopyrights
        protected internal virtual String fget_FileCopyrights()
        {
            return FFileCopyright;
        }

        #endregion

        #region Comments
        protected internal virtual String fget_Comments()
        {
            return FComments;
        }

        protected internal virtual void fset_Comments(String _value)
        {
            FComments = _value;
        }
        #endregion

        #region IsLocked
        protected internal virtual bool fget_IsLocked()
        {
            return FIsLocked;
        }

        #endregion

        #region IsOpened
        protected internal virtual bool fget_IsOpened()
        {
            return FIsOpened;
        }

        #endregion

        #region IsTopmost
        /// <summary>
        /// Walks down from the highest index and stops at the first cached layer. A layer is
        /// topmost only if it is reached before any cached layer. A cached layer is never topmost.
        /// </summary>
        protected internal virtual bool fget_IsTopmost()
        {
            int i;
            DRAROVEL_Layer l;
            bool Result = false;

            if (CachedPaint) return Result;

            if (Viewer != null)
            {
                for (i = Viewer.Ref.Items.Count - 1; i >= 0; i--)
                {
                    l = Viewer.Ref.Items[i] as DRAROVEL_Layer;
                    if (l.CachedPaint) break;
                    if (l == this)
                    {
                        Result = true;
                        break;
                    }
                }
            }

            return Result;
        }
        #endregion

        #region DirectMode
        /// <summary>
        /// seen becomes true once at least one non-cached layer is found at the top before a cached
        /// one.
        /// </summary>
        protected internal virtual bool fget_DirectMode()
        {
            int i;
            bool seen = false;
            DRAROVEL_Layer l;

            if (this.Viewer != null)
            {
                for (i = Viewer.Ref.Items.Count - 1; i >= 0; i--)
                {
                    l = Viewer.Ref.Items[i] as DRAROVEL_Layer;
                    if (l.CachedPaint)
                       break;

                    seen = true;
                    if (l == this)
                        break;
                 }
            }

            return Active && (Viewer != null) && !CachedPaint && seen;
        }

        #endregion

        #region Age
        protected internal virtual DateTime fget_Age()
        {
            return FAge;
        }
        #endregion

        #region SubType
        protected internal virtual int fget_SubType()
        {
            return FSubType;
        }

        /// <summary>
        /// Bit 2 of SubType marks an exportable layer and bit 1 a persistent one.
        /// </summary>
        protected internal bool fget_IsExportable()
        {
            return ( 2 & SubType ) != 0;
        }

        protected internal bool fget_IsPersistent()
        {
            return ( 1 & SubType ) != 0;
        }

        #endregion

        #region Viewer
        protected internal virtual DRAROVEL_ViewerRef fget_Viewer()
        {return FViewer;}

        protected internal virtual void fset_Viewer(DRAROVEL_ViewerRef _value)
        {
            FViewer = _value;
        }

        #endregion Viewer

        #region ConfigFile
        protected internal virtual DRAROVEL_ConfigAbstract fget_ConfigFile()
        {
            return FConfigFile;
        }
        #endregion ConfigFile

        #region Extent

        protected internal virtual DRAROVEL_Extent fget_Extent()
        {
            return FExtent;
        }

        /// <summary>
        /// The Z range of the 3D extent is kept. It is reset to 0..0 only when it is inverted, as
        /// in the NoWorld default. ProjectedExtent falls back to the raw extent until
        /// RecalcProjectedExtent runs. An unchanged extent does nothing at all.
        /// </summary>
        protected internal virtual void fset_Extent(DRAROVEL_Extent _value)
        {
            if ( !__Global.GisIsSameExtent( FExtent, _value ) )
            {
                FExtent        = _value;

                FExtent3D.XMin = _value.XMin;
                FExtent3D.YMin = _value.YMin;
                FExtent3D.XMax = _value.XMax;
                FExtent3D.YMax = _value.YMax;

                if (FExtent3D.ZMax < FExtent3D.ZMin)
                {
                    FExtent3D.ZMin = 0;
                    FExtent3D.ZMax = 0;
                }

                FProjectedExtent = _value;

                // While the layer is locked, the viewer extent is not recalculated. Unlock does it
                // instead.
                if (Viewer != null && (!FIsLocked))
                   Viewer.Ref.RecalcExtent();
            }
        }

        #endregion

        #region Extent3D
        protected internal virtual DRAROVEL_Extent3D fget_Extent3D()
        {
            return FExtent3D;
        }

        /// <summary>
        /// FExtent3D is assigned first, so the Z values given here survive the Extent setter. That
        /// setter only copies X and Y.
        /// </summary>
        protected internal virtual void fset_Extent3D(DRAROVEL_Extent3D _value)
        {
            FExtent3D = _value;
            Extent = __Global.GisExtent2DFrom3D(_value);
        }
        #endregion

        #region ProjectedExtent
        protected internal virtual DRAROVEL_Extent fget_ProjectedExtent()
        {
            return FProjectedExtent;
        }

        protected internal virtual void fset_ProjectedExtent(DRAROVEL_Extent _value)
        {
            FProjectedExtent = _value;
        }
        #endregion

        #region Active
        protected internal virtual bool fget_Active()
        {
            return FActive;
        }

        /// <summary>
        /// Turning on a prepared layer opens it. Turning it off only clears the flag.
        /// </summary>
        protected internal virtual void fset_Active(bool _value)
        {
            FActive = _value;
            if(_value)
                if (FIsPrepared)
                    Open();
        }
        #endregion

        #region HideFromLegend
        protected internal virtual bool fget_HideFromLegend()
        {
            return FHideFromLegend;
        }

        protected internal virtual void fset_HideFromLegend(bool _value)
        {
            FHideFromLegend = _value;
        }
        #endregion

        #region Collapsed
        protected internal virtual bool fget_Collapsed()
        {
            return FCollapsed;
        }

        protected internal virtual void fset_Collapsed(bool _value)
        {
            FCollapsed = _value;
        }
        #endregion

        #region ZOrder
        /// <summary>
        /// Sublayers are ordered within their parent's list and top-level layers within the viewer
        /// list. Without a viewer, the result is -1.
        /// </summary>
        protected internal virtual int fget_ZOrder()
        {
            int Result;

            if (Viewer != null)
            {
                if (this.isSublayer())
                        Result = ParentLayer.SubLayers.Count - 1 -
                                 ParentLayer.SubLayers.IndexOf(this);
                else
                        Result = Viewer.Ref.Items.Count - 1 -
                                 Viewer.Ref.Items.IndexOf(this);
            } else
                Result = -1;

            return Result;
        }

        /// <summary>
        /// ZOrder counts from the end of the list, so ZOrder 0 is the last item. The target is
        /// clamped. For example, with 5 items a value of 9 gives index 0, the top ZOrder 4, and a
        /// value of -3 gives index 4, ZOrder 0.
        /// </summary>
        protected internal virtual void fset_ZOrder(int _value)
        {
            int cz;
            int nz = 0;
            int mz2;

            if (Viewer == null)
                return;

            if (_value == ZOrder)
                return;

            TObjectList<DRAROVEL_LayerAbstract> iitms;
            if (this.isSublayer())
                iitms = ParentLayer.SubLayers;
            else
                iitms = Viewer.Ref.Items;

            cz = iitms.IndexOf(this);

            mz2 = iitms.Count - 1;
            nz = mz2 - _value;

            if (nz < 0)
                nz = 0;
            if (nz > mz2)
                nz = mz2;

            iitms.Move(cz, nz);

            if (cz != ZOrder)
                Viewer.Ref.MarkModified();
        }

        #endregion

        #region ZOrderEx
        /// <summary>
        /// This is the position among legend-visible layers only, counted from the top, with 0 as
        /// the topmost. For example, with four visible layers and this one the second visible by
        /// list index, the result is 4-2 = 2. A hidden layer takes the position of the visible
        /// layer before it in the list. Without a viewer, the result is -1.
        /// </summary>
        protected internal virtual int fget_ZOrderEx()
        {
            int i, cnt, ofs;
            DRAROVEL_Layer l;
            TObjectList<DRAROVEL_LayerAbstract> iitms;
            int mz2;
            bool seen;

            if (Viewer != null)
            {
                cnt  = 0;
                ofs  = -1;
                seen = false;
                if (this.isSublayer())
                    iitms  = ParentLayer.SubLayers;
                else
                    iitms  = Viewer.Ref.Items;

                for (i = 0; i <= iitms.Count - 1; i++)
                {
                    l = iitms[i] as DRAROVEL_Layer;
                    if (l == this) seen = true;
                    if (!l.HideFromLegend && l.TagInternal == 0)
                    {
                        cnt++;
                        if (!seen)
                            ofs = cnt;

                        if (l == this)
                            ofs = cnt;
                    }
                }

                mz2 = cnt - ofs;
            }
            else
                mz2 = -1;

            return mz2;
        }

        /// <summary>
        /// Moves one legend position at a time until the target is reached or no step is possible.
        /// The target is capped at zmax going up and at zmin going down. Each step moves the layer
        /// together with its trailing hidden layers.
        /// </summary>
        protected internal virtual void fset_ZOrderEx(int _value)
        {
            DRAROVEL_Layer.T_ZOrderWalk tag;
            tag  = default(DRAROVEL_Layer.T_ZOrderWalk);

            if (Viewer == null)
                return;

            tag.zox = ZOrderEx;

            if (_value == tag.zox)
                return;

            if (this.isSublayer())
                tag.itms = ParentLayer.SubLayers;
            else
                tag.itms = Viewer.Ref.Items;
            walkHiddenLayers(ref tag);

            // A negative zo means the collected layer has no place in a viewer list, so nothing is
            // moved.
            if (tag.zo < 0)
                return;

            if (tag.zox < _value)
            {
                for (; ; )
                {
                    if (ZOrderEx >= LorlaRel.RTL.__Global.Min(tag.zmax, _value))
                        break;
                    if (!moveZOrderUp(ref tag))
                        break;
                }
            } else {
                for (; ; )
                {
                    if (ZOrderEx <= LorlaRel.RTL.__Global.Max(tag.zmin, _value))
                        break;
                    if (!moveZOrderDown(ref tag))
                        break;
                }
            }
        }

        #endregion

        #region UseConfig
        protected internal virtual bool fget_UseConfig()
        {
            return FUseConfig;
        }

        protected internal virtual void fset_UseConfig(bool _value)
        {
            FUseConfig = _value;
        }
        #endregion

        #region ConfigName
        protected internal virtual String fget_ConfigName()
        {
            return FConfigName;
        }

        /// <summary>
        /// The early return applies only when a config is already loaded and the trimmed names
        /// match case-insensitively. Otherwise the current config is always freed and the file is
        /// looked up again.
        /// </summary>
        protected internal virtual void fset_ConfigName(String _value)
        {
            String tmp;

            if ( ( FConfigFile != null ) &&
                 ( LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Trim(FConfigName), LorlaRel.RTL.__Global.Trim(_value) ) == 0 )
                )
                return;

            object obj = FConfigFile;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FConfigFile = obj as DRAROVEL_Config;
            FConfigName = LorlaRel.RTL.__Global.Trim(_value);

            // A persistent layer whose config name is empty, an embedded SQL path, a URL or
            // contains "{" gets the name "_DUMMY". That name then gets an extension appended like
            // any other name.
            if ( ( LorlaRel.RTL.__Global.IsStringEmpty(this.ConfigName) ||
                   __Global.IsEmbeddedSQLPath(this.ConfigName) ||
                   (LorlaRel.RTL.__Global.Pos( "://", this.ConfigName) >= 0) ||
                   (LorlaRel.RTL.__Global.Pos( "{",   this.ConfigName) >= 0) ) &&
                 ( ( 1 & FSubType ) != 0 ) )
                 FConfigName = "_DUMMY";

            // Names without .ini or .ttkstyle get one appended. .ttkstyle is preferred when that
            // file exists. For example, "roads.shp" becomes "roads.shp.ttkstyle" if that file
            // exists, else "roads.shp.ini".
            if ( ! LorlaRel.RTL.__Global.IsStringEmpty(FConfigName) )
                if ( ( LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.ExtractFileExt(this.ConfigName), ".ini") != 0) &&
                     ( LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.ExtractFileExt(this.ConfigName), ".ttkstyle") != 0 ) )
                {
                    tmp = this.ConfigName + ".ttkstyle";
                    if ( ! LorlaRel.RTL.__Global.FileExists(tmp) )
                        tmp = this.ConfigName + ".ini";
                    FConfigName = tmp;
                }

            // A config object is created only for an existing file, so ConfigFile stays null when
            // there is none.
            if ( LorlaRel.RTL.__Global.FileExists(this.ConfigName) )
                FConfigFile = DRAROVEL_ConfigFactory.CreateConfig(this, this.ConfigName);
        }

        #endregion ConfigName

        #region InPaint
        protected internal virtual bool fget_InPaint()
        {
            return FInPaint;
        }
        #endregion

        #region Basemap
        protected internal virtual bool fget_Basemap()
        {
            return FBasemap;
        }

        protected internal virtual void fset_Basemap(bool _value)
        {
            if (_value == FBasemap)
                return; // not modified

            FBasemap = _value;

            if ((Viewer != null) && (!FIsLocked))
                Viewer.Ref.RecalcExtent();
        }
        #endregion

        #region CachedPaint
        protected internal virtual bool fget_CachedPaint()
        {
            return FCachedPaint;
        }

        protected internal virtual void fset_CachedPaint(bool _value)
        {
            FCachedPaint = _value;
        }

        #endregion

        #region Transparency
        protected internal virtual int fget_Transparency()
        {
            return FTransparency;
        }

        /// <summary>
        /// Clamped to 0..100. For example, 150 becomes 100 and -5 becomes 0.
        /// </summary>
        protected internal virtual void fset_Transparency(int _value)
        {
            FTransparency = LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Max(0, _value), 100);
        }
        #endregion

        #region Addition
        protected internal virtual int fget_Addition()
        {
            return FAddition;
        }

        /// <summary>
        /// Clamped to 0..100 like Transparency.
        /// </summary>
        protected internal virtual void fset_Addition(int _value)
        {
            FAddition = LorlaRel.RTL.__Global.Min(LorlaRel.RTL.__Global.Max(0, _value), 100);
        }

        #endregion

        #region DormantMode
        protected internal virtual DRAROVEL_LayerDormantMode fget_DormantMode()
        {
            return FDormantMode;
        }

        protected internal virtual void fset_DormantMode(DRAROVEL_LayerDormantMode _value)
        {
            FDormantMode = _value;
        }

        #endregion

        #region CodePage
        /// <summary>
        /// Positive values are returned as set, 0 means the system code page, and negative values
        /// are returned unchanged.
        /// </summary>
        protected internal virtual int fget_CodePage()
        {
            int Result = FCodePage;

            if (Result > 0)
                return Result;
            if (Result == 0)
                Result = __Global.GisSystemCodePage();

           return Result;
        }

        /// <summary>
        /// Setting the code page always marks it for saving. Open clears that mark again unless a
        /// forced code page differs.
        /// </summary>
        protected internal virtual void fset_CodePage(int _value)
        {
            FCodePage = _value;
            FCodePageForced = _value;
            mustSaveCP = true;
        }
        #endregion

        #region SubLayers
        protected internal virtual TObjectList<DRAROVEL_LayerAbstract> fget_SubLayers()
        {
            return FSubLayers;
        }

        protected internal virtual void fset_SubLayers(TObjectList<DRAROVEL_LayerAbstract> _value)
        {
            FSubLayers = _value;
        }

        #endregion

        #region ParentLayer
        protected internal virtual DRAROVEL_Layer fget_ParentLayer()
        {
            return FParentLayer;
        }

        protected internal virtual void fset_ParentLayer(DRAROVEL_Layer _value)
        {
            FParentLayer = _value;
        }

        /// <summary>
        /// Links a layer that draws on behalf of another (a tile or fetched image) to that layer;
        /// sets the field directly, past the overridable ParentLayer setter.
        /// </summary>
        internal void AssignedParentLayerInternal(DRAROVEL_Layer _value)
        {
            FParentLayer = _value;
        }
        #endregion

        #region CS
        protected internal virtual DRAROVEL_CSCoordinateSystem fget_CS()
        {
            return FCS;
        }

        /// <summary>
        /// Null becomes the unknown CS. Two systems with equal EPSG are treated as the same, so
        /// assigning one has no effect. mustSaveCS marks the CS for writing in storeConfigOptions.
        /// </summary>
        protected internal virtual void fset_CS(DRAROVEL_CSCoordinateSystem _value)
        {
            DRAROVEL_CSCoordinateSystem cs;

            if (_value != null)
                    cs = _value;
            else
                    cs = __Global.CSUnknownCoordinateSystem();

            if (this.FCS.EPSG == cs.EPSG)
                return;

            FCS = cs;

            if (Viewer != null)
                Viewer.Ref.RecalcExtent();

            mustSaveCS = true;
        }
        #endregion

        #region MulitUserMode
        protected internal virtual DRAROVEL_MultiUser fget_MultiUserMode()
        {
            return FMultiUserMode;
        }

        protected internal virtual void fset_MultiUserMode(DRAROVEL_MultiUser _value)
        {
            FMultiUserMode = _value;
        }
        #endregion

        #region IsReadOnly
        protected internal virtual bool fget_IsReadOnly()
        {
            return FIsReadOnly;
        }
        #endregion

        #region Params
        /// <summary>
        /// The selected section is returned with Shape cleared.
        /// </summary>
        protected internal virtual DRAROVEL_ParamsSection fget_Params()
        {
            DRAROVEL_ParamsSection S = ParamsList.SelectedObj;
            S.Shape = null;
            return S;
        }

        /// <summary>
        /// The value is copied into the selected section and not stored by reference.
        /// </summary>
        protected internal virtual void fset_Params(DRAROVEL_ParamsSection _value)
        {
            this.ParamsList.SelectedObj.Assign(_value);
        }
        #endregion

        #region Transform
        protected internal virtual DRAROVEL_Transform fget_Transform()
        {
            return FTransform;
        }

        /// <summary>
        /// The layer owns the transform. The same instance returns early, so it is not freed and
        /// then reused. The cutting polygon follows the transform, and an empty string clears it.
        /// </summary>
        protected internal virtual void fset_Transform(DRAROVEL_Transform _value)
        {
            if (_value == FTransform)
                return;
            object obj = FTransform;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FTransform = obj as DRAROVEL_Transform;

            FTransform = _value;

            if (FTransform != null)
                this.ApplyCuttingPolygon(FTransform.CuttingPolygon);
            else
                this.ApplyCuttingPolygon( String.Empty) ;

            if (Viewer != null)
                Viewer.Ref.RecalcExtent();
        }
        #endregion

        #region ParamsList
        protected internal virtual DRAROVEL_ParamsList fget_ParamsList()
        {
            return FParamsList;
        }
        #endregion

        #region Renderer
        protected internal virtual object fget_Renderer()
        {
            return FRenderer;
        }

        /// <summary>
        /// The renderer is propagated to every sublayer so they draw with the same one.
        /// </summary>
        protected internal virtual void fset_Renderer(object _value)
        {
            if (_value == FRenderer)
                return;
            FRenderer = _value;

            if (SubLayers != null)
            {
                for (int i = 0; i <= SubLayers.Count - 1; i++)
                    (SubLayers[i] as DRAROVEL_Layer).Renderer = FRenderer;
            }
        }
        #endregion

        #region View3DMode
        /// <summary>
        /// Mode is applied only while isMode is set, that is, when the config had no Layer3D key.
        /// After one use the flag is cleared.
        /// </summary>
        protected internal virtual void fset_View3DMode(DRAROVEL_3DLayerType _value)
        {
            if (View3D.isMode)
            {
                View3D.Mode = _value;
                View3D.isMode = false;
            }
        }

        #endregion

        #region SupportsTiledPaint
        protected internal virtual bool fget_SupportsTiledPaint()
        {
            return FSupportsTiledPaint;
        }

        #endregion

        #endregion GettersMethods

        #region ProtectedMethods
        /// <summary>
        /// A parent alone is not enough. The parent must also have a sublayer list.
        /// </summary>
        protected internal bool isSublayer()
        {
            return (ParentLayer != null) && (ParentLayer.SubLayers != null);
        }

        protected internal void resetMustReproject()
        {
            drawRecurseCount = 0;
        }

        /// <summary>
        /// Converts the control's view rectangle in pixels to map units, based on the layer extent.
        /// For example, with Zoom 2, Viewport.X 10 and a rectangle from 0 to 800, the result spans
        /// Extent.XMin+10 to Extent.XMin+410. Y is measured downward from YMax. With no viewer, the
        /// result is a default extent.
        /// </summary>
        protected internal DRAROVEL_Extent drawExtent()
        {
           Rectangle  clrect;
           DRAROVEL_ViewerRef v;
           DRAROVEL_Extent result = new DRAROVEL_Extent();

           if (Viewer == null)
               return result;

          v = this.Viewer;
          clrect = (v.Ref.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).ViewRect;

           result.XMin = Extent.XMin + v.Ref.Viewport.X + (clrect.Left/v.Ref.Zoom);
           result.XMax = Extent.XMin + v.Ref.Viewport.X + (clrect.Right/v.Ref.Zoom);
           result.YMin = Extent.YMax - v.Ref.Viewport.Y - (clrect.Bottom/v.Ref.Zoom);
           result.YMax = Extent.YMax - v.Ref.Viewport.Y - (clrect.Top/v.Ref.Zoom);

           return result;
        }

        /// <summary>
        /// Like drawExtent, but based on the viewer extent and widened by OverlappedExtentMargin
        /// pixels on every side. The result is then clipped to the viewer extent. There is no null
        /// check for the viewer, so a viewer is required.
        /// </summary>
        protected internal virtual DRAROVEL_Extent drawExtentEx()
        {
            Rectangle clrect;
            DRAROVEL_Extent result;

            DRAROVEL_ViewerRef v = Viewer;
            clrect = (v.Ref.ViewerParent.ControlRenderer() as DRAROVEL_RendererAbstract).ViewRect;

            result.XMin = v.Ref.Extent.XMin + v.Ref.Viewport.X +
                          (clrect.Left - v.Ref.OverlappedExtentMargin) / v.Ref.Zoom;
            result.XMax = v.Ref.Extent.XMin + v.Ref.Viewport.X +
                          (clrect.Right + v.Ref.OverlappedExtentMargin) / v.Ref.Zoom;
            result.YMin = v.Ref.Extent.YMax - v.Ref.Viewport.Y -
                          (clrect.Bottom + v.Ref.OverlappedExtentMargin) / v.Ref.Zoom;
            result.YMax = v.Ref.Extent.YMax - v.Ref.Viewport.Y -
                          (clrect.Top - v.Ref.OverlappedExtentMargin) / v.Ref.Zoom;

            // If the widened area misses the viewer extent entirely, the result is NoWorld, so
            // nothing is drawn.
            if (__Global.GisIsCommonExtent(result, v.Ref.Extent))
                result = __Global.GisCommonExtent(result, v.Ref.Extent);
            else
                result = __Global.GisNoWorld();

            // A temporary visible extent, when set, narrows the area further.
            if (!__Global.GisIsNoWorld(v.Ref.TemporaryVisibleExtent))
                result = __Global.GisCommonExtent(result, v.Ref.TemporaryVisibleExtent);

            return result;
        }

        protected internal virtual void doApplyAutoStyle()
        {
        }

        /// <summary>
        /// When the config is in use, re-assigning ConfigName reloads the config file.
        /// </summary>
        protected internal virtual void setUp()
        {
            FAge = LorlaRel.RTL.__Global.Now();

            if (UseConfig)
                ConfigName = FConfigName;
        }

        protected internal virtual void setUp2()
        {
            if (FStatistics != null)
                FStatistics.LoadFromFile();
        }

        /// <summary>
        /// AutoStyle runs before PrepareParams, so the params cache sees the styled sections.
        /// </summary>
        protected internal virtual void setUp3()
        {
            bool renewAS = false;

            if (Viewer != null)
                renewAS = Viewer.Ref.AutoStyle;
            if (renewAS)
                ApplyAutoStyle();
            this.PrepareParams();
        }

        protected internal virtual void applyConfigProjection(DRAROVEL_ConfigAbstract _cfg)
        {
            this.applyConfigProjection(_cfg, this);
        }

        /// <summary>
        /// EPSG is tried first. WKT is used when EPSG is missing or gives no known system. When
        /// both keys are absent, the CS is left untouched.
        /// </summary>
        protected internal virtual void applyConfigProjection( DRAROVEL_ConfigAbstract _cfg,
                                                               DRAROVEL_Layer          _layer )
        {
            int epsg ;
            String wkt;
            var cfg = _cfg as DRAROVEL_Config;

            epsg = cfg.ReadInteger("CS.EPSG", 0);
            wkt  = cfg.ReadString ("CS.WKT", "");

            if ( (epsg > 0) || !LorlaRel.RTL.__Global.IsStringEmpty(wkt))
            {
                if (epsg <= 0)
                    _layer.FCS = __Global.CSUnknownCoordinateSystem();
                else
                    _layer.FCS = DRAROVEL_CSFactory.ByEPSG(epsg);

                if (_layer.FCS.EPSG <= 0)
                    _layer.FCS = DRAROVEL_CSFactory.ByWKT(wkt);
            }
        }

        protected internal virtual void applyConfigOptions(DRAROVEL_ConfigAbstract _cfg)
        {
            DRAROVEL_Extent3D Extent3D = default(DRAROVEL_Extent3D),
                          DefExtent3D;

            DRAROVEL_Config Cfg = _cfg as DRAROVEL_Config;

            // CodePage is read twice. The effective value falls back to the current one, while the
            // forced value falls back to 0, so a missing key forces nothing.
            this.CodePage = Cfg.ReadInteger("CodePage", this.CodePage);
            this.FCodePageForced = Cfg.ReadInteger("CodePage", 0);

            this.Caption = Cfg.ReadString("Caption", this.Caption);
            this.Comments = Cfg.ReadString("Comments", this.Comments);

            this.Active = Cfg.ReadBoolean("Active", this.Active);
            this.FIsReadOnly = Cfg.ReadBoolean("ReadOnly", this.IsReadOnly);
            this.Collapsed = Cfg.ReadBoolean("Collapsed", this.Collapsed);
            this.HideFromLegend = Cfg.ReadBoolean("HideFromLegend", this.HideFromLegend);

            this.Basemap = Cfg.ReadBoolean("Basemap", this.Basemap);
            this.CachedPaint = Cfg.ReadBoolean("CachedPaint", this.CachedPaint);
            this.Transparency = Cfg.ReadInteger("Transparency", this.Transparency);
            this.Addition = Cfg.ReadInteger("Addition", this.Addition);
            this.DormantMode = Cfg.ReadDormant("DormantMode", this.DormantMode);

            // isMode records that the config had no Layer3D entry, which allows fset_View3DMode to
            // set a mode later.
            View3D.isMode = Cfg.ReadString("Layer3D", "") == "";
            View3D.Mode = Cfg.Read3DLayerType("Layer3D", View3D.Mode);

            DefExtent3D = __Global.GisNoWorld3D();

            Extent3D.XMin = Cfg.ReadFloat("Extent.XMin", DefExtent3D.XMin);
            Extent3D.XMax = Cfg.ReadFloat("Extent.XMax", DefExtent3D.XMax);
            Extent3D.YMin = Cfg.ReadFloat("Extent.YMin", DefExtent3D.YMin);
            Extent3D.YMax = Cfg.ReadFloat("Extent.YMax", DefExtent3D.YMax);
            Extent3D.ZMin = Cfg.ReadFloat("Extent.ZMin", DefExtent3D.ZMin);
            Extent3D.ZMax = Cfg.ReadFloat("Extent.ZMax", DefExtent3D.ZMax);

            // The extent is applied only when its X and Y part is not NoWorld, so a config without
            // extent keys keeps the current one.
            if (!__Global.GisIsNoWorld(__Global.GisExtent2DFrom3D(Extent3D)))
                this.Extent3D = Extent3D;

            Cfg.ReadCustomData("Custom", this.FCustomData);
        }

        protected internal virtual void storeConfigOptions(DRAROVEL_ConfigAbstract _cfg)
        {
            DRAROVEL_Layer ll = this;
            DRAROVEL_Config Cfg = _cfg as DRAROVEL_Config;

            if (ll.Active)
                Cfg.WriteBoolean("Active", ll.Active, false);
            else
                Cfg.WriteBoolean("Active", ll.Active, true);

            Cfg.WriteString("Caption", ll.Caption, "");
            Cfg.WriteString("Comments", ll.Comments, "");

            Cfg.WriteBoolean("ReadOnly", ll.IsReadOnly, false);
            Cfg.WriteBoolean("Collapsed", ll.Collapsed, false);
            Cfg.WriteBoolean("HideFromLegend", ll.HideFromLegend, false);
            Cfg.WriteBoolean("Basemap", ll.Basemap, false);
            Cfg.WriteBoolean("CachedPaint", ll.CachedPaint, true);
            Cfg.WriteInteger("Transparency", ll.Transparency, 100);
            Cfg.WriteInteger("Addition", ll.Addition, 0);
            Cfg.WriteDormant("DormantMode", ll.DormantMode, DRAROVEL_LayerDormantMode.Standard);

            Cfg.Write3DLayerType("Layer3D", View3D.Mode, this.getDefaultLayerType());

            // The code page and CS are written only when they were explicitly set since Open.
            if (mustSaveCP)
                Cfg.WriteInteger("CodePage", ll.CodePage, 0);
            // CS codes below 7000000 are stored as EPSG with an empty WKT. Higher codes are stored
            // as full WKT with EPSG 0, matching what applyConfigProjection reads back.
            if (mustSaveCS)
            {
                if (ll.CS.EPSG < 7000000)
                {
                    Cfg.WriteInteger("CS.EPSG", ll.CS.EPSG, 0);
                    Cfg.WriteString("CS.WKT", "", "");
                }
                else
                {
                    Cfg.WriteInteger("CS.EPSG", 0, 0);
                    Cfg.WriteString("CS.WKT", ll.CS.FullWKT, "");
                }
            }

            Cfg.WriteCustomData("Custom", ll.CustomData);
        }

        #endregion

        #region PublicMethods

        /// <summary>
        /// Range checks are tried in order: level, then scale, then zoom. Only the first kind that
        /// is set on the section is used. ±8.5e307 and a MinScale of 0 mean "not set".
        /// </summary>
        protected internal bool isSectionInVisibilityRange(DRAROVEL_ParamsSection _sec)
        {
            DRAROVEL_Layer ll = this;

            double ldLevel;
            double ldMin, ldMax;
            Int64  liNScale;
            int    liMin, liMax;
            bool   Result = false;

            if ( (_sec.MinLevel > -8.5e+307) ||
                 (_sec.MaxLevel <  8.5e+307) )
            {
                // The level is rounded to 0.001 so that float noise does not flip the result at
                // the edges. MinLevel is inclusive and MaxLevel is exclusive, because equal to
                // MaxLevel returns false.
                ldLevel = LorlaRel.RTL.__Global.RoundS(ll.Viewer.Ref.Level / 0.001) * 0.001;
                if (ldLevel < _sec.MinLevel)
                    return Result;
                if (ldLevel > _sec.MaxLevel)
                    return Result;
                if (__Global.GisIsSameValue(ldLevel, _sec.MaxLevel) )
                    return Result;
            }
            else
            if ( (_sec.MinScale > 0) ||
                 (_sec.MaxScale < 8.5e+307) )
            {
                // Scales are fractions and are compared as denominators. For example, MinScale
                // 1/50000 gives liMin 50000, MaxScale 1/1000 gives liMax 1000, and a viewer at
                // 1/25000 gives 25000. That viewer is visible because 25000 ≤ 50000 and 25000 >
                // 1000.
                ldLevel = ll.Viewer.Ref.ScaleAsFloat;
                ldMin = _sec.MinScale;
                ldMax = _sec.MaxScale;

                // A limit of 0 means no limit: a missing minimum becomes Int32.MaxValue and a
                // missing maximum 0, so only the other bound restricts.
                if (__Global.GisIsSameValue(ldMin, 0))
                    liMin = Int32.MaxValue;
                else
                    liMin = (int)LorlaRel.RTL.__Global.RoundS(1 / ldMin);

                if (__Global.GisIsSameValue(ldMax, 0))
                    liMax = 0;
                else
                    liMax = (int)LorlaRel.RTL.__Global.RoundS(1 / ldMax);

                liNScale = (Int64) LorlaRel.RTL.__Global.RoundS(1 / ldLevel);

                if (liNScale > liMin)
                    return Result;

                if (liNScale <= liMax)
                    return Result;
            }
            else
            {
                // A negative zoom bound is compared, by its absolute value, with Zoom. A
                // non-negative bound is compared with ZoomEx. The minimum is inclusive and the
                // maximum is exclusive.
                ldLevel = _sec.MinZoom;
                if (ldLevel < 0)
                {
                    if (ll.Viewer.Ref.Zoom < Math.Abs(ldLevel))
                        return Result;
                }
                else if (ll.Viewer.Ref.ZoomEx < ldLevel)
                        return Result;

                ldLevel = _sec.MaxZoom;
                if (ldLevel < 0)
                {
                    if (ll.Viewer.Ref.Zoom >= Math.Abs(ldLevel))
                        return Result;
                }
                else if (ll.Viewer.Ref.ZoomEx >= ldLevel)
                        return Result;
            }

            Result = true;
            return Result;
        }

        protected internal void prepareParamsCache()
        {
            prepareParamsCache("");
        }

        /// <summary>
        /// Rebuilds paramsCache with the sections of the given style that are visible at the
        /// current viewer state. The style is compared case-insensitively, and "" selects the
        /// default style. Queries, expressions and charts are re-prepared for each kept vector
        /// section. With no viewer the old cache is left as is, because the visibility checks need
        /// the viewer.
        /// </summary>
        protected internal void prepareParamsCache(string _style)
        {
            int is2;
            DRAROVEL_Layer ll = this;

            if (ll.Viewer == null)
                return;

            paramsCache.Clear();

            for (int i = 0; i <= ll.ParamsList.Count - 1; i++)
            {
                DRAROVEL_ParamsSection S = ll.ParamsList[i];

                if (LorlaRel.RTL.__Global.CompareText(S.Style, _style) != 0)
                    continue;

                if (!ll.isSectionInVisibilityRange(S))
                    continue;


                if (S is DRAROVEL_ParamsSectionVector) {
                    DRAROVEL_ParamsSectionVector SV = (DRAROVEL_ParamsSectionVector)S;

                    if (SV.QueryObj != null)
                        SV.QueryObj.RePrepare();
                    if (SV.Render.ExpressionObj != null)
                        SV.Render.ExpressionObj.RePrepare();

                    if (SV.Render.ChartObj != null) {
                        for (is2 = 0; is2 <= SV.Render.ChartObj.Count - 1; is2++) {
                            if (SV.Render.ChartObj[is2] != null) {
                            SV.Render.ChartObj[is2].RePrepare();
                            }
                        }
                    }
                }

                // InternalIndex records the section's position in ParamsList, so
                // optimizeParamsCache can select it again without a search.
                S.InternalIndex = i;
                paramsCache.Add(S);
            }

            paramsCacheUpdated = true;
            // Selection is reset to section 0 after the rebuild.
            ll.ParamsList.Selected = 0;
        }

        protected internal void optimizeParamsCache(int _idx)
        {
            optimizeParamsCache(_idx, false);
        }

        /// <summary>
        /// Makes cache entry _idx the selected section. With _lru, a hit past the first slot is
        /// moved to the end of the cache. A negative index means no hit and is ignored.
        /// </summary>
        protected internal void optimizeParamsCache(int _idx, bool _lru)
        {
            DRAROVEL_Layer ll = this;

            if (_idx < 0)
                return;

            DRAROVEL_ParamsSection S = paramsCache[_idx];

            // Nothing is done when the section is already selected, which also skips the LRU
            // reorder.
            if (ll.ParamsList[ll.ParamsList.Selected] == S)
                return;

            if (_lru)
            {
                if (_idx > 0)
                {
                    paramsCache.RemoveAt(_idx);
                    paramsCache.Add(S);
                }
            }

            ll.ParamsList.Selected = S.InternalIndex;
        }


        /// <summary>
        /// Maps an extent through the layer transform by transforming its four corners and taking
        /// their bounding box. A transform can rotate or shear, so converting only the min and max
        /// corners would cut off parts of the area.
        /// </summary>
        protected internal DRAROVEL_Extent transformExtent(bool _forward,DRAROVEL_Extent _extent)
        {
            DRAROVEL_Layer ll = this;

            DRAROVEL_Point3D p;
            DRAROVEL_Extent result;

            if ((ll.Transform != null) && (ll.Transform.Active))
            {
                // The start values are ±1.7e308, so the first corner always replaces them.
                result.XMin = 1.7e+308;
                result.YMin = 1.7e+308;
                result.XMax = -1.7e+308;
                result.YMax = -1.7e+308;

                p = __Global.GisPoint3D(_extent.XMin, _extent.YMin, 0 );
                if (_forward)
                    ll.Transform.Transform3D_Ref(ref p);
                else
                    ll.Transform.Untransform3D_Ref(ref p);
                result.XMin = LorlaRel.RTL.__Global.Min(result.XMin, p.X);
                result.YMin = LorlaRel.RTL.__Global.Min(result.YMin, p.Y);
                result.XMax = LorlaRel.RTL.__Global.Max(result.XMax, p.X);
                result.YMax = LorlaRel.RTL.__Global.Max(result.YMax, p.Y);

                p = __Global.GisPoint3D(_extent.XMin, _extent.YMax, 0 );
                if (_forward)
                    ll.Transform.Transform3D_Ref(ref p);
                else
                    ll.Transform.Untransform3D_Ref(ref p);
                result.XMin = LorlaRel.RTL.__Global.Min(result.XMin, p.X);
                result.YMin = LorlaRel.RTL.__Global.Min(result.YMin, p.Y);
                result.XMax = LorlaRel.RTL.__Global.Max(result.XMax, p.X);
                result.YMax = LorlaRel.RTL.__Global.Max(result.YMax, p.Y);

                p = __Global.GisPoint3D(_extent.XMax, _extent.YMax, 0 );
                if (_forward)
                    ll.Transform.Transform3D_Ref(ref p);
                else
                    ll.Transform.Untransform3D_Ref(ref p);
                result.XMin = LorlaRel.RTL.__Global.Min(result.XMin, p.X);
                result.YMin = LorlaRel.RTL.__Global.Min(result.YMin, p.Y);
                result.XMax = LorlaRel.RTL.__Global.Max(result.XMax, p.X);
                result.YMax = LorlaRel.RTL.__Global.Max(result.YMax, p.Y);

                p = __Global.GisPoint3D(_extent.XMax, _extent.YMin, 0 );
                if (_forward)
                    FTransform.Transform3D_Ref(ref p);
                else
                    FTransform.Untransform3D_Ref(ref p);
                result.XMin = LorlaRel.RTL.__Global.Min(result.XMin, p.X);
                result.YMin = LorlaRel.RTL.__Global.Min(result.YMin, p.Y);
                result.XMax = LorlaRel.RTL.__Global.Max(result.XMax, p.X);
                result.YMax = LorlaRel.RTL.__Global.Max(result.YMax, p.Y);
            }
            else
                result = _extent;

            return result;
        }

        protected internal void lockThread()
        {
            this.FSemaphore.Enter();
        }

        protected internal void unlockThread()
        {
            FSemaphore.Leave();
        }
        #endregion

        #region public

        #region properties

        /// <summary>
        ///   Path for the main layer file.
        /// </summary>
        public String Path
        {
            get
            {
                return fget_Path();
            }
            set
            {
                fset_Path(value);
            }
        }

        /// <summary>
        ///   Name of the base driver.
        /// </summary>
        public string Driver { get { return FDriver; } }

        /// <summary>
        ///   Full path including driver info.
        /// </summary>
        public string PathWithDriver { get { return fget_PathWithDriver(); } }

        /// <summary>
        ///   Layer statistics object (read only)
        /// </summary>
        public DRAROVEL_StatisticsAbstract Statistics
        {
            get
            {
                return FStatistics;
            }

            set
            {
                // It is intentional that only associated statistics object
                // can be set.
                // All other approaches are blocked!
                fset_Statistics(value);
            }
        }

        /// <summary>
        ///   Stream for the main layer file.
        /// </summary>
        public Stream Stream
        {
            get
            {
                return fget_Stream();
            }
            set
            {
                fset_Stream(value);
            }
        }

        /// <summary>
        ///   String with alternate name of layer visualized in Legend.
        /// </summary>
        public String Caption
        {
            get
            {
                return fget_Caption();
            }
            set
            {
                fset_Caption(value);
            }
        }

        /// <summary>
        ///   Associated integer variable.
        /// </summary>
        public int Tag
        {
            get
            {
                return fget_Tag();
            }
            set
            {
                fset_Tag(value);
            }
        }

        /// <summary>
        ///   Associated object variable.
        /// </summary>
        public Object TagPointer
        {
            get
            {
                return fget_TagPointer();
            }
            set
            {
                fset_TagPointer(value);
            }
        }

        /// <summary>
        ///   Internal use only. Associated object variable.
        /// </summary>
        public int TagInternal
        {
            get
            {
                return fget_TagInternal();
            }
            set
            {
                fset_TagInternal(value);
            }
        }

        /// <summary>
        ///   Associated object variable with object life span control.
        /// </summary>
        public Object UserObject
        {
            get
            {
                return fget_UserObject();
            }
            set
            {
                fset_UserObject(value);
            } // UserObject set
        } // UserObject

        /// <summary>
        ///   Set or get layer 3D mode.
        /// </summary>
        public DRAROVEL_3DLayerType Layer3D
        {
            get
            {
                return View3D.Mode;
            }
            set
            {
                View3D.Mode = value;
            }
        }
        #endregion

        #region override

        /// <summary>
        /// Each sublayer is freed individually before the list that holds them.
        /// </summary>
        protected internal override void doDestroy()
        {
            int i;
            DRAROVEL_Layer l;
            object obj;

            obj = FConfigFile;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FConfigFile = obj as DRAROVEL_Config;

            obj = FParamsList;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            this.FParamsList = obj as DRAROVEL_ParamsList;

            obj = FCustomData;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            this.FCustomData = obj as TStringList;

            obj = paramsCache;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            paramsCache = obj as TList<DRAROVEL_ParamsSection>;


            if (FSubLayers != null)
            {
                for (i = 0; i <= FSubLayers.Count - 1; i++)
                {
                    l = FSubLayers[i] as DRAROVEL_Layer;
                    obj = l;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            }

            obj = FSubLayers;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FSubLayers = obj as TObjectList<DRAROVEL_LayerAbstract>;

            obj = FUserObject;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FUserObject = obj;

            obj = FTransform;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FTransform = obj as DRAROVEL_Transform;

            obj = FStatistics;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FStatistics = obj as DRAROVEL_StatisticsAbstract;

            obj = FSemaphore;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            FSemaphore = obj as TCriticalSection;

            base.doDestroy();
        }
        #endregion
        #region public Methods

        /// <summary>
        ///   Create class instance.
        /// </summary>
        public DRAROVEL_Layer()
        {

            TagPointer = null;

            FIsLocked = false;
            FIsPrepared = false;
            FIsOpened = false;

            FHideFromLegend = false;

             FSubType = default(int);

            FComments = "";


            FMultiUserMode = DRAROVEL_MultiUser.Default;

            FActive = true;

            FUseConfig = true;

            FBasemap = false;
            FBasemapDraw = false;
            FTiledDrawMode = DRAROVEL_LayerTiledMode.None;

            FCachedPaint = true;

            FTransparency = 100;

            FAddition = 0;

            FDormantMode = DRAROVEL_LayerDormantMode.Standard;

            FExtent = __Global.GisNoWorld();
            FExtent3D = __Global.GisNoWorld3D();

            FUserObject = null;

            // Assigning CodePage through the setter sets mustSaveCP. It is cleared again below.
            CodePage = 0;
            FCodePageForced = 0;
            FCS = __Global.CSUnknownCoordinateSystem();

            // A fixed start date marks a layer whose age was never set by setUp.
            FAge = LorlaRel.RTL.__Global.EncodeDateTime(1899, 12, 30, 23, 59, 59, 99);

            FParamsList = new DRAROVEL_ParamsList();
            FCustomData = new TStringList();
            FParamsList.Layer = this;

            paramsCache = new TList<DRAROVEL_ParamsSection>();

            paramsCacheUpdated = false;
            forceCachedMode = false;

            inDraw             = false;
            FIsModified        = false;
            FIsReadOnly        = false;
            FTransform         = null;
            FMaxTileSize       = LorlaRel.RTL.__Global.Point(Int32.MaxValue, Int32.MaxValue);

            // isMode true allows a later fset_View3DMode call to set the mode.
            View3D.isMode = true; // do not reset Mode

            View3D.Mode = DRAROVEL_3DLayerType.Off;

            lastProgress = (long)LorlaRel.RTL.__Global.GetTickCount();

            FStatistics = DRAROVEL_StatisticsFactory.CreateStatistics(this);
            FSemaphore = new TCriticalSection();

            mustSaveCS = false;
            mustSaveCP = false;

            // default behaviour for all vector layers
            FSupportsAutoStyle = true;

            // default behaviour for all layer
            FSupportsTiledPaint = true;
        }

        /// <summary>
        ///   <para>
        ///     Apply AutoStyle to vector layer if it is enabled in a class
        ///     Viewer as well in the layer itself.
        ///   </para>
        /// </summary>
        public virtual bool ApplyAutoStyle()
        {
            return ApplyAutoStyle(false);
        }

        /// <summary>
        ///   <para>
        ///     Apply AutoStyle to vector layer if it is enabled in a class
        ///     Viewer or if it is forced by a parameter.
        ///   </para>
        /// </summary>
        /// <param name="_forceAutoStyle">
        ///   if true then AutoStyle is forced regardless of Viewer settings
        /// </param>
        public virtual Boolean ApplyAutoStyle(Boolean _forceAutoStyle)
        {
            bool lbDone;

            // Without forcing, AutoStyle is skipped when the user already changed the params.
            if (_forceAutoStyle)
                lbDone = SupportsAutoStyle;
            else
                lbDone = SupportsAutoStyle && !ParamsList.IsModified();

            if (lbDone)
                doApplyAutoStyle();

            return lbDone;
        }

        /// <summary>
        ///   <para>
        ///     Compute 64-bit hash value for detecting changes of the
        ///     drawing optimization concept. Used internally by the smart
        ///     cached mode. It is unusable if Name or Params are not applied.
        ///     Used only by special circumstances and advanced users.
        ///   </para>
        /// </summary>
        /// <returns>
        ///   hash value
        /// </returns>
        public Int64 ChangeHash()
        {
            DRAROVEL_Layer ll = this;

            String s;
            int    i;

            if (FBasemapDraw)
               return lastChangeHash;

            // The hash covers the name, caption, params serial, active and collapsed flags, plus
            // the sublayer hashes. While BasemapDraw is set, the last hash is returned unchanged.
            s = ll.Name     + ":" +
                ll.Caption  + ":" +
                LorlaRel.RTL.__Global.IntToStr(ll.ParamsList.Serial)    + ":" +
                LorlaRel.RTL.__Global.IntToStr(ll.Active?1:0)    + ":" +
                LorlaRel.RTL.__Global.IntToStr(ll.Collapsed?1:0) ;
            if (ll.SubLayers != null)
            {
                for (i = 0; i <= ll.SubLayers.Count - 1; i++)
                {
                    s  = s + ":" + LorlaRel.RTL.__Global.IntToStr((ll.SubLayers[i] as DRAROVEL_Layer).ChangeHash());
                }
            }

            Int64 hash = LorlaRel.RTL.__Global.StringHash(s);

            lastChangeHash = hash;

            return hash;
        }

        /// <summary>
        ///   <para>
        ///     Prepare a layer. Called internally by Viewer. Do not use it.
        ///   </para>
        /// </summary>
        public virtual void Prepare()
        {
            DRAROVEL_Layer ll = this;

            // Runs once per layer and is reset by ReOpen. The viewer stays locked for the whole
            // setup, and the finally block always unlocks it.
            if (FIsPrepared)
                return;

            if (ll.Viewer != null)
                ll.Viewer.Ref.Lock();

            try
            {
                ll.Path = __Global.GetPathAbsolute("", ll.Path);

                // Without an explicit config name, the layer path is used as the base name.
                if (LorlaRel.RTL.__Global.IsStringEmpty(FConfigName))
                    FConfigName = ll.Path;

                if (ll.UseConfig)
                    ll.ConfigName = FConfigName;

                this.ReadConfig();

                if (ll.ConfigFile != null)
                {
                    (ll.ConfigFile as DRAROVEL_Config).SetLayer(this);
                    (ll.ConfigFile as DRAROVEL_Config).SetSection(0);
                    this.applyConfigProjection(ll.ConfigFile);
                }

                // Projection from the project file is applied after the one from the layer config,
                // so the project wins.
                if (ll.Viewer != null)
                    if ( ( ll.Viewer.Ref.ProjectFile != null ) && (ll.IsPersistent) )
                    {
                        (ll.Viewer.Ref.ProjectFile as DRAROVEL_Config).SetLayer(this);
                        (ll.Viewer.Ref.ProjectFile as DRAROVEL_Config).SetSection(0);
                        this.applyConfigProjection(ll.Viewer.Ref.ProjectFile);
                    }

                // A layer that is not exportable is always read-only.
                if ((2 & FSubType) == 0)
                    FIsReadOnly = true;

                FIsModified = false;
                FIsPrepared = true;
            }
            finally
            {
                if (ll.Viewer != null)
                    ll.Viewer.Ref.Unlock();
            }
        }

        /// <summary>
        ///   <para>
        ///     Prepare Params to aquire for drawing cache. Called internally.
        ///   </para>
        /// </summary>
        public void PrepareParams()
        {
            DRAROVEL_Layer ll = this;
            ll.prepareParamsCache();
        }

        /// <summary>
        ///   <para>
        ///     Open a layer. Called internally by Viewer.
        ///   </para>
        /// </summary>
        public virtual void Open()
        {
            // The lock comes before the FIsOpened check, so the finally block unlocks on the early
            // return too.
            if (this.Viewer != null)
                this.Viewer.Ref.Lock();

            try
            {
                if (FIsOpened)
                    return;

                // A layer with unsaved modifications is not re-prepared, because that would reload
                // its config.
                if (!FIsModified)
                    Prepare();

                FIsOpened = true;
                // The EPSG and forced code page are saved before setUp, which may reload the
                // config and overwrite them. They are restored afterwards, and the save flags are
                // cleared when nothing differs.
                int epsg1 = this.CS.EPSG;
                int cp1 = FCodePageForced;

                setUp();
                setUp2();
                setUp3();

                if ((cp1 != 0) && (this.CodePage != cp1))
                    this.CodePage = cp1;
                else
                   mustSaveCP = false;

                if ((epsg1 != 0) && (this.CS.EPSG != epsg1))
                    this.SetCSByEPSG(epsg1);
                else
                    mustSaveCS = false;

                // Coordinates beyond 1E+100 or min greater than max in a non-NoWorld extent raise
                // an error naming the layer.
                if ( !__Global.GisIsNoWorld( this.Extent ) )
                    if ((Math.Abs(this.Extent.XMin) > 1E+100) ||
                        (Math.Abs(this.Extent.XMax) > 1E+100) ||
                        (Math.Abs(this.Extent.YMin) > 1E+100) ||
                        (Math.Abs(this.Extent.YMax) > 1E+100) ||
                        (this.Extent.XMin > this.Extent.XMax) ||
                        (this.Extent.YMin > this.Extent.YMax)
                       )
                        throw new EGIS_Exception( __Global._rsrc(__Global.GIS_RS_ERR_LAYERBADEXTENT),
                                                  this.Name, 0 );

                if ( (this.Extent.XMin > this.Extent.XMax) || (this.Extent.YMin > this.Extent.YMax) )
                    RecalcExtent();

                // The .trn transform is loaded before RecalcProjectedExtent, because the projected
                // extent passes through the transform.
                if ( !__Global.IsEmbeddedSQLPath(this.Path) && __Global.SafeFileExists(this.Path + ".trn") )
                    this.Transform = __Global.GisTransformFactory(this.Path + ".trn");

                RecalcProjectedExtent();

                // A .prj file overrides any CS set earlier, and the CS setter recalculates the
                // viewer extent.
                if ( !__Global.IsEmbeddedSQLPath(this.Path) && __Global.SafeFileExists(this.Path + ".prj") )
                    this.SetCSByWKTFile(this.Path + ".prj");

                FIsModified = false;
            }
            finally
            {
                if ( this.Viewer != null )
                    this.Viewer.Ref.Unlock();
            }
        }

        /// <summary>
        ///   <para>
        ///     Reopen layer.
        ///   </para>
        /// </summary>
        public virtual void ReOpen()
        {
            // Unsaved data is discarded and the prepare and open flags are cleared, so Open runs
            // the whole setup again.
            this.RevertAll();

            this.ParamsList.ResetSerial() ;
            this.FIsPrepared = false;
            this.FIsOpened   = false;

            this.Open();
        }

        /// <summary>
        ///   <para>
        ///     Make hourglass progress.
        ///   </para>
        /// </summary>
        /// <returns>
        ///   true if hourglass needs to be updated
        /// </returns>
        public bool HourglassShake()
        {
            DRAROVEL_Layer ll = this;
            long now = (long)LorlaRel.RTL.__Global.GetTickCount();
            bool result;

            // Viewer updates are throttled to at most one every 200 ms. Calls in between return
            // false.
            if ( (ll.Viewer != null) && (now > lastProgress + 200))
            {
                result = ll.Viewer.Ref.HourglassShake();
                lastProgress = now;
            }
            else
                result = false;

            return result;
        }

        /// <summary>
        ///   <para>
        ///     Move layer in parent list. If next position is
        ///     invisible then move will be canceled.
        ///   </para>
        /// </summary>
        /// <param name="_step">
        ///   positive - move up, negaive - move down
        /// </param>
        public virtual void Move(int _step)
        {
            DRAROVEL_Layer ll = this;

            ll.ZOrder = ll.ZOrder + _step;
        }

        /// <summary>
        ///   <para>
        ///     Move layer in parent list.
        ///   </para>
        /// </summary>
        /// <param name="_step">
        ///   positive - move up, negaive - move down
        /// </param>
        public virtual void MoveEx(int _step)
        {
            DRAROVEL_Layer ll = this;

            ll.ZOrderEx = ll.ZOrderEx + _step;
        }

        /// <summary>
        ///   <para>
        ///     Read all configurations, internal check.
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void ReadConfig()
        {
            int i;
            DRAROVEL_Layer ll = this;
            var pcnf = ll.ParamsList;

            // The params are cleared first. The layer config is then applied, and the project file
            // after it so its values take precedence. Sublayers get their sections from the same
            // file.
            pcnf.Clear();

            if (ll.ConfigFile != null)
            {
                var cfg = ll.ConfigFile as DRAROVEL_Config;

                cfg.SetLayer(this);
                cfg.SetSection(0);
                this.applyConfigOptions(ll.ConfigFile);
                pcnf.LoadFromConfig(ll.ConfigFile);

                if (ll.SubLayers != null)
                    for (i = 0; i <= ll.SubLayers.Count - 1; i++)
                    {
                        cfg.SetSubLayer(ll.SubLayers[i]);
                        cfg.SetSubSection(0);
                        (ll.SubLayers[i] as DRAROVEL_Layer).applyConfigOptions(ll.ConfigFile);
                        (ll.SubLayers[i] as DRAROVEL_Layer).ParamsList.LoadFromConfig(ll.ConfigFile, true);
                    }
            }

            if (ll.Viewer == null)
                return;

            if (ll.Viewer.Ref.ProjectFile == null)
                return;

            { var cfg = ll.Viewer.Ref.ProjectFile as DRAROVEL_Config;

                cfg.SetLayer(this);
                // Project settings are applied only when the project has a section for this layer.
                if (cfg.SetSection(0))
                {
                    this.applyConfigOptions(ll.Viewer.Ref.ProjectFile);
                    pcnf.LoadFromConfig(ll.Viewer.Ref.ProjectFile);
                    this.readProjectSubLayersConfig(this);
                }
            }

            ll.Viewer.Ref.InvalidateWholeMap();
        }

        /// <summary>
        ///   <para>
        ///     Reading param form configuration, internal check.
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual String ReadConfigParam(String _name)
        {
            DRAROVEL_Layer ll = this;
            String result = "";

            // The layer config takes priority. The project file is read only when the layer has no
            // config, and "" is returned when neither exists.
            if (ll.ConfigFile != null)
            {
                var cfg = ll.ConfigFile as DRAROVEL_Config;

                cfg.SetLayer(this);
                cfg.SetSection(0);
                result = cfg.ReadString(_name, "");
            }
            else
            {
                if (ll.Viewer == null)
                    return result;
                if (ll.Viewer.Ref.ProjectFile == null)
                    return result;

                var cfg = ll.Viewer.Ref.ProjectFile as DRAROVEL_Config;
                cfg.SetLayer(this);
                cfg.SetSection(0);
                result = cfg.ReadString(_name, "");
            }

            return result;
        }

        /// <summary>
        ///   <para>
        ///     Reread configuration, internal check.
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void RereadConfig()
        {
            DRAROVEL_Layer ll = this;

            if (ll.ConfigFile == null)
                return;

            (ll.ConfigFile as DRAROVEL_Config).Reread();

            // Defaults are restored before the reread, so keys removed from the file do not keep
            // their old values.
            ll.ParamsList.ClearAndSetDefaults();
            ReadConfig();
        }

        /// <summary>
        ///   <para>
        ///     Write configuration (normaly ini file), internal check.
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void WriteConfig()
        {
            DRAROVEL_Config config;
            bool do_normal;

            // write config changes to project if it is in use
            DRAROVEL_Layer ll = this;
            // Writes to the layer's own file only if that file exists and UseConfig is set.
            // Otherwise the settings go to the viewer's project file, if there is one.
            if (ll.ConfigFile != null)
                do_normal = __Global.SafeFileExists((ll.ConfigFile as DRAROVEL_Config).FileName) && (ll.UseConfig);
            else
                do_normal = false;

            if (!do_normal)
            {
                if (ll.Viewer == null)
                    return;
                if (ll.Viewer.Ref.ProjectFile == null)
                    return;

                writeProjectLayerConfig(ll.Viewer.Ref.ProjectFile as DRAROVEL_Config);
            }
            else
                if (ll.ConfigFile != null)
                {
                    // An .ini config is upgraded only when the metadata switch is on and any
                    // project in use is a .ttkproject. The upgrade writes a .ttkstyle next to the
                    // .ini, renames the old file to .ini.old and switches to the new config.
                    bool upgrade = __Global.GisMetadataAsBoolean("DRAROVEL_Viewer.UpgradeProject", false) &&
                                   ((LorlaRel.RTL.__Global.CompareText(__Global.GetFileExt(
                                        (ll.ConfigFile as DRAROVEL_Config).FileName), ".ini") == 0));

                    if (ll.Viewer != null) // Viewer is not mandatory when a layer is troubleshooted from Memstring
                        if (ll.Viewer.Ref.ProjectFile != null)
                            upgrade = upgrade && (LorlaRel.RTL.__Global.
                                                  CompareText(__Global.GetFileExt(
                                                                (ll.Viewer.Ref.ProjectFile as DRAROVEL_Config).FileName),
                                                  ".ttkproject") == 0);
                    if (upgrade)
                    {
                        config = DRAROVEL_ConfigFactory.CreateConfig(null,
                            __Global.GetPathNoExt((ll.ConfigFile as DRAROVEL_Config).FileName) + ".ttkstyle");
                        try
                        {
                            writeLayerConfig(config);
                            config.Save();

                        }
                        finally
                        {
                        // A failed rename is ignored, so the new .ttkstyle is still adopted.
                        try
                        {
                                LorlaRel.RTL.__Global.RenameFile((ll.ConfigFile as DRAROVEL_Config).FileName,
                                  (ll.ConfigFile as DRAROVEL_Config).FileName + ".old");
                        } catch (Exception) {}

                            object obj = FConfigFile;
                            LorlaRel.RTL.__Global.FreeObject(ref obj);
                            FConfigFile = obj as DRAROVEL_Config;
                            FConfigFile = config;
                        }
                    }
                    else
                        writeLayerConfig(ll.ConfigFile as DRAROVEL_Config);
                }
        }

        /// <summary>
        ///   <para>
        ///     Drawing procedure. Called internally by DRAROVEL_Viewer. Do not use it.
        ///   </para>
        /// </summary>
        public bool Paint()
        {
            // A PaintLayerEvent handler replaces the built-in Draw, and true is then returned.
            // InPaint is true only during this call.
            DRAROVEL_Layer ll = this;

            FInPaint = true;

            try
            {
                if (FOnPaintLayer != null)
                {
                     FOnPaintLayer( ll.Viewer.Ref as Object,
                                    new DRAROVEL_LayerEventArgs(this) );

                    return true;
                }
                else
                {
                    bool result = Draw();

                    return result;
                }

            }
            finally
            {
                FInPaint = false;
            }
        }

        /// <summary>
        ///   <para>
        ///     Drawing procedure. Called internally by Paint. Old name - depraceted.
        ///   </para>
        ///   <para>
        ///     Do not use it.
        ///   </para>
        /// </summary>
        public virtual bool Draw()
        {
             // Drawing holds the layer's critical section and resets the projection cache, so each
             // draw uses the current viewer CS and rotation.
             DRAROVEL_Layer ll = this;
             ll.lockThread();

            try
            {
                ll.resetMustReproject();

                return DrawEx(drawExtentEx());
            }
            finally
            {
                ll.unlockThread();
            }
        }

        /// <summary>
        ///   <para>
        ///     Drawing procedure for selected shapes. Called internally by
        ///     DRAROVEL_Viewer.
        ///   </para>
        ///   <para>
        ///     Do not use it.
        ///   </para>
        /// </summary>
        public virtual bool DrawSelected()
        {
            DRAROVEL_Layer ll = this;

            {
                ll.lockThread();

                try
                {
                    ll.resetMustReproject();

                    return DrawSelectedEx(drawExtentEx());
                }
                finally
                {
                    ll.unlockThread();
                }
            }
        }

        /// <summary>
        ///   <para>
        ///     Drawing procedure for specified area. Called internally by
        ///     DRAROVEL_Viewer. Old name of the function - deprecated. Do not use it.
        ///   </para>
        /// </summary>
        /// <param name="_extent">
        ///   area to be redrawn
        /// </param>
        /// <returns>
        ///   <para>
        ///     True if repaint is required.
        ///   </para>
        /// </returns>
        public virtual bool DrawEx(DRAROVEL_Extent _extent)
        {
            // The base class draws nothing and only reports whether the layer is visible in the
            // area.
            return IsVisible(_extent);
        }

        /// <summary>
        ///   <para>
        ///     Drawing procedure for specified area of selected shapes. Called
        ///     internally by DRAROVEL_Viewer.
        ///   </para>
        ///   <para>
        ///     Do not use it.
        ///   </para>
        /// </summary>
        /// <param name="_extent">
        ///   area to be redrawn
        /// </param>
        /// <returns>
        ///   <para>
        ///     True if repaint is required.
        ///   </para>
        /// </returns>
        public virtual bool DrawSelectedEx(DRAROVEL_Extent _extent)
        {
            bool result = false;
            return result;
        }

        /// <summary>
        ///   <para>
        ///     Draw graphic for selected control (flash effect).
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void DrawFlash()
        {
            DRAROVEL_Layer ll = this;

            ll.lockThread();

            try
            {
                ll.resetMustReproject();
            }
            finally
            {
                ll.unlockThread();
            }
        }

        /// <summary>
        ///   <para>
        ///     Reject all data modifications.
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void RevertAll()
        {
        }

        /// <summary>
        ///   <para>
        ///     Save all data. Invoked internally by DRAROVEL_Viewer.Save();
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void SaveData()
        {
            // does nothing - must be inherited
        }

        /// <summary>
        ///   <para>
        ///     Save all data. Invoked internally by DRAROVEL_Viewer.Save();
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void SaveAll()
        {
            DRAROVEL_Layer ll = this;

            // Config save errors are swallowed and the save mark is cleared, so the data save
            // below still runs.
            if (   ( ll.ConfigFile != null )
                && !LorlaRel.RTL.__Global.IsStringEmpty(ll.ConfigName)
                && ((ll.ConfigFile as DRAROVEL_Config).MustSave ))
                try
                {
                    (ll.ConfigFile as DRAROVEL_Config).Save();
                }
                catch (Exception) // ignore config problems
                { (ll.ConfigFile as DRAROVEL_Config).ClearSave(); }

            if ((ll.Transform != null) && (ll.Transform.Active))
                if (ll.Transform.MustSave())
                    ll.Transform.SaveToFile(ll.Path + ".trn");

            // Non-exportable layers always reach SaveData, even though MustSave is false for them.
            if (MustSave() || !ll.IsExportable)
                SaveData();
        }

        /// <summary>
        ///   <para>
        ///     Check if any data was modified. Old name - deprecated. Do not use.
        ///   </para>
        /// </summary>
        /// <returns>
        ///   <para>
        ///     True if data need saving.
        ///   </para>
        /// </returns>
        public virtual bool MustSave()
        {
            // Non-exportable and read-only layers never report changes. Otherwise any modified
            // sublayer, config or active transform makes the result true.
            var ll = this;
            int i;

            if (!ll.IsExportable)
                return false;

            if (ll.IsReadOnly)
                return false;

            bool Result = FIsModified;
            if (ll.SubLayers != null)
                for (i = 0; i <= ll.SubLayers.Count - 1; i++)
                {
                    Result = Result || (ll.SubLayers[i] as DRAROVEL_Layer).FIsModified;
                    if (Result) break;
                }

            if ((ll.ConfigFile != null) && (!LorlaRel.RTL.__Global.IsStringEmpty(ll.ConfigName)))
                Result = Result || ((ll.ConfigFile as DRAROVEL_Config).MustSave);

            if ((ll.Transform != null) && (ll.Transform.Active))
                Result = Result || ll.Transform.MustSave();

            return Result;
        }

        /// <summary>
        ///   <para>
        ///     Recalculate extent for the whole layer. Invoked internally.
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void RecalcExtent()
        {
            // does nothing - must be inherited
        }

        /// <summary>
        ///   <para>
        ///     Recalculate projected extent for a layer.
        ///   </para>
        /// </summary>
        public virtual void RecalcProjectedExtent()
        {
            DRAROVEL_Layer ll = this;

            DRAROVEL_Extent T;

            // Without a viewer or extent, the raw extent is copied and the cached keys are set to
            // -1, so the next real call recomputes.
            if ((ll.Viewer == null) || __Global.GisIsNoWorld(ll.Extent))
            {
                ll.ProjectedExtent = ll.Extent;
                FProjectedExtentViewerEPSG = -1;
                FProjectedExtentEPSG = -1;
                ll.resetMustReproject();
                return;
            }

            ll.resetMustReproject();
            T = ll.transformExtent(true, ll.Extent);

            if ((ll.Viewer != null) &&
                ( (ll.Viewer.Ref.CS.EPSG != 0) && (ll.CS.EPSG != 0) && (ll.Viewer.Ref.CS.EPSG != ll.CS.EPSG) ||
                (ll.Viewer.Ref.RotationAngle != 0) )
                )
            {
                // The cached projected extent is reused when the viewer CS, layer CS, rotation
                // angle, rotation point and base extent are all unchanged.
                if ( (FProjectedExtentViewerEPSG != ll.Viewer.Ref.CS.EPSG) ||
                    (FProjectedExtentEPSG != ll.CS.EPSG) ||
                    (FProjectedExtentRotationAngle != ll.Viewer.Ref.RotationAngle) ||
                    (!__Global.GisIsSamePoint(FProjectedExtentRotationPoint, ll.Viewer.Ref.RotationPoint)) ||
                    (!__Global.GisIsSameExtent(FProjectedExtentBase, ll.Extent))
                   )
                    ll.ProjectedExtent =
                           ll.Viewer.Ref.RotatedExtent(
                             ll.Viewer.Ref.CS.ExtentFromCS(ll.CS, T)
                           );
            }
            else
                ll.ProjectedExtent = T;

            // These values form the key that the check above compares against.
            FProjectedExtentViewerEPSG = ll.Viewer.Ref.CS.EPSG;
            FProjectedExtentEPSG       = ll.CS.EPSG;
            FProjectedExtentBase       = ll.Extent;

            FProjectedExtentRotationAngle = ll.Viewer.Ref.RotationAngle;
            FProjectedExtentRotationPoint = ll.Viewer.Ref.RotationPoint;
        }

        /// <summary>
        ///   <para>
        ///     Set lock flag for a layer. Invoked internally by the Viewer.
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void Lock()
        {
            this.FIsLocked = true;
        }

        /// <summary>
        ///   <para>
        ///     Set lock flag for a layer. Invoked internally by the Viewer.
        ///   </para>
        ///   <para>
        ///     Do not use.
        ///   </para>
        /// </summary>
        public virtual void Unlock()
        {
            DRAROVEL_Layer ll = this;

            // The viewer extent is recalculated while the flag is still set, and only then is the
            // layer unlocked. Extent changes made during the lock are caught up here.
            if (ll.Viewer != null)
                ll.Viewer.Ref.RecalcExtent();

            FIsLocked = false;
        }

       /// <summary>
       ///   <para>
       ///     Project point to CS system. Internal use only.
       ///   <para>
       ///     Do not use.
       ///   </para>
       ///   </para>
       /// </summary>
       /// <param name="_ptg">
       ///   point to project
       /// </param>
       public virtual void Project_Ref(ref DRAROVEL_Point _ptg)
       {
           DRAROVEL_Layer ll = this;

           // A result of -1 leaves the point untouched. In 2D the point is passed through
           // Project3D_Ref with Z and M set to 0.
           if (ll.MustReproject() < 0)
               return;

           DRAROVEL_Point3D p;
           p.X = _ptg.X;
           p.Y = _ptg.Y;
           p.Z = 0;
           p.M = 0;
           ll.Project3D_Ref(ref p);
           _ptg.X = p.X;
           _ptg.Y = p.Y;
       }

       /// <summary>
       ///   <para>
       ///     Unproject point to coordinate system of a layer. Internal use only.
       ///   </para>
       ///   <para>
       ///      Do not use.
       ///   </para>
       /// </summary>
       /// <param name="_ptg">
       ///   point to unproject
       /// </param>
       public virtual void Unproject_Ref(ref DRAROVEL_Point _ptg)
       {
           DRAROVEL_Layer ll = this;

           if (ll.MustReproject() < 0)
               return;

           DRAROVEL_Point3D p;
           p.X = _ptg.X;
           p.Y = _ptg.Y;
           p.Z = 0;
           p.M = 0;
           ll.Unproject3D_Ref(ref p);
           _ptg.X = p.X;
           _ptg.Y = p.Y;
       }

       /// <summary>
       ///   <para>
       ///     Project point to coordinate system of a viewer. Internal use only.
       ///   </para>
       ///   <para>
       ///     Do not use.
       ///   </para>
       /// </summary>
       /// <param name="_ptg">
       ///   point to project
       /// </param>
       public virtual void Project3D_Ref(ref DRAROVEL_Point3D _ptg)
       {
           // The order is layer transform, then CS conversion, then viewer rotation.
           // Unproject3D_Ref applies the exact reverse, so the two must be kept mirrored.
           DRAROVEL_Layer ll = this;

           if ((ll.Transform != null) && (ll.Transform.Active))
               ll.Transform.Transform3D_Ref(ref _ptg);
           if (ll.Viewer == null)
               return;

           // Only a result of 2 needs the conversion through WGS. A result of 1 still gets the
           // transform and the rotation.
           if (ll.MustReproject() == 2)
           {
               try
               {
                   // Any exception from the conversion is swallowed here.
                   ll.CS.ToWGS3D_Ref(ref _ptg);
                   drawViewerCS.FromWGS3D_Ref(ref _ptg);
               }
               catch (Exception) { }
           }

            // drawViewerRot and drawViewer are the values cached by the last MustReproject call,
            // not the live viewer state.
            if (drawViewerRot != 0)
                drawViewer.RotatedPoint3D_ref(ref _ptg);
        }

       /// <summary>
       ///   <para>
       ///     Unproject point to coordinate system of a layer. Internal use only.
       ///   </para>
       ///   <para>
       ///     Do not use.
       ///   </para>
       /// </summary>
       /// <param name="_ptg">
       ///   point to unproject
       /// </param>
       public virtual void Unproject3D_Ref(ref DRAROVEL_Point3D _ptg)
       {
          DRAROVEL_Layer ll = this;

          if (ll.Viewer == null)
              return;

          // MustReproject is called before drawViewerRot is read, so the cached rotation is fresh
          // even on the first call.
          int switcher = ll.MustReproject();

          // Rotation is removed first, because Project3D_Ref applies it last.
          if (drawViewerRot != 0)
             drawViewer.UnrotatedPoint3D_ref(ref _ptg);

          if (switcher == 2)
          {
              try
              {
                  drawViewerCS.ToWGS3D_Ref(ref _ptg);
                  ll.CS.FromWGS3D_Ref(ref _ptg);
              }
              catch (Exception) { }
          }

          if ( ( ll.Transform != null ) && ( ll.Transform.Active ) )
             ll.Transform.Untransform3D_Ref(ref  _ptg );
        }

       /// <summary>
       ///   <para>
       ///     Project point coordinates to coordinate system of a viewer.
       ///   </para>
       /// </summary>
       /// <param name="_ptg">
       ///   point to project
       /// </param>
       /// <returns>
       ///   Projected point
       /// </returns>
       public virtual DRAROVEL_Point Project(DRAROVEL_Point _ptg)
       {
           DRAROVEL_Layer ll = this;

           DRAROVEL_Point3D p3;
           DRAROVEL_Point   result;

           // The early return skips the 3D path entirely when nothing applies.
           if (ll.MustReproject() < 0)
           { result = _ptg; return result; }

           p3.X = _ptg.X;
           p3.Y = _ptg.Y;
           p3.Z = 0;
           p3.M = 0;
           Project3D_Ref(ref p3);
           result.X = p3.X;
           result.Y = p3.Y;
           return result;
       }

       /// <summary>
       ///   <para>
       ///     Project point coordinates to coordinate system of a viewer.
       ///   </para>
       /// </summary>
       /// <param name="_ptg">
       ///   point to project
       /// </param>
       /// <returns>
       ///   Projected point
       /// </returns>
       public virtual DRAROVEL_Point3D Project3D(DRAROVEL_Point3D _ptg)
       {
           DRAROVEL_Layer ll = this;

           DRAROVEL_Point3D p;
           DRAROVEL_Point3D result;



           if (ll.MustReproject() < 0)
           { result = _ptg; return result; }

           p = _ptg;
           Project3D_Ref(ref p);
           result = p;
           return result;
       }

       /// <summary>
       ///   <para>
       ///     Unproject point coordinates to coordinate system of a layer.
       ///   </para>
       /// </summary>
       /// <param name="_ptg">
       ///   point to be unprojected
       /// </param>
       /// <returns>
       ///   Unprojected point
       /// </returns>
       public virtual DRAROVEL_Point Unproject(DRAROVEL_Point _ptg)
       {
           DRAROVEL_Layer ll = this;

           DRAROVEL_Point3D p3;
           DRAROVEL_Point   result;

           if (ll.MustReproject() < 0)
           { result = _ptg; return result; }

           p3.X = _ptg.X;
           p3.Y = _ptg.Y;
           p3.Z = 0;
           p3.M = 0;
           Unproject3D_Ref(ref p3);
           result.X = p3.X;
           result.Y = p3.Y;
           return result;
       }

       /// <summary>
       ///   <para>
       ///     Unproject point coordinates to coordinate system of a layer.
       ///   </para>
       /// </summary>
       /// <param name="_ptg">
       ///   point to be unprojected
       /// </param>
       /// <returns>
       ///   Unprojected point
       /// </returns>
       public virtual DRAROVEL_Point3D Unproject3D(DRAROVEL_Point3D _ptg)
       {
           DRAROVEL_Layer ll = this;

           DRAROVEL_Point3D p;
           DRAROVEL_Point3D result;

           if (ll.MustReproject() < 0)
           { result = _ptg; return result; }

           p = _ptg;
           Unproject3D_Ref(ref p);
           result = p;
           return result;
       }

       /// <summary>
       ///   <para>
       ///     Project extent coordinates to coordinate system of a viewer.
       ///   </para>
       /// </summary>
       /// <param name="_extent">
       ///   extent to project
       /// </param>
       /// <returns>
       ///   projected extent
       /// </returns>
       public virtual DRAROVEL_Extent ProjectExtent(DRAROVEL_Extent _extent)
       {
           DRAROVEL_Layer ll = this;

           DRAROVEL_Extent result = ll.transformExtent(true, _extent);

           if (ll.Viewer == null)
               return result ;

           result = ll.CS.ExtentToCS(ll.Viewer.Ref.CS,result);
           // This uses the rotation cached by MustReproject, so it can lag until the next reset.
           if (drawViewerRot != 0)
               result = ll.Viewer.Ref.RotatedExtent(result);

           return result;
       }

       /// <summary>
       ///   <para>
       ///     Unproject extent coordinates to coordinate system of a layer.
       ///   </para>
       /// </summary>
       /// <param name="_extent">
       ///   extent to unproject
       /// </param>
       /// <returns>
       ///   unprojected extent
       /// </returns>
       public virtual DRAROVEL_Extent UnprojectExtent(DRAROVEL_Extent _extent)
       {
           // This is the reverse of ProjectExtent: unrotate, then convert the CS, then undo the
           // transform.
           DRAROVEL_Layer ll = this;

           DRAROVEL_Extent result = _extent;

           if (ll.Viewer != null)
           {
               if (drawViewerRot != 0)
                   result = ll.Viewer.Ref.UnrotatedExtent(_extent);

               if (ll.Viewer != null)
                   result = ll.CS.ExtentFromCS(ll.Viewer.Ref.CS, result);
           }

           // The transform is undone even when there is no viewer.
           result = ll.transformExtent(false, result);

           return result;
       }

       /// <summary>
       ///  <para>
       ///    Reset the ALIVE time. Internal use only.
       ///  </para>
       /// </summary>
       public virtual void Alive()
       {
       }

       /// <summary>
       ///  <para>
       ///    Get the heap increment caused by preparing for the Dormant mode.
       ///    Internally by the Viewer. Do not use.
       ///  </para>
       /// </summary>
       /// <returns>
       ///   Memory delta in bytes
       /// </returns>
       public virtual int DormantGain()
       {
           int result = 0;
           return result;
       }

       /// <summary>
       ///   <para>
       ///     Call Dormant mode. Internally by the Viewer. Do not use.
       ///   </para>
       /// </summary>
       public virtual void Dormant()
       {
       }

       /// <summary>
       ///   <para>
       ///     Try to open a file. Internal use only.
       ///   </para>
       /// </summary>
       /// <param name="_path">
       ///   path of a file to be checked
       /// </param>
       /// <param name="_new_path">
       ///   path of a file to be altered
       /// </param>
       /// <returns>
       ///   If true then open should be continued. If false then new path
       ///     should be used in execution of the DRAROVEL_LayerAbstract.Open.
       /// </returns>
       public virtual bool PreRecognize(String _path, ref String _new_path)
       {
           bool result = true;
           _new_path = "";
           return result;
       }

       /// <summary>
       ///   <para>
       ///     Set CS (and 3D if present) based on WKT string.
       ///   </para>
       /// </summary>
       /// <param name="_wkt">
       ///   WKT string
       /// </param>
       public virtual void SetCSByWKT(string _wkt)
       {
           DRAROVEL_Layer ll = this;

           String s = LorlaRel.RTL.__Global.Trim(_wkt);

           if (LorlaRel.RTL.__Global.IsStringEmpty(s))
               ll.CS = null;
           else
               ll.CS = DRAROVEL_CSFactory.ByWKT(s);
       }

       /// <summary>
       ///   <para>
       ///     Set CS based on a EPSG.
       ///   </para>
       /// </summary>
       /// <param name="_epsg">
       ///   EPSG to be set
       /// </param>
       public virtual void SetCSByEPSG(int _epsg)
       {
           DRAROVEL_Layer ll = this;

           if (_epsg <= 0)
               ll.CS = null;
           else
               ll.CS = DRAROVEL_CSFactory.ByEPSG(_epsg);
       }

       /// <summary>
       ///   <para>
       ///     Set CS (and 3D if present) based on file with WKT string.
       ///   </para>
       /// </summary>
       /// <param name="_path">
       ///   path string
       /// </param>
       public virtual void SetCSByWKTFile(string _path)
       {
           DRAROVEL_Layer ll = this;

           if (__Global.SafeFileExists(_path))
               ll.CS = DRAROVEL_CSFactory.ByWKTFile(_path);
       }

       /// <summary>
       ///   <para>
       ///     Return parent layer of a given layer (one step higher).
       ///   </para>
       /// </summary>
       /// <returns>
       ///   Parent layer
       /// </returns>
       public DRAROVEL_Layer RootLayer()
       {
           // Follows ParentLayer to the top. A layer without a parent returns itself.
           DRAROVEL_Layer result = this;

           for (; result.ParentLayer != null; result = result.ParentLayer) ;
           return result;
       }

       /// <summary>
       ///   <para>
       ///     Execute an callback function on all sublayers. Callback function
       ///     should be of DRAROVEL_LayerEnumeratorFunction type.
        ///</para>
        ///<para>
        ///  Function definition
        ///</para>
        ///<para>
        ///  DRAROVEL_ForEachLayerEvent = procedure ( &lt;i&gt;ALayer&lt;/i&gt; : DRAROVEL_Layer;
        ///                                       var &lt;i&gt;&nbsp;Abort&nbsp;&lt;/i&gt; : Boolean ) of object ;
       ///   </para>
       /// </summary>
       /// <param name="_callback">
       ///   enumerator procedure to be called
       /// </param>
       public void ForEachSubLayer(DRAROVEL_ForEachLayerEvent _callback)
       {
           // The callback runs on the layer itself before its sublayers and, for a project layer,
           // its items. Abort stops only the descent below the current layer, and siblings are
           // still visited.
           DRAROVEL_Layer ll = this;

           int i;

           if (_callback == null)
               return;

           bool abort = false;
           _callback(this, ref abort);
           if (abort)
               return;

           if (ll.SubLayers != null)
           {
               for (i = 0; i <= ll.SubLayers.Count - 1; i++)
               {
                   if (ll.SubLayers[i] is DRAROVEL_Layer)
                       (ll.SubLayers[i] as DRAROVEL_Layer).ForEachSubLayer(_callback);
               }
           }

           if (this is DRAROVEL_LayerProject)
           {
               for (i = 0; i <= (this as DRAROVEL_LayerProject).Items.Count - 1; i++)
               {
                   if ((this as DRAROVEL_LayerProject).Items[i] is DRAROVEL_Layer)
                       ((this as DRAROVEL_LayerProject).Items[i] as DRAROVEL_Layer).ForEachSubLayer(_callback);
               }
           }
       }

        /// <summary>
        ///   <para>
        ///     Invokes BusyPrepare event.
        ///   <para>
        ///     Internal use only.
        ///   </para>
        ///   </para>
        /// </summary>
        /// <param name="_sender">
        ///   The sender of the event
        /// </param>
        /// <param name="_text">
        ///   message
        /// </param>
        public void RaiseBusyPrepare(Object _sender, String _text)
       {
           // The sender's viewer is preferred when the sender is another layer. This layer's
           // viewer is used only as a fallback. Busy handlers are called with position 0 and end
           // -1.
           DRAROVEL_Layer ll = this;

            DRAROVEL_Layer sndr;
            Boolean    seen = false;

           if (_sender is DRAROVEL_Layer )
                     sndr = _sender as DRAROVEL_Layer;
           else       sndr = null;

           if ( (sndr != null) && ( sndr != this ) )
               if (sndr.Viewer != null)
                 { sndr.Viewer.Ref.BusyPrepare(this, _text); seen = true; }

           if ((ll.Viewer != null) && (!seen))
               ll.Viewer.Ref.BusyPrepare(this, _text);

          if ( (sndr != null) && (sndr != this))
            sndr.RaiseBusyEvent(_sender, 0, -1);
          ll.RaiseBusyEvent(_sender, 0, -1);
       }

       /// <summary>
       ///   <para>
       ///     Invokes BusyRelease event.
       ///   <para>
       ///   <para>
       ///     Internal use only.
       ///   </para>
       ///   </para>
       /// </summary>
       /// <param name="_sender">
       ///   The sender of the event
       /// </param>
       public void RaiseBusyRelease(Object _sender)
       {
           // Handlers are called before the viewer is released, which is the reverse of
           // RaiseBusyPrepare.
           DRAROVEL_Layer ll = this;

           DRAROVEL_Layer sndr;
           Boolean    seen;

           seen = false;
           if (_sender is DRAROVEL_Layer)
                   sndr = _sender as DRAROVEL_Layer;
           else
                   sndr = null;

           if ((sndr != null) && (sndr != this))
                   sndr.RaiseBusyEvent(_sender, -1, -1);

           ll.RaiseBusyEvent(_sender, -1, -1);

           if ((sndr != null) && (sndr != this) && (sndr.Viewer != null))
           {
                   sndr.Viewer.Ref.BusyRelease(this);
                   seen = true;
           }

           if ((ll.Viewer != null) && (!seen))
                   ll.Viewer.Ref.BusyRelease(this);
       }

       /// <summary>
       ///   <para>
       ///     Invokes BusyRelease event.
       ///   <para>
       ///   <para>
       ///     Internal use only.
       ///   </para>
       ///   </para>
       /// </summary>
       /// <param name="_sender">
       ///   The sender of the event
       /// </param>
       /// <param name="_pos">
       ///   actual position; -1 if not valid
       /// </param>
       /// <param name="_end">
       ///   limit position; -1 if not valid
       /// </param>
       public Boolean RaiseBusyShake(Object _sender, Int64 _pos, Int64 _end)
       {
           // When a viewer handles the call, its abort result is returned. The layer handlers are
           // used only when there is no viewer.
           DRAROVEL_Layer ll = this;

            Boolean result = false;
            DRAROVEL_Layer sndr;
            Boolean seen = false;

           if (_sender is DRAROVEL_Layer )
                   sndr = _sender as DRAROVEL_Layer ;
           else sndr = null;

           if ((sndr != null) && (sndr != this) && (sndr.Viewer != null))
           {
                   sndr.Viewer.Ref.BusyShake(this, _pos, _end, ref result);
                   seen = true;
           }

           if ((ll.Viewer != null) && (!seen))
           {
                   ll.Viewer.Ref.BusyShake(this, _pos, _end, ref result);
                   seen = true;
           }

           if (seen)
                   return result;
           else
                   return ll.RaiseBusyEvent(_sender, _pos, _end);
       }

       /// <summary>
       ///   <para>
       ///     Invokes BusyEvent event.
       ///   </para>
       ///   <para>
       ///     Internal use only.
       ///   </para>
       /// </summary>
       /// <param name="_sender">
       ///   sender of the event
       /// </param>
       /// <param name="_pos">
       ///   actual position; -1 if not valid
       /// </param>
       /// <param name="_end">
       ///   limit position; -1 if not valid
       /// </param>
       public Boolean RaiseBusyEvent(Object _sender, Int64 _pos, Int64 _end)
       {
           // If both the sender's handler and this layer's handler run, the result is this layer's
           // abort flag.
           Boolean   result = false;
           DRAROVEL_Layer sndr;
           Boolean    abrt;
           DRAROVEL_BusyEventArgs fArgs;

           if (_sender is DRAROVEL_Layer )
                 sndr = _sender as DRAROVEL_Layer ;
           else  sndr = null;

           if ((sndr != null) && (sndr != this) && (sndr.FOnBusy != null))
           {
                   abrt = false;
                   fArgs = new DRAROVEL_BusyEventArgs(_pos, _end, abrt);
                   sndr.FOnBusy(_sender, fArgs);
                   result = fArgs.Abort;
           }

           if (FOnBusy != null)
           {
               abrt = false;
               fArgs = new DRAROVEL_BusyEventArgs(_pos, _end, abrt);
               FOnBusy(_sender, fArgs);
               result = fArgs.Abort;
           }

           return result;
       }

       /// <summary>
       ///   <para>
       ///     Get available sublayers. If none exists then empty list is
       ///     returned.
       ///   </para>
       /// </summary>
       /// <returns>
       ///   list of available sublayers
       /// </returns>
       public virtual TList<DRAROVEL_LayerInfo> GetAvailableLayers()
       {
           TList<DRAROVEL_LayerInfo> Result = new TList<DRAROVEL_LayerInfo>();
           return Result;
       }

       /// <summary>
       ///   <para>
       ///     Return sublayer of a specified name. Name can have dotted path.
       ///     If none layer exists then null is returned.
       ///   </para>
       ///   <para>
       ///     Sample code:
       ///   </para>
       ///   <para>
       ///     var sublayer1 : DRAROVEL_Layer ;
       ///   </para>
       ///   <para>
       ///     sublayer1 := GetSubLayer('&lt;i&gt;vmap1&lt;/i&gt;') as DRAROVEL_Layer ;
       ///   </para>
       ///   <para>
       ///     var sublayer2 : DRAROVEL_Layer ;
       ///   </para>
       ///   <para>
       ///     sublayer2 := GetSubLayer('&lt;i&gt;vmap1.sublayer1&lt;/i&gt;') as
       ///     DRAROVEL_Layer ;
       ///   </para>
       /// </summary>
       /// <param name="_name">
       ///   name of a layer to be returned
       /// </param>
       /// <returns>
       ///   Associated layer
       /// </returns>
       public DRAROVEL_LayerAbstract GetSubLayer(String _name)
       {
           // "a.b" looks up "a" case-insensitively, then "b" inside it. The first match wins, and
           // null is returned when nothing matches.
           DRAROVEL_Layer ll = this;

           Int32 p;
           String f, r;
           DRAROVEL_LayerAbstract result = null;

           // A layer without sublayers has nothing to search.
           if ((ll.SubLayers == null) || (ll.SubLayers.Count == 0))
               return result;

           p = LorlaRel.RTL.__Global.Pos(".", _name);
           if (p >= 0)
           {
               f = LorlaRel.RTL.__Global.Copy(_name, 0, p);
               r = LorlaRel.RTL.__Global.Copy(_name, p + 1, Int32.MaxValue);
           }
           else
           {
               f = _name;
               r = "";
           }

           foreach (DRAROVEL_LayerAbstract l in ll.SubLayers)
           {
               if (LorlaRel.RTL.__Global.CompareText((l as DRAROVEL_Layer).Name, f) == 0)
               {
                   if (LorlaRel.RTL.__Global.IsStringEmpty(r))
                       result = l;
                   else
                       result = (l as DRAROVEL_Layer).GetSubLayer(r);
                   break;
               }
           }
           return result;
       }

       /// <summary>
       ///   <para>
       ///     Invokes hit test event. Internal use only.
       ///   </para>
       /// </summary>
       /// <returns>
       ///   <para>
       ///     0 - no projection is required,
       ///     1 - projection for 3D is required,
       ///     2 - equal projection is required
       ///   </para>
       /// </returns>
       public int MustReproject()
       {
           // Classifies how points must be mapped and caches the answer in drawRecurseCount. -1
           // means nothing to do, 1 means only the transform or viewer rotation applies, and 2
           // means the layer and viewer coordinate systems differ. The viewer, its CS and its
           // rotation are captured only when the cache is 0. Viewer changes therefore take effect
           // only after resetMustReproject, which Draw, DrawSelected, DrawFlash and
           // RecalcProjectedExtent call.
           DRAROVEL_Layer ll = this;

             if (drawRecurseCount == 0)
             {
                 if (ll.Viewer != null)
                 {
                     drawViewer    = ll.Viewer.Ref;
                     drawViewerCS  = drawViewer.CS;
                     drawViewerRot = drawViewer.RotationAngle;
                 }
                 else
                 {
                     drawViewer    = null;
                     drawViewerCS  = null;
                     drawViewerRot = 0;
                 }

                 drawRecurseCount = -1;

                 if ((ll.Transform != null) && (ll.Transform.Active))
                        drawRecurseCount = 1;
                if (drawViewerRot != 0)
                   drawRecurseCount = 1;
                // An EPSG of 0 on either side is treated as unknown, and then no CS conversion is
                // done.
                if ( ( ll.Viewer != null ) &&
                     ( drawViewerCS.EPSG != 0 ) && ( ll.CS.EPSG != 0 ) &&
                     ( drawViewerCS.EPSG != ll.CS.EPSG) )
                     drawRecurseCount = 2;
             }
             return drawRecurseCount;
       }

       /// <summary>
       ///   <para>
       ///     Check if layer is a vector type.
       ///   </para>
       ///   <para>
       ///     Do not use.
       ///   </para>
       /// </summary>
       /// <returns>
       ///   <para>
       ///     true, if layer is vector
       ///   </para>
       /// </returns>
       public virtual bool IsVector()
       {
           return false;
       }

       /// <summary>
       ///   <para>
       ///     Check if layer is a vector 3D type.
       ///   </para>
       ///   <para>
       ///     Do not use.
       ///   </para>
       /// </summary>
       /// <returns>
       ///   <para>
       ///     true, if layer is vector 3D
       ///   </para>
       /// </returns>
       public virtual bool IsVector3D()
       {
           return false;
       }

       /// <summary>
       ///   <para>
       ///     Check if layer is a pixel type.
       ///   </para>
       ///   <para>
       ///     Do not use.
       ///   </para>
       /// </summary>
       /// <returns>
       ///   <para>
       ///     true, if layer is pixel
       ///   </para>
       /// </returns>
       public virtual bool IsPixel()
       {
           return false;
       }

       /// <summary>
       ///   <para>
       ///     Check if layer is a grid type.
       ///   </para>
       ///   <para>
       ///     Do not use.
       ///   </para>
       /// </summary>
       /// <returns>
       ///   <para>
       ///     true, if layer is grid
       ///   </para>
       /// </returns>
       public virtual bool IsGrid()
       {
           return false;
       }

       /// <summary>
       ///   <para>
       ///     Check if layer is visible in specified extent.
       ///   </para>
       ///   <para>
       ///     Do not use.
       ///   </para>
       /// </summary>
       /// <returns>
       ///   <para>
       ///     true, if layer is visible
       ///   </para>
       /// </returns>
       public Boolean IsVisible(DRAROVEL_Extent _extent)
       {
           DRAROVEL_Layer ll = this;
           int z;
           DRAROVEL_ParamsSection s;
           // An inactive layer, or one outside the extent, is invisible. Otherwise at least one
           // params section must be in range.
           Boolean Result = ll.Active && __Global.GisIsCommonExtent(ll.ProjectedExtent, _extent);

           if (!Result)
               return Result;

           for (z = 0; z <= ll.ParamsList.Count - 1; z++)
           {
               s = ll.ParamsList[z];
               if (!ll.isSectionInVisibilityRange(s))
                   continue;
               return Result;
           }

           Result = false;
           return Result;
       }

       /// <summary>
       ///   <para>
       ///     Check if specified operation is not turned off/not supported by
       ///     the layer.
       ///   </para>
       ///     <para>
       ///     Do not use
       ///   </para>
       /// </summary>
       /// <param name="_operation">
       ///   Operation type to be checkedoperation type to be checked
       /// </param>
       /// <returns>
       ///   <para>
       ///     true if requested operation type is supported
       ///   </para>
       /// </returns>
       public virtual bool IsSupported(DRAROVEL_OperationType _operation)
       {
           bool Result;

           if ((_operation & FUnSupportedOperations) == 0)
               Result = true;
           else
               Result = false;

           return Result;
       }

       /// <summary>
       ///   <para>
       ///     For internal use only.
       ///   </para>
       /// </summary>
       /// <param name="_wkt">
       ///   WKT string of cutting polygon
       /// </param>
       public virtual void ApplyCuttingPolygon(string _wkt)
       {
       }

       /// <summary>
       ///   <para>
       ///     Clear Modified flag. Internal use only. Do not use.
       ///   </para>
       /// </summary>
       public virtual void ClearModified()
       {
           DRAROVEL_Layer ll = this;

           FIsModified = false;
           if (ll.SubLayers != null)
               for (int i = 0; i <= ll.SubLayers.Count - 1; i++)
                   (ll.SubLayers[i] as DRAROVEL_Layer).ClearModified();
       }

       public virtual Boolean MustCalculateStatistics()
       {
           DRAROVEL_Layer ll = this;

           bool result;

           if (ll.Statistics != null)
               result = ll.Statistics.Modified;
           else
               result = false;

           return result;
       }

       /// <summary>
       ///   <para>
       ///     Reassign viewer. Internal use only. Do not use.
       ///   </para>
       /// </summary>
       /// <param name="_viewer">
       ///   new viewer ref
       /// </param>
       /// <returns>
       ///   old viewer ref
       /// </returns>
       public DRAROVEL_ViewerRef ViewerReParent(DRAROVEL_ViewerRef _viewer)
       {
           DRAROVEL_Layer ll = this;
           DRAROVEL_ViewerRef result = ll.Viewer;

           ll.Viewer = _viewer;
           if (ll.SubLayers != null)
               for (int i = 0; i <= ll.SubLayers.Count - 1; i++)
                   if (ll.SubLayers[i] is DRAROVEL_Layer)
                       (ll.SubLayers[i] as DRAROVEL_Layer).Viewer = _viewer;
           return result;
       }

       /// <summary>
       ///   Class reference of the layer type.
       /// </summary>
       public virtual DRAROVEL_Layer.MetaClass GetMetaClass()
       {
           return DRAROVEL_Layer.MetaClass.Instance;
       }

       #endregion public Methods

       #endregion

       #region properties

       /// <summary>
       ///  <para>
       ///    If true, then auto style is supported (default=true).
       ///  </para>
       ///  <para>
       ///    Or act on:
       ///    Viewer.Ref().AutoStyle
       ///    Viewer.Ref().Add
       ///    Viewer.Ref().Open
       ///    DRAROVEL_Viewer.ApplyAutoStyle
       ///    DRAROVEL_Layer.ApplyAutoStyle()
       ///    DRAROVEL_Layer.ApplyAutoStyle(True);
       ///  </para>
       /// </summary>
       public bool SupportsAutoStyle
       {
           get
           {
               return FSupportsAutoStyle;
           }

           set
           {
               FSupportsAutoStyle = value;
           }
       }

       /// <summary>
       ///   <para>
       ///     Returns Boolean value indicating if the Layer supports tiled
       ///     painting (read only).
       ///   </para>
       /// </summary>
       public bool SupportsTiledPaint
       {
           get
           {
               return fget_SupportsTiledPaint();
           }
       }

       /// <summary>
       ///    Name of the layer (unique within a list).
       /// </summary>
       public String Name
       {
           get
           {
               return fget_Name();
           }
           set
           {
               fset_Name(value);
           }
       }

       /// <summary>
       ///    Thelayers file info (internal information, read-only)
       /// </summary>
       public String FileInfo
       {
           get
           {
               return fget_FileInfo();
           }
       }

       /// <summary>
       ///   Copyrights info in the information file (read-only)
       /// </summary>
       public String FileCopyrights
       {
           get
           {
               return fget_FileCopyrights();
           }
       }

       /// <summary>
       ///   Comments or additional description of the layer (in any form).
       /// </summary>
       public String Comments
       {
           get
           {
               return fget_Comments();
           }
           set
           {
               fset_Comments(value);
           }
       }

       /// <summary>
       ///   Returns True if the layer is locked (see DRAROVEL_Viewer.Lock)
       ///   (read-only).
       /// </summary>
       public bool IsLocked
       {
           get
           {
               return fget_IsLocked();
           }
       }

       /// <summary>
       ///   Returns True if the layer has been opened by UseRecognition
       ///   function (read only).
       /// </summary>
       public bool IsOpened
       {
           get
           {
               return fget_IsOpened();
           }
       }

       /// <summary>
       ///   Returns True if the layer is in topmost group, painting directly
       ///   on the canvas and not in the cache (read-only)
       /// </summary>
       public bool IsTopmost
       {
           get
           {
               return fget_IsTopmost();
           }
        }

       /// <summary>
       ///   Returns Age parameter of this layer, as last access (read-only).
       /// </summary>
       public DateTime Age
       {
           get
           {
               return fget_Age();
           }
       }

       /// <summary>
       ///   Return IsExportable flag (Read-only)
       /// </summary>
       public int SubType
       {
           get
           {
               return fget_SubType();
           }
       }

       /// <summary>
       ///   Return IsExportable flag (Read-only)
       /// </summary>
       public bool IsExportable
       {
           get
           {
               return fget_IsExportable();
           }
       }

        /// <summary>
        ///   Return IsPersistent flag (Read-only)
        /// </summary>
        public bool IsPersistent
        {
            get
            {
                return fget_IsPersistent();
            }
        }

       /// <summary>
       ///   Viewer class
       /// </summary>
       public DRAROVEL_ViewerRef Viewer
       {
           get
           {
               return fget_Viewer();
           }
           set
           {
               fset_Viewer(value);
           }
       }

       /// <summary>
       ///   Configuration file used by a layer(read-only)
       /// </summary>
       public DRAROVEL_ConfigAbstract ConfigFile
       {
           get
           {
               return fget_ConfigFile();
           }
       }

       /// <summary>
       ///   Extent of a layer.
       /// </summary>
       public DRAROVEL_Extent Extent
       {
           get
           {
               return fget_Extent();
           }
           set
           {
               fset_Extent(value);
           }
       }

       /// <summary>
       ///   Extent3D of a layer.
       /// </summary>
       public DRAROVEL_Extent3D Extent3D
       {
           get
           {
               return fget_Extent3D();
           }
           set
           {
               fset_Extent3D(value);
           }
       }

       /// <summary>
       ///   Projected extent of a layer (read-only). All drawing operations are
       ///   done using this extent.
       /// </summary>
       public DRAROVEL_Extent ProjectedExtent
       {
           get
           {
               return fget_ProjectedExtent();
           }
           set
           {
               fset_ProjectedExtent(value);
           }
       }

       /// <summary>
       ///   If true, then layer participate in drawing.
       /// </summary>
       public bool Active
       {
           get
           {
               return fget_Active();
           }
           set
           {
               fset_Active(value);
           }
       }

       /// <summary>
       ///   If true, then layer is not visible on Legend.
       /// </summary>
       public bool HideFromLegend
       {
           get
           {
               return fget_HideFromLegend();
           }
           set
           {
               fset_HideFromLegend(value);
           }
       }

       /// <summary>
       ///   If true, then layer is collapsed on Legend.
       /// </summary>
       public bool Collapsed
       {
           get
           {
               return fget_Collapsed();
           }
           set
           {
               fset_Collapsed(value);
           }
       }

       /// <summary>
       ///   <para>
       ///     Return True if DirectMode for this layer is turned on (read only).
       ///   </para>
       /// </summary>
       public bool DirectMode
       {
           get
           {
               return fget_DirectMode();
           }
       }

       /// <summary>
       ///   Z position of layer in the viewer list.
       /// </summary>
       public int ZOrder
       {
           get
           {
               return fget_ZOrder();
           }
           set
           {
               fset_ZOrder(value);
           }
       }

       /// <summary>
       ///   Extended z position of layer in the viewer list (depends on Params
       ///   LorlaRel.RENNORIX.DRAROVEL_Viewer.Params.Query).
       /// </summary>
       public int ZOrderEx
       {
           get
           {
               return fget_ZOrderEx();
           }
           set
           {
               fset_ZOrderEx(value);
           }
       }

       /// <summary>
       ///   If true, then parameters will be read/write from/to File.INI.
       /// </summary>
       public bool UseConfig
       {
           get
           {
               return fget_UseConfig();
           }
           set
           {
               fset_UseConfig(value);
           }
       }

       /// <summary>
       ///   Configuration layer name. Required for nonstandard ".INI" file.
       /// </summary>
       public String ConfigName
       {
           get
           {
               return fget_ConfigName();
           }
           set
           {
               fset_ConfigName(value);
           }
       }

       /// <summary>
       ///   Function should return True if layer is in a paint procedure.
       ///   Overwrite available. (read-only).
       /// </summary>
       public bool InPaint
       {
           get
           {
               return fget_InPaint();
           }
       }

       /// <summary>
       ///   <para>
       ///     Layer is treated as basemap.
       ///   </para>
       ///   <para>
       ///     If LorlaRel.RENNORIX.DRAROVEL_Viewer.BasemapChoice is enabled in
       ///     LorlaRel.RENNORIX.DRAROVEL_Viewer then this layer will be visible only if
       ///     basemap choice is turned off or it is current basemap.
       ///   </para>
       ///   <para>
       ///     To leverage the viewer from handling basemaps, set
       ///     LorlaRel.RENNORIX.DRAROVEL_Viewer.BasemapChoice to False. Then set a
       ///     layer's Basemap property to False to make sure this layer isn't
       ///     handled by the LorlaRel.RENNORIX.DRAROVEL_Viewer.
       ///   </para>
       /// </summary>
       public bool Basemap
       {
           get
           {
               return fget_Basemap();
           }
           set
           {
               fset_Basemap(value);
           }
       }

       /// <summary>
       /// If true, then cached mode will be used.
       /// </summary>
       public bool CachedPaint
       {
           get
           {
               return fget_CachedPaint();
           }
           set
           {
               fset_CachedPaint(value);
           }
       }

       /// <summary>
       ///   Value between 0 and 100. 0 indicates hide, 100 shows full. The
       ///   layer will be rendered with corresponding transparency.
       /// </summary>
       public int Transparency
       {
           get
           {
               return fget_Transparency();
           }
           set
           {
               fset_Transparency(value);
           }
       }

       /// <summary>
       ///   Lighten of the image: from 0 (do not light) to 100 (fully color
       ///   override by #FFFFFF). The layer will be rendered so.
       /// </summary>
       public int Addition
       {
           get
           {
               return fget_Addition();
           }
           set
           {
               fset_Addition(value);
           }
       }

       /// <summary>
       ///   If optimized then DRAROVEL_Viewer will try to hold opened images for
       ///   smooth painting but with higher memory usage.
       /// </summary>
       public DRAROVEL_LayerDormantMode DormantMode
       {
           get
           {
               return fget_DormantMode();
           }
           set
           {
               fset_DormantMode(value);
           }
       }

       /// <summary>
       ///   <para>
       ///     Internal code page code. Use -1 if automatic code page is to be
       ///     used.
       ///   </para>
        ///   <para>
        ///     Get: if no assigned then value of GisSystemCodePage is returned
        ///     else code page of the object is returned.
        ///   </para>
        ///   <para>
        ///     Set: If codepage is set then layer will try to convert the
        ///     values to the specified code page when reading files (.dbf,
        ///     .shp, .shx etc.).
        ///   </para>
        ///   <para>
        ///     Do not set this property if layer has been prepared.
        ///   </para>
       /// </summary>
       public int CodePage
       {
           get
           {
               return fget_CodePage();
           }
           set
           {
               fset_CodePage(value);
            }
       }

       /// <summary>
       ///   List of sublayers (if any).
       /// </summary>
       public TObjectList<DRAROVEL_LayerAbstract> SubLayers
       {
           get
           {
               return fget_SubLayers();
           }
           set
           {
               fset_SubLayers(value);
           }
       }

       /// <summary>
       ///   Reference to parent layer (read/write).
       /// </summary>
       public DRAROVEL_Layer ParentLayer
       {
           get
           {
               return fget_ParentLayer();
           }
           set
           {
               fset_ParentLayer(value);
           }
       }

       /// <summary>
       ///   Coordinate system of a layer.
       /// </summary>
       public override DRAROVEL_CSCoordinateSystem CS
       {
           get
           {
               return fget_CS();
           }
           set
           {
               fset_CS(value);
            }
       }

       /// <summary>
       ///   Mode of sharing a sharable files. Internal use only.
       /// </summary>
       public DRAROVEL_MultiUser MultiUserMode
       {
           get
           {
               return fget_MultiUserMode();
           }
           set
           {
               fset_MultiUserMode(value);
           }
       }

       /// <summary>
       ///   True if layer has no sharable files assigned to modify.
       /// </summary>
       public bool IsReadOnly
       {
           get
           {
               return fget_IsReadOnly();
           }
       }

       /// <summary>
       ///   LorlaRel.RENNORIX.DRAROVEL_ParamsSection for display (never null).
       /// </summary>
       public DRAROVEL_ParamsSection Params
       {
           get
           {
               return fget_Params();
           }
           set
           {
               fset_Params(value);
           }
       }

       /// <summary>
       ///   LorlaRel.RENNORIX.DRAROVEL_ParamsList.
       /// </summary>
       public DRAROVEL_ParamsList ParamsList
       {
           get
           {
               return fget_ParamsList();
           }
       }

       /// <summary>
       ///   String list for custom data (read-only).
       /// </summary>
       public TStringList CustomData
       {
           get
           {
               return FCustomData;
           }
        }

       /// <summary>
       ///   Transformation object for a layer.
       /// </summary>
       public DRAROVEL_Transform Transform
       {
           get
           {
               return fget_Transform();
           }
           set
           {
               fset_Transform(value);
           }
       }

       /// <summary>
       ///   Internal use only.
       /// </summary>
       public Point MaxTileSize
       {
           get
           {
               return FMaxTileSize;
           }
       }

       /// <summary>
       ///   Renderer for a layer.
       /// </summary>
       public Object Renderer
       {
           get
           {
               return fget_Renderer();
           }
           set
           {
               fset_Renderer(value);
           }
       }

       /// <summary>
       ///   Used to Turn off selected operations for a layer.
       /// </summary>
       public DRAROVEL_OperationType UnSupportedOperations
       {
           get
           {
               return FUnSupportedOperations;
           }
           set
           {
               FUnSupportedOperations = value;
           }
       }

       /// <summary>
       ///   Get/Set basemap in drawing process
       /// </summary>
       public Boolean BasemapDraw
       {
           get
           {
               return FBasemapDraw;
           }
           set
           {
               FBasemapDraw = value;
           }
       }

       /// <summary>
       ///   Get/Set tiled drawing mode in drawing process
       /// </summary>
       public DRAROVEL_LayerTiledMode TiledDrawMode
       {
           get
           {
               return FTiledDrawMode;
           }
           set
           {
               FTiledDrawMode = value;
           }
       }

       #endregion

        #region events

        /// <summary>
        ///   Event called when a layer is Painted.
        /// </summary>
       public event DRAROVEL_LayerEvent PaintLayerEvent
       {
           add
           {
                FOnPaintLayer =
                    Delegate.Combine( FOnPaintLayer,
                                      value) as DRAROVEL_LayerEvent;
           }
           remove
           {
                FOnPaintLayer =
                    Delegate.Remove( FOnPaintLayer,
                                     value) as DRAROVEL_LayerEvent;
           }
        }

        /// <summary>
        ///   Event called when a layer require password for data decoding.
        /// </summary>
        public event DRAROVEL_TemplateProducerEvent PasswordEvent
        {
            add
            {
                FOnPassword =
                    Delegate.Combine( FOnPassword,
                                      value) as DRAROVEL_TemplateProducerEvent;
            }
            remove
            {
                FOnPassword =
                    Delegate.Remove( FOnPassword,
                                     value) as DRAROVEL_TemplateProducerEvent;
            }
        }

        /// <summary>
        ///   Event called when a layer is loaded from a XML or MemoryString.
        /// </summary>
        public event DRAROVEL_ReadWriteEvent ReadEvent
        {
            add
            {
                FOnRead =
                    Delegate.Combine( FOnRead,
                                      value) as DRAROVEL_ReadWriteEvent;
            }
            remove
            {
                FOnRead =
                    Delegate.Remove( FOnRead,
                                     value) as DRAROVEL_ReadWriteEvent;
            }
        }

        /// <summary>
        ///   Event called when a layer is saved to a XML or MemoryString.
        /// </summary>
        public event DRAROVEL_ReadWriteEvent WriteEvent
        {
            add
            {
                FOnWrite =
                    Delegate.Combine( FOnWrite,
                                      value) as DRAROVEL_ReadWriteEvent;
            }
            remove
            {
                FOnWrite =
                    Delegate.Remove( FOnWrite,
                                     value) as DRAROVEL_ReadWriteEvent;
            }
        }

        /// <summary>
        ///   Event called on Viewer.BusyEvent.
        /// </summary>
        public event DRAROVEL_BusyEvent BusyEvent
        {
            add
            {
                FOnBusy =
                    Delegate.Combine( FOnBusy,
                                      value) as DRAROVEL_BusyEvent;
            }
            remove
            {
                FOnBusy =
                    Delegate.Remove( FOnBusy,
                                     value) as DRAROVEL_BusyEvent;
            }
        }

        #endregion

        #region PrivateMethods

        /// <summary>
        /// Collects the layer that sits at legend position _tag.zox, counted from the top of the
        /// list over legend-visible layers only. A layer counts as legend-visible when it is not
        /// hidden from the legend and its TagInternal is 0. That layer goes first in _tag.ar, and
        /// the hidden layers that directly follow it are added after it, so the whole group moves
        /// together. zmin and zmax give the allowed range of legend positions.
        /// </summary>
        internal static void walkHiddenLayers(ref T_ZOrderWalk _tag)
        {
            int i;
            int cnt = -1;
            int found;
            int len;
            DRAROVEL_Layer l;

            _tag.zmin = 0;
            _tag.zmax = -1;

            // zmax starts at -1, so it ends as the number of legend-visible layers minus one. For
            // example, three visible layers give zmax = 2.
            for (i = _tag.itms.Count - 1; i >= 0; i--)
            {
                l = _tag.itms[i] as DRAROVEL_Layer;
                if (!l.HideFromLegend && l.TagInternal == 0)
                    _tag.zmax = _tag.zmax + 1;
            }

            found = -1;
            // The walk goes from the last index down, which is ZOrder 0 upward. cnt starts at -1,
            // so the first visible layer found is legend position 0.
            for (i = _tag.itms.Count - 1; i >= 0; i--)
            {
                l = _tag.itms[i] as DRAROVEL_Layer;
                if (!l.HideFromLegend && l.TagInternal == 0)
                    cnt++;

                // A hidden layer is matched here too, because cnt only grows on visible layers. It
                // therefore shares the position of the visible layer before it in the walk.
                if (cnt == _tag.zox)
                {
                    len = (_tag.ar != null) ? _tag.ar.Length : 0;
                    Array.Resize<DRAROVEL_Layer>(ref _tag.ar, len + 1);
                    _tag.ar[_tag.ar.Length - 1] = l;
                    _tag.zo = l.ZOrder;
                    found = i;
                    break;
                }
            }

            // If no layer matches, zo keeps its default of 0 and ar stays empty.
            if (found < 0)
                return;
            if (_tag.zo < 0)
                return;

            // The hidden layers that follow the found one, up to the next visible layer, travel
            // with it. Without this step, moving a layer would strand its hidden companions.
            for (i = found + 1; i <= _tag.itms.Count - 1; i++)
            {
                l = _tag.itms[i] as DRAROVEL_Layer;
                if (!l.HideFromLegend && l.TagInternal == 0)
                    break;

                len = (_tag.ar != null) ? _tag.ar.Length : 0;
                Array.Resize<DRAROVEL_Layer>(ref _tag.ar, len + 1);
                _tag.ar[_tag.ar.Length - 1] = l;
            }
        }

        /// <summary>
        /// Moves the collected group up past the next legend-visible layer. It returns false when
        /// no such layer exists, and the caller's loop then stops.
        /// </summary>
        internal static bool moveZOrderUp(ref T_ZOrderWalk _tag)
        {
            int i, z, delta, len;
            DRAROVEL_Layer l;

            z = -1;
            // The layer with ZOrder zo is at index Count-1-zo, so the search starts one index
            // below it. For example, Count 5 and zo 1 put the layer at index 3, and the search
            // starts at 2.
            for (i = _tag.itms.Count - _tag.zo - 2; i >= 0; i--)
            {
                l = _tag.itms[i] as DRAROVEL_Layer;
                if (!l.HideFromLegend && l.TagInternal == 0)
                {
                    z = l.ZOrder;
                    break;
                }
            }

            if (z < 0)
                return false;

            // Every member is shifted by the same delta, so the group keeps its internal order. zo
            // is then re-read from the group's first layer, which is the one that was asked to
            // move.
            delta = z - _tag.zo;
            len = (_tag.ar != null) ? _tag.ar.Length : 0;
            for (i = 0; i <= len - 1; i++)
                _tag.ar[i].Move(delta);

            _tag.zo = _tag.ar[0].ZOrder;
            return true;
        }

        /// <summary>
        /// Moves the group down below the next legend-visible layer and also below the hidden
        /// layers that follow that layer. Landing between a visible layer and its hidden companions
        /// would split them.
        /// </summary>
        internal static bool moveZOrderDown(ref T_ZOrderWalk _tag)
        {
            int i, pos, z, delta, len;
            DRAROVEL_Layer l;

            pos = -1;
            z = -1;
            // Count-zo is the index just above the layer itself, at index Count-1-zo.
            for (i = _tag.itms.Count - _tag.zo; i <= _tag.itms.Count - 1; i++)
            {
                l = _tag.itms[i] as DRAROVEL_Layer;
                if (!l.HideFromLegend && l.TagInternal == 0)
                {
                    z = l.ZOrder;
                    pos = i;
                    break;
                }
            }

            if (z < 0)
                return false;

            // z advances past every hidden layer after the visible target, so the move lands after
            // the last of them.
            for (i = pos + 1; i <= _tag.itms.Count - 1; i++)
            {
                l = _tag.itms[i] as DRAROVEL_Layer;
                if (l.HideFromLegend || l.TagInternal != 0)
                    z = l.ZOrder;
                else
                    break;
            }

            if (z < 0)
                return false;

            delta = z - _tag.zo;
            len = (_tag.ar != null) ? _tag.ar.Length : 0;
            for (i = 0; i <= len - 1; i++)
                _tag.ar[i].Move(delta);

            _tag.zo = _tag.ar[0].ZOrder;
            return true;
        }

        /// <summary>
        /// Grid pixel layers default to Dem and 3D vector layers to Shapes. Everything else
        /// defaults to Off.
        /// </summary>
        internal DRAROVEL_3DLayerType getDefaultLayerType()
        {
            DRAROVEL_3DLayerType result = DRAROVEL_3DLayerType.Off;

            if (IsPixel())
            {
                if (IsGrid())
                    result = DRAROVEL_3DLayerType.Dem;
            }
            else if (IsVector() && IsVector3D())
                result = DRAROVEL_3DLayerType.Shapes;

            return result;
        }

        /// <summary>
        /// Recurses through nested sublayers, reading each one's section from the project file.
        /// </summary>
        internal void readProjectSubLayersConfig(DRAROVEL_Layer _layer)
        {
            int i;
            DRAROVEL_Layer l;
            DRAROVEL_Config cfg = Viewer.Ref.ProjectFile as DRAROVEL_Config;

            if (_layer.SubLayers == null)
                return;

            for (i = 0; i <= _layer.SubLayers.Count - 1; i++)
            {
                l = _layer.SubLayers[i] as DRAROVEL_Layer;
                cfg.SetSubLayer(l);
                cfg.SetSubSection(0, false);
                l.applyConfigOptions(Viewer.Ref.ProjectFile);
                l.ParamsList.LoadFromConfig(Viewer.Ref.ProjectFile, true);
                readProjectSubLayersConfig(l);
            }
        }

        internal void writeProjectSubLayersConfig(DRAROVEL_Config _cfg, DRAROVEL_Layer _layer)
        {
            int i;
            DRAROVEL_Layer l;

            if (_layer.SubLayers == null)
                return;

            for (i = 0; i <= _layer.SubLayers.Count - 1; i++)
            {
                _cfg.SetSubLayer(_layer.SubLayers[i]);
                _cfg.ClearSubSections();
                _cfg.SetSubSection(0, true);
                l = _layer.SubLayers[i] as DRAROVEL_Layer;
                l.storeConfigOptions(Viewer.Ref.ProjectFile);
                l.ParamsList.SaveToConfig(Viewer.Ref.ProjectFile, true);
                writeProjectSubLayersConfig(_cfg, l);
            }
        }

        /// <summary>
        /// Params are saved to the project file again after the sections are cleared, so the fresh
        /// section holds them.
        /// </summary>
        internal void writeProjectLayerConfig(DRAROVEL_Config _cfg)
        {
            _cfg.SetLayer(this);
            ParamsList.SaveToConfig(Viewer.Ref.ProjectFile);
            _cfg.ClearSections();
            _cfg.SetSection(0, true);
            storeConfigOptions(Viewer.Ref.ProjectFile);
            ParamsList.SaveToConfig(Viewer.Ref.ProjectFile);
            writeProjectSubLayersConfig(_cfg, this);
        }

        /// <summary>
        /// The config is locked while sections are cleared and rewritten, and the finally block
        /// always unlocks it. Sublayers are registered with their position i.
        /// </summary>
        internal void writeLayerConfig(DRAROVEL_Config _cfg)
        {
            int i;
            DRAROVEL_Layer l;

            _cfg.Lock();
            try
            {
                _cfg.SetLayer(this);
                _cfg.ClearSections();
                _cfg.SetSection(0, true);
                storeConfigOptions(_cfg);
                ParamsList.SaveToConfig(_cfg);

                if (SubLayers != null)
                {
                    for (i = 0; i <= SubLayers.Count - 1; i++)
                    {
                        _cfg.AddSubLayer(SubLayers[i], 0, i);
                        _cfg.SetSubLayer(SubLayers[i]);
                        _cfg.ClearSubSections();
                        _cfg.SetSubSection(0, true);
                        l = SubLayers[i] as DRAROVEL_Layer;
                        l.storeConfigOptions(_cfg);
                        l.ParamsList.SaveToConfig(_cfg, true);
                    }
                }
            }
            finally
            {
                _cfg.Unlock();
            }
        }

        #endregion

        #region MetaClass

        /// <summary>
        ///   Class reference of DRAROVEL_Layer.
        /// </summary>
        public class MetaClass
        {
            public static readonly DRAROVEL_Layer.MetaClass Instance;

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new DRAROVEL_Layer.MetaClass();
            }

            public virtual Type ActualType()
            {
                return typeof(DRAROVEL_Layer);
            }

            public static implicit operator Type(DRAROVEL_Layer.MetaClass aInst)
            {
                return aInst.ActualType();
            }

            /// <summary>
            /// The base metaclass cannot create instances.
            /// </summary>
            public virtual object @new()
            {
                throw new Exception("abstract method");
            }
        }

        #endregion
    }
}
