/*
 * Defines a pixel layer that acts as a view onto another layer. Whenever ParentLayer is non-null,
 * most property getters and setters and most operations are forwarded to that parent instead of
 * using the layer's own state. This covers opening, saving, config, locking, projection, drawing
 * and coordinate-system changes. When ParentLayer is null, the property accessors fall back to the
 * inherited DRAROVEL_LayerPixel behaviour, while the forwarded methods do nothing or return false
 * or a zero point. Caption, name, tags, collapsed state, the active flag and the sublayer and
 * parent links stay in the layer's own inherited storage, so each sublayer can be labelled
 * individually. Params access is also gated by the useParentParams flag, and the parent check is
 * repeated on every call, so assigning or clearing the parent switches the routing at once.
 */
namespace LorlaRel.RENNORIX
{
    using System;

    using LorlaRel.RTL;

    /// <summary>
    /// DRAROVEL_LayerSublayerPixel class.
    /// </summary>
    public class DRAROVEL_LayerSublayerPixel : DRAROVEL_LayerPixel
    {

        /// <summary>
        /// When true and a parent exists, Params and ParamsList are read from the parent and Params
        /// is written to it. When false, the sublayer keeps its own parameter section even while it
        /// has a parent. The constructor sets it to true, and it is exposed through
        /// UseParentParams.
        /// </summary>
        internal bool useParentParams;

        
        
        #region properties

        #region public

        /// <summary>
        /// Path is shared with the parent, so a sublayer reports the path of the layer it belongs
        /// to rather than a path of its own.
        /// </summary>
        protected internal override string fget_Path()
        {
            if (ParentLayer != null)
                return ParentLayer.Path;
            else
                return base.fget_Path();
        }

        /// <summary>
        /// With a parent present, writing Path changes the parent's path and not a value on this
        /// sublayer, so any other sublayer with the same parent also sees the new value.
        /// </summary>
        protected internal override void fset_Path(string _value)
        {
            if (ParentLayer != null)
                ParentLayer.Path = _value;
            else
                base.fset_Path(_value);
        }

        /// <summary>
        /// The coordinate system comes from the parent, which keeps it consistent with Project and
        /// Unproject further down, since those also go to the parent.
        /// </summary>
        protected internal override DRAROVEL_CSCoordinateSystem fget_CS()
        {
            if (ParentLayer != null)
                return ParentLayer.CS;
            else
                return base.fget_CS();
        }

        /// <summary>
        /// With a parent, assigning CS replaces the parent's coordinate system. The local inherited
        /// value is left unchanged and is used again only if ParentLayer becomes null.
        /// </summary>
        protected internal override void fset_CS(DRAROVEL_CSCoordinateSystem _value)
        {
            if (ParentLayer != null)
                ParentLayer.CS = _value;
            else
                base.fset_CS(_value);
        }

        protected internal override void fset_Active(bool _value)
        {
            if (ParentLayer != null)
                base.fset_Active(_value);
            else
                base.fset_Active(_value);
        }

        /// <summary>
        /// The data stream is taken from the parent, so the sublayer reuses the parent's stream
        /// instead of holding its own.
        /// </summary>
        protected internal override System.IO.Stream fget_Stream()
        {
            if (ParentLayer != null)
                return ParentLayer.Stream;
            else
                return base.fget_Stream();
        }

        /// <summary>
        /// Assigning a stream with a parent present replaces the parent's stream. The local stream
        /// is only written when there is no parent.
        /// </summary>
        protected internal override void fset_Stream(System.IO.Stream _value)
        {
            if (ParentLayer != null)
                ParentLayer.Stream = _value;
            else
                base.fset_Stream(_value);
        }

        /// <summary>
        /// Caption is not forwarded: each sublayer keeps its own caption in the inherited storage,
        /// even when a parent is set.
        /// </summary>
        protected internal override string fget_Caption()
        {
            return base.fget_Caption();
        }

        protected internal override void fset_Caption(string _value)
        {
            base.fset_Caption(_value);
        }

        /// <summary>
        /// Tag, TagPointer and TagInternal below all stay local to the sublayer, whatever
        /// ParentLayer holds.
        /// </summary>
        protected internal override int fget_Tag()
        {
            return base.fget_Tag();
        }

        protected internal override void fset_Tag(int _value)
        {
            base.fset_Tag(_value);
        }

        protected internal override object fget_TagPointer()
        {
            return base.fget_TagPointer();
        }

        protected internal override void fset_TagPointer(object _value)
        {
            base.fset_TagPointer(_value);
        }

        protected internal override int fget_TagInternal()
        {
            return base.fget_TagInternal();
        }

        protected internal override void fset_TagInternal(int _value)
        {
            base.fset_TagInternal(_value);
        }

        /// <summary>
        /// Name is kept per sublayer, so the sublayers of one parent can be told apart while
        /// sharing its path, stream and coordinate system.
        /// </summary>
        protected internal override string fget_Name()
        {
            return base.fget_Name();
        }

        protected internal override void fset_Name(string _value)
        {
            base.fset_Name(_value);
        }

        /// <summary>
        /// The basemap flag is read from the parent when one exists, and the setter below writes it
        /// there too.
        /// </summary>
        protected internal override bool fget_Basemap()
        {
            if (ParentLayer != null)
                return ParentLayer.Basemap;
            else
                return base.fget_Basemap();
        }

        protected internal override void fset_Basemap(bool _value)
        {
            if (ParentLayer != null)
                ParentLayer.Basemap = _value;
            else
                base.fset_Basemap(_value);
        }

        /// <summary>
        /// Only getters are overridden for FileInfo, IsLocked, IsOpened, DirectMode, Age and
        /// SubType. Each reports the parent's value when a parent is set, and the inherited value
        /// otherwise.
        /// </summary>
        protected internal override string fget_FileInfo()
        {
            if (ParentLayer != null)
                return ParentLayer.FileInfo;
            else
                return base.fget_FileInfo();
        }

        protected internal override string fget_Comments()
        {
            if (ParentLayer != null)
                return ParentLayer.Comments;
            else
                return base.fget_Comments();
        }

        protected internal override void fset_Comments(string _value)
        {
            if (ParentLayer != null)
                ParentLayer.Comments = _value;
            else
                base.fset_Comments(_value);
        }

        protected internal override bool fget_IsLocked()
        {
            if (ParentLayer != null)
                return ParentLayer.IsLocked;
            else
                return base.fget_IsLocked();
        }

        /// <inheritdoc/>
        protected internal override bool fget_IsOpened()
        {
            if (ParentLayer != null)
                return ParentLayer.IsOpened;
            else
                return base.fget_IsOpened();
        }

        /// <inheritdoc/>
        protected internal override bool fget_DirectMode()
        {
            if (ParentLayer != null)
                return ParentLayer.DirectMode;
            else
                return base.fget_DirectMode();
        }

        protected internal override System.DateTime fget_Age()
        {
            if (ParentLayer != null)
                return ParentLayer.Age;
            else
                return base.fget_Age();
        }

        protected internal override int fget_SubType()
        {
            if (ParentLayer != null)
                return ParentLayer.SubType;
            else
                return base.fget_SubType();
        }

        /// <summary>
        /// Reading Viewer stays local: the sublayer returns its own viewer reference even when a
        /// parent exists.
        /// </summary>
        protected internal override DRAROVEL_ViewerRef fget_Viewer()
        {
            return base.fget_Viewer();
        }

        /// <summary>
        /// Unlike the other setters, Viewer is written to both places: first the parent when
        /// present, then this layer through the base setter. The local-only getter above therefore
        /// returns the same reference that was given to the parent.
        /// </summary>
        protected internal override void fset_Viewer(DRAROVEL_ViewerRef _value)
        {
            if (ParentLayer != null)
                ParentLayer.Viewer = _value;

            base.fset_Viewer(_value);
        }

        /// <summary>
        /// The config object is the parent's, which matches ReadConfig, RereadConfig and
        /// WriteConfig being forwarded to the parent.
        /// </summary>
        protected internal override DRAROVEL_ConfigAbstract fget_ConfigFile()
        {
            if (ParentLayer != null)
                return ParentLayer.ConfigFile;
            else
                return base.fget_ConfigFile();
        }

        protected internal override DRAROVEL_Extent fget_Extent()
        {
            if (ParentLayer != null)
                return ParentLayer.Extent;
            else
                return base.fget_Extent();
        }

        /// <summary>
        /// With a parent, _value does not simply replace the parent's extent. The parent's current
        /// extent and _value are passed to __Global.GisMaxExtent, and its result becomes the
        /// parent's extent; the local extent is untouched.
        /// </summary>
        protected internal override void fset_Extent(DRAROVEL_Extent _value)
        {
            if (ParentLayer != null)
                ParentLayer.Extent = __Global.GisMaxExtent(ParentLayer.Extent, _value);
            else
                base.fset_Extent(_value);
        }

        protected internal override DRAROVEL_Extent fget_ProjectedExtent()
        {
            if (ParentLayer != null)
                return ParentLayer.ProjectedExtent;
            else
                return base.fget_ProjectedExtent();
        }

        /// <summary>
        /// Same combination as the Extent setter, applied to the parent's projected extent through
        /// __Global.GisMaxExtent.
        /// </summary>
        protected internal override void fset_ProjectedExtent(DRAROVEL_Extent _value)
        {
            if (ParentLayer != null)
                ParentLayer.ProjectedExtent = __Global.GisMaxExtent(ParentLayer.ProjectedExtent, _value);
            else
                base.fset_ProjectedExtent(_value);
        }

        /// <summary>
        /// The active flag is read from this layer's own storage, not the parent's.
        /// </summary>
        protected internal override bool fget_Active()
        {
            return base.fget_Active();
        }

        /// <summary>
        /// Legend visibility is shared: with a parent present, hiding or showing a sublayer here
        /// changes the parent's HideFromLegend.
        /// </summary>
        protected internal override bool fget_HideFromLegend()
        {
            if (ParentLayer != null)
                return ParentLayer.HideFromLegend;
            else
                return base.fget_HideFromLegend();
        }

        protected internal override void fset_HideFromLegend(bool _value)
        {
            if (ParentLayer != null)
                ParentLayer.HideFromLegend = _value;
            else
                base.fset_HideFromLegend(_value);
        }

        /// <summary>
        /// The collapsed state is per sublayer and is never taken from or written to the parent.
        /// </summary>
        protected internal override bool fget_Collapsed()
        {
            return base.fget_Collapsed();
        }

        protected internal override void fset_Collapsed(bool _value)
        {
            base.fset_Collapsed(_value);
        }

        /// <summary>
        /// Z-order belongs to the parent, so a sublayer cannot be ordered on its own. ZOrderEx
        /// below follows the same rule.
        /// </summary>
        protected internal override int fget_ZOrder()
        {
            if (ParentLayer != null)
                return ParentLayer.ZOrder;
            else
                return base.fget_ZOrder();
        }

        protected internal override void fset_ZOrder(int _value)
        {
            if (ParentLayer != null)
                ParentLayer.ZOrder = _value;
            else
                base.fset_ZOrder(_value);
        }

        protected internal override int fget_ZOrderEx()
        {
            if (ParentLayer != null)
                return ParentLayer.ZOrderEx;
            else
                return base.fget_ZOrderEx();
        }

        protected internal override void fset_ZOrderEx(int _value)
        {
            if (ParentLayer != null)
                ParentLayer.ZOrderEx = _value;
            else
                base.fset_ZOrderEx(_value);
        }

        /// <summary>
        /// UseConfig is read from and written to the parent when one exists.
        /// </summary>
        protected internal override bool fget_UseConfig()
        {
            if (ParentLayer != null)
                return ParentLayer.UseConfig;
            else
                return base.fget_UseConfig();
        }

        protected internal override void fset_UseConfig(bool _value)
        {
            if (ParentLayer != null)
                ParentLayer.UseConfig = _value;
            else
                base.fset_UseConfig(_value);
        }

        protected internal override string fget_ConfigName()
        {
            if (ParentLayer != null)
                return ParentLayer.Path;
            else
                return base.fget_Path();
        }

        /// <summary>
        /// With a parent, the new name is stored as the parent's ConfigName. The local config name
        /// is set only when there is no parent.
        /// </summary>
        protected internal override void fset_ConfigName(string _value)
        {
            if (ParentLayer != null)
                ParentLayer.ConfigName = _value;
            else
                base.fset_ConfigName(_value);
        }

        /// <summary>
        /// The cached-paint flag is shared with the parent in both directions.
        /// </summary>
        protected internal override bool fget_CachedPaint()
        {
            if (ParentLayer != null)
                return ParentLayer.CachedPaint;
            else
                return base.fget_CachedPaint();
        }

        protected internal override void fset_CachedPaint(bool _value)
        {
            if (ParentLayer != null)
                ParentLayer.CachedPaint = _value;
            else
                base.fset_CachedPaint(_value);
        }

        /// <summary>
        /// Transparency and Addition are held by the parent whenever one is set, so every sublayer
        /// of that parent shares them.
        /// </summary>
        protected internal override int fget_Transparency()
        {
            if (ParentLayer != null)
                return ParentLayer.Transparency;
            else
                return base.fget_Transparency();
        }

        protected internal override void fset_Transparency(int _value)
        {
            if (ParentLayer != null)
                ParentLayer.Transparency = _value;
            else
                base.fset_Transparency(_value);
        }

        protected internal override int fget_Addition()
        {
            if (ParentLayer != null)
                return ParentLayer.Addition;
            else
                return base.fget_Addition();
        }

        protected internal override void fset_Addition(int _value)
        {
            if (ParentLayer != null)
                ParentLayer.Addition = _value;
            else
                base.fset_Addition(_value);
        }

        /// <summary>
        /// DormantMode is the parent's, which fits Alive and Dormant below also being forwarded to
        /// the parent.
        /// </summary>
        protected internal override DRAROVEL_LayerDormantMode fget_DormantMode()
        {
            if (ParentLayer != null)
                return ParentLayer.DormantMode;
            else
                return base.fget_DormantMode();
        }

        protected internal override void fset_DormantMode(DRAROVEL_LayerDormantMode _value)
        {
            if (ParentLayer != null)
                ParentLayer.DormantMode = _value;
            else
                base.fset_DormantMode(_value);
        }

        /// <summary>
        /// The code page is read from and written to the parent when present.
        /// </summary>
        protected internal override int fget_CodePage()
        {
            if (ParentLayer != null)
                return ParentLayer.CodePage;
            else
                return base.fget_CodePage();
        }

        protected internal override void fset_CodePage(int _value)
        {
            if (ParentLayer != null)
                ParentLayer.CodePage = _value;
            else
                base.fset_CodePage(_value);
        }

        /// <inheritdoc/>
        protected internal override LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> fget_SubLayers()
        {
            // The sublayer list is this layer's own and is not redirected to the parent's list.
            return base.fget_SubLayers();
        }

        /// <inheritdoc/>
        protected internal override void fset_SubLayers(LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> _value)
        {
            base.fset_SubLayers(_value);
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_Layer fget_ParentLayer()
        {
            // The parent link itself is kept in this layer's inherited storage, not forwarded
            // anywhere.
            return base.fget_ParentLayer();
        }

        /// <inheritdoc/>
        protected internal override void fset_ParentLayer(DRAROVEL_Layer _value)
        {
            // Assigning a parent here redirects every forwarding member of this class from the
            // next call on.
            base.fset_ParentLayer(_value);
        }

        /// <summary>
        /// The multi-user mode is shared with the parent in both directions.
        /// </summary>
        protected internal override DRAROVEL_MultiUser fget_MultiUserMode()
        {
            if (ParentLayer != null)
                return ParentLayer.MultiUserMode;
            else
                return base.fget_MultiUserMode();
        }

        protected internal override void fset_MultiUserMode(DRAROVEL_MultiUser _value)
        {
            if (ParentLayer != null)
                ParentLayer.MultiUserMode = _value;
            else
                base.fset_MultiUserMode(_value);
        }

        /// <summary>
        /// The read-only state has only a getter here and reports the parent's value when a parent
        /// exists.
        /// </summary>
        protected internal override bool fget_IsReadOnly()
        {
            if (ParentLayer != null)
                return ParentLayer.IsReadOnly;
            else
                return base.fget_IsReadOnly();
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_ParamsSection fget_Params()
        {
            // Params go to the parent only when a parent exists and useParentParams is also true.
            // For example, with a parent and UseParentParams set to false, the sublayer's own
            // section is returned.
            if (ParentLayer != null && useParentParams)
                return ParentLayer.Params;
            else
                return base.fget_Params();
        }

        /// <inheritdoc/>
        protected internal override void fset_Params(DRAROVEL_ParamsSection _value)
        {
            // The setter uses the same two-part test as the getter, so reads and writes always
            // reach the same section.
            if (ParentLayer != null && useParentParams)
                ParentLayer.Params = _value;
            else
                base.fset_Params(_value);
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_ParamsList fget_ParamsList()
        {
            // ParamsList follows the same gate as Params, so the list and the section come from
            // the same layer.
            if (ParentLayer != null && useParentParams)
                return ParentLayer.ParamsList;
            else
                return base.fget_ParamsList();
        }

        /// <inheritdoc/>
        protected internal override DRAROVEL_Transform fget_Transform()
        {
            // The transform is read from and written to the parent when present, like the
            // coordinate system.
            if (ParentLayer != null)
                return ParentLayer.Transform;
            else
                return base.fget_Transform();
        }

        /// <inheritdoc/>
        protected internal override void fset_Transform( DRAROVEL_Transform _value)
        {
            if (ParentLayer != null)
                ParentLayer.Transform = _value;
            else
                base.fset_Transform(_value);
        }
        #endregion public

        #endregion

        #region constructors

        /// <summary>
        /// This class should not be instantiated directly.
        /// </summary>
        public DRAROVEL_LayerSublayerPixel() : base()
        {
            // By default a new sublayer shares its parent's params; set UseParentParams to false
            // to give it its own.
            useParentParams = true;
        }

        #endregion constructors

        #region public

        #region methods

        /// <summary>
        /// Opening only opens the parent. Without a parent nothing happens, and the inherited Open
        /// is not called.
        /// </summary>
        public override void Open()
        {
            if (ParentLayer != null)
                ParentLayer.Open();
        }

        /// <summary>
        /// The step is passed unchanged to the parent's Move, in line with ZOrder being the
        /// parent's. Without a parent the call does nothing.
        /// </summary>
        public override void Move(
                                   int _step
                                    )
        {
            if (ParentLayer != null)
                ParentLayer.Move(_step);
        }

        public override void MoveEx(
                                   int _step
                                    )
        {
            if (ParentLayer != null)
                ParentLayer.MoveEx(_step);
        }

        /// <summary>
        /// ReadConfig, RereadConfig and WriteConfig all act on the parent's configuration and do
        /// nothing when there is no parent.
        /// </summary>
        public override void ReadConfig()
        {
            if (ParentLayer != null)
                ParentLayer.ReadConfig();
        }

        public override void RereadConfig()
        {
            if (ParentLayer != null)
                ParentLayer.RereadConfig();
        }

        public override void WriteConfig()
        {
            if (ParentLayer != null)
                ParentLayer.WriteConfig();
        }

        /// <summary>
        /// Drawing is delegated to the parent for the given extent. Without a parent nothing is
        /// drawn and false is returned.
        /// </summary>
        public override bool DrawEx(
                        DRAROVEL_Extent _extent
                        )
        {
            if (ParentLayer != null)
                return ParentLayer.DrawEx(_extent);
            else
                return false;
        }

        /// <summary>
        /// SaveData and SaveAll below save through the parent only and are no-ops without one.
        /// </summary>
        public override void SaveData()
        {
            if (ParentLayer != null)
                ParentLayer.SaveData();
        }

        public override void SaveAll()
        {
            if (ParentLayer != null)
                ParentLayer.SaveAll();
        }

        /// <summary>
        /// Reports whether the parent needs saving. Without a parent it returns false, matching the
        /// no-op save methods.
        /// </summary>
        public override bool MustSave()
        {
            if (ParentLayer != null)
                return ParentLayer.MustSave();
            else
                return false;
        }

        /// <summary>
        /// The recalculation runs on the parent, whose extent is what this sublayer's Extent getter
        /// returns.
        /// </summary>
        public override void RecalcExtent()
        {
            if (ParentLayer != null)
                ParentLayer.RecalcExtent();
        }

        public override void RecalcProjectedExtent()
        {
            if (ParentLayer != null)
                ParentLayer.RecalcProjectedExtent();
        }

        /// <summary>
        /// Lock and Unlock act on the parent, which fits IsLocked reading the parent's value.
        /// </summary>
        public override void Lock()
        {
            if (ParentLayer != null)
                ParentLayer.Lock();
        }

        public override void Unlock()
        {
            if (ParentLayer != null)
                ParentLayer.Unlock();
        }

        /// <summary>
        /// The point is passed by reference to the parent, which can update the caller's variable.
        /// Without a parent, _ptg is left as it was.
        /// </summary>
        public override void Project_Ref(
                      ref DRAROVEL_Point _ptg
                      )
        {
            if (ParentLayer != null)
                ParentLayer.Project_Ref(ref _ptg);
        }

        public override void Unproject_Ref(
                                   ref DRAROVEL_Point _ptg
                                   )
        {
            if (ParentLayer != null)
                ParentLayer.Unproject_Ref(ref _ptg);
        }

        public override void Project3D_Ref(
                      ref DRAROVEL_Point3D _ptg
                      )
        {
            if (ParentLayer != null)
                ParentLayer.Project3D_Ref(ref _ptg);
        }

        public override void Unproject3D_Ref(
                                   ref DRAROVEL_Point3D _ptg
                                   )
        {
            if (ParentLayer != null)
                ParentLayer.Unproject3D_Ref(ref _ptg);
        }

        /// <summary>
        /// Without a parent the input is ignored and the result is the point built by
        /// __Global.GisPoint(0, 0).
        /// </summary>
        public override DRAROVEL_Point Project(
                             DRAROVEL_Point _ptg
                             )
        {
            if (ParentLayer != null)
                return ParentLayer.Project(_ptg);
            else
                return __Global.GisPoint(0, 0);
        }

        /// <summary>
        /// Without a parent the input is ignored and __Global.GisPoint3D(0, 0, 0, 0) is returned.
        /// </summary>
        public override DRAROVEL_Point3D Project3D(
                             DRAROVEL_Point3D _ptg
                             )
        {
            if (ParentLayer != null)
                return ParentLayer.Project3D(_ptg);
            else
                return __Global.GisPoint3D(0, 0, 0, 0);
        }

        /// <inheritdoc/>
        public override DRAROVEL_Point Unproject(
                                       DRAROVEL_Point _ptg
                                      )
        {
            if (ParentLayer != null)
                return ParentLayer.Unproject(_ptg);
            else
                return __Global.GisPoint(0, 0);
        }

        /// <inheritdoc/>
        public override DRAROVEL_Point3D Unproject3D(
                                       DRAROVEL_Point3D _ptg
                                      )
        {
            if (ParentLayer != null)
                return ParentLayer.Unproject3D(_ptg);
            else
                return __Global.GisPoint3D(0, 0, 0, 0);
        }

        /// <summary>
        /// Alive and Dormant below switch the parent's state, not any state held by this sublayer.
        /// </summary>
        public override void Alive()
        {
            if(ParentLayer !=null)
                ParentLayer.Alive();
        }

        public override void Dormant()
        {
            if (ParentLayer != null)
                ParentLayer.Dormant();
        }

        #endregion methods
       
        #region DK10

        /// <inheritdoc/>
        public override bool GetBitmap(
                               DRAROVEL_Extent _extent,
                               int[] _bitmap,
                               int _width,
                               int _height
                               )
        { 
            // The parent is cast with "as" to DRAROVEL_LayerPixel to reach GetBitmap, so the
            // parent is expected to be a pixel layer. Without a parent, false is returned and
            // _bitmap is not written.
            if(ParentLayer != null)
                return (ParentLayer as DRAROVEL_LayerPixel).GetBitmap(_extent, _bitmap, _width, _height );
            else
                return false;
        }

        public override bool PreRecognize(
                                    string _path,
                                    ref string _new_path
                                    )
        {

            // _new_path is passed by reference to the parent. Without a parent it is left as the
            // caller set it, and false is returned.
            if (ParentLayer != null)
                return ParentLayer.PreRecognize(_path, ref _new_path);
            else
                return false;
        }

        public override void SetCSByWKT(
                                   string _wkt
                                   )
        {
            // Like the CS setter, SetCSByWKT, SetCSByEPSG and SetCSByWKTFile change the parent's
            // coordinate system. Without a parent, however, the call does nothing, whereas fset_CS
            // falls back to the local value.
            if (ParentLayer != null)
                ParentLayer.SetCSByWKT(_wkt);
        }

        public override void SetCSByEPSG(
                                   Int32 _epsg
                                   )
        {
            if (ParentLayer != null)
                ParentLayer.SetCSByEPSG(_epsg);
        }

        public override void SetCSByWKTFile(
                                   string _path
                                   )
        {
            if (ParentLayer != null)
                ParentLayer.SetCSByWKTFile(_path);
        }


        #endregion DK10

        #region public properties
        /// <summary>
        /// Defines if parent's params should be used.
        /// Default: true.
        /// </summary>
        public bool UseParentParams
        {
            // Returns the plain flag that the Params and ParamsList accessors test on each call.
            get
            {
                return useParentParams;
            }
            // Changing the flag copies no parameters; it only decides which section the next
            // Params access reaches.
            set
            {
                useParentParams = value;
            }
        }
        #endregion public properties

        #endregion public

        #region class MetaClass

        /// <summary>
        /// MetaClass.
        /// </summary>
        public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerPixel.MetaClass
        {

            /// <summary>
            /// Instance.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            /// <summary>
            /// Constructor.
            /// </summary>
            protected internal MetaClass()
            {

            }

            /// <inheritdoc/>
            /// <returns>Type</returns>
            public override System.Type ActualType()
            {
                // Reports the sublayer type, so code that works through the MetaClass can tell it
                // apart from a plain pixel layer.
                return typeof(DRAROVEL_LayerSublayerPixel);
            }

            /// <inheritdoc/>
            /// <returns>DRAROVEL_Layer</returns>
            public override object @new()
            {
                // Creates a new sublayer through the public constructor, so the result starts with
                // useParentParams set to true.
                return new DRAROVEL_LayerSublayerPixel();
            }
        }


        /// <inheritdoc/>
        /// <returns>MetaClass</returns>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            // Returns the shared static instance, so every sublayer reports the same MetaClass
            // object.
            return MetaClass.Instance;
        }
        #endregion class MetaClass

    }
}
// end of file
