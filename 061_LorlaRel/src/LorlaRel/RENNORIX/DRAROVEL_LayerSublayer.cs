using System;
using System.Runtime;
using System.IO;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
#if !GIS_NOREFNAMESPACES
#endif

    public class DRAROVEL_LayerSublayer : DRAROVEL_Layer
    {
		protected internal override String fget_Path() { return this.ParentLayer != null 
                    ? this.ParentLayer.Path 
                    : base.fget_Path() ; }

		protected internal override void fset_Path( string _value) {
			if (this.ParentLayer != null)
                this.ParentLayer.Path = _value;
            else
                base.fset_Path(_value);
		}

		protected internal override string fget_PathWithDriver() { return this.ParentLayer != null 
                    ? this.ParentLayer.PathWithDriver 
                    : base.fget_PathWithDriver() ; }

		protected internal override Stream fget_Stream() { return this.ParentLayer != null 
                    ? this.ParentLayer.Stream 
                    : base.fget_Stream() ; }

		protected internal override void fset_Stream( Stream _value) {
			if ( this.ParentLayer != null )
				this.ParentLayer.Stream = _value;
            else
                base.fset_Stream(_value);
		}

		protected internal override String fget_Caption() { return base.fget_Caption() ; }

		protected internal override void fset_Caption( String _value) {
			base.fset_Caption(_value);
		}

		protected internal override int fget_Tag() { return base.fget_Tag() ; }

		protected internal override void fset_Tag( int _value) {
			base.fset_Tag(_value);
		}

		protected internal override Object fget_TagPointer() { return base.fget_TagPointer() ; }

		protected internal override void fset_TagPointer( Object _value) {
			base.fset_TagPointer(_value);
		}

		protected internal override int fget_TagInternal() { return base.fget_TagInternal() ; }

		protected internal override void fset_TagInternal( int _value) {
			base.fset_TagInternal(_value);
		}

		protected internal override Object fget_UserObject() { return this.ParentLayer != null 
                    ? this.ParentLayer.UserObject 
                    : base.fget_UserObject() ; }

		protected internal override void fset_UserObject( Object _value) {
			if (this.ParentLayer != null)
                this.ParentLayer.UserObject = _value;
            else
                base.fset_UserObject(_value);
		}

		protected internal override String fget_Name() { return base.fget_Name() ; }

		protected internal override void fset_Name( String _value) {
			base.fset_Name(_value);
		}

		protected internal override Boolean fget_Basemap() {
			return this.ParentLayer != null 
                    ? this.ParentLayer.Basemap 
                    : base.fget_Basemap() ;
		}

		protected internal override void fset_Basemap( Boolean _value) {
            if ( this.ParentLayer != null )
                this.ParentLayer.Basemap = _value;
            else
                base.fset_Basemap(_value);
		}

        protected internal override string fget_FileInfo()
        {
            var sublayer = this;

            return sublayer.ParentLayer != null
                ? sublayer.ParentLayer.FileInfo
                : base.fget_FileInfo();
        }

        protected internal override string fget_FileCopyrights()
        {
            var sublayer = this;

            return sublayer.ParentLayer != null
                ? sublayer.ParentLayer.FileCopyrights
                : base.fget_FileCopyrights();
        }

        protected internal override string fget_Comments() { return this.ParentLayer != null 
                    ? this.ParentLayer.Comments 
                    : base.fget_Comments() ; }

		protected internal override void fset_Comments( string _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Comments = _value;
            else
                base.fset_Comments(_value);
		}

		protected internal override Boolean fget_IsLocked() { return this.ParentLayer != null 
                    ? this.ParentLayer.IsLocked 
                    : base.fget_IsLocked() ; }

		protected internal override Boolean fget_IsOpened() { return this.ParentLayer != null 
                    ? this.ParentLayer.IsOpened 
                    : base.fget_IsOpened() ; }

		protected internal override Boolean fget_DirectMode() { return this.ParentLayer != null 
                    ? this.ParentLayer.DirectMode 
                    : base.fget_DirectMode() ; }

		protected internal override DateTime fget_Age() { return this.ParentLayer != null 
                    ? this.ParentLayer.Age 
                    : base.fget_Age() ; }

		protected internal override int fget_SubType() { return this.ParentLayer != null 
                    ? this.ParentLayer.SubType 
                    : base.fget_SubType() ; }

		protected internal override DRAROVEL_ViewerRef fget_Viewer() { return base.fget_Viewer() ; }

		protected internal override void fset_Viewer( DRAROVEL_ViewerRef _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Viewer = _value;
            base.fset_Viewer(_value);
		}

		protected internal override DRAROVEL_ConfigAbstract fget_ConfigFile() { return this.ParentLayer != null 
                    ? this.ParentLayer.ConfigFile 
                    : base.fget_ConfigFile() ; }

		protected internal override DRAROVEL_Extent fget_Extent() { return this.ParentLayer != null 
                    ? this.ParentLayer.Extent 
                    : base.fget_Extent() ; }

		protected internal override void fset_Extent( DRAROVEL_Extent _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Extent = _value;
            else
                base.fset_Extent(_value);
		}

		protected internal override DRAROVEL_Extent3D fget_Extent3D() { return this.ParentLayer != null 
                    ? this.ParentLayer.Extent3D 
                    : base.fget_Extent3D() ; }

		protected internal override void fset_Extent3D( DRAROVEL_Extent3D _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Extent3D = _value;
            else
                base.fset_Extent3D(_value);
		}

		protected internal override DRAROVEL_Extent fget_ProjectedExtent() { return this.ParentLayer != null 
                    ? this.ParentLayer.ProjectedExtent 
                    : base.fget_ProjectedExtent() ; }

		protected internal override void fset_ProjectedExtent( DRAROVEL_Extent _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.ProjectedExtent = _value;
            else
                base.fset_ProjectedExtent(_value);
		}

		protected internal override Boolean fget_Active() { return base.fget_Active() ; }

		protected internal override void fset_Active( Boolean _value) {
			base.fset_Active(_value);
		}

		protected internal override Boolean fget_HideFromLegend() { return this.ParentLayer != null 
                    ? this.ParentLayer.HideFromLegend
                    : base.fget_HideFromLegend() ; }

		protected internal override void fset_HideFromLegend( Boolean _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.HideFromLegend = _value;
            else
                base.fset_HideFromLegend(_value);
		}

		protected internal override Boolean fget_Collapsed() { return base.fget_Collapsed() ; }

		protected internal override void fset_Collapsed( Boolean _value) {
			base.fset_Collapsed(_value);
		}

		protected internal override int fget_ZOrder() { return this.ParentLayer != null 
                    ? this.ParentLayer.ZOrder 
                    : base.fget_ZOrder() ; }

		protected internal override void fset_ZOrder( int _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.ZOrder = _value;
            else
                base.fset_ZOrder(_value);
		}

		protected internal override int fget_ZOrderEx() { return this.ParentLayer != null 
                    ? this.ParentLayer.ZOrderEx 
                    : base.fget_ZOrderEx() ; }

		protected internal override void fset_ZOrderEx( int _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.ZOrderEx = _value;
            else
                base.fset_ZOrderEx(_value);
		}

		protected internal override Boolean fget_UseConfig() { return this.ParentLayer != null 
                    ? this.ParentLayer.UseConfig 
                    : base.fget_UseConfig() ; }

		protected internal override void fset_UseConfig( Boolean _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.UseConfig = _value;
            else
                base.fset_UseConfig(_value);
		}

		protected internal override String fget_ConfigName() { return this.ParentLayer != null 
                    ? this.ParentLayer.ConfigName 
                    : base.fget_ConfigName() ; }

		protected internal override void fset_ConfigName( String _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.ConfigName = _value;
            else
                base.fset_ConfigName(_value);
		}

		protected internal override Boolean fget_CachedPaint() { return this.ParentLayer != null 
                    ? this.ParentLayer.CachedPaint 
                    : base.fget_CachedPaint() ; }

		protected internal override void fset_CachedPaint( Boolean _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.CachedPaint = _value;
            else
                base.fset_CachedPaint(_value);
		}

		protected internal override int fget_Transparency() { return this.ParentLayer != null 
                    ? this.ParentLayer.Transparency 
                    : base.fget_Transparency() ; }

		protected internal override void fset_Transparency( int _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Transparency = _value;
            else
                base.fset_Transparency(_value);
		}

		protected internal override int fget_Addition() { return this.ParentLayer != null 
                    ? this.ParentLayer.Addition 
                    : base.fget_Addition() ; }

		protected internal override void fset_Addition( int _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Addition = _value;
            else
                base.fset_Addition(_value);
		}

		protected internal override DRAROVEL_LayerDormantMode fget_DormantMode() { return this.ParentLayer != null 
                    ? this.ParentLayer.DormantMode 
                    : base.fget_DormantMode() ; }

		protected internal override void fset_DormantMode( DRAROVEL_LayerDormantMode _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.DormantMode = _value;
            else
                base.fset_DormantMode(_value);
		}

		protected internal override int fget_CodePage() { return this.ParentLayer != null 
                    ? this.ParentLayer.CodePage 
                    : base.fget_CodePage() ; }

		protected internal override void fset_CodePage( int _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.CodePage = _value;
            else
                base.fset_CodePage(_value);
		}

		protected internal override TObjectList<DRAROVEL_LayerAbstract> fget_SubLayers() { return base.fget_SubLayers() ; }

		protected internal override void fset_SubLayers( TObjectList<DRAROVEL_LayerAbstract> _value) {
			base.fset_SubLayers(_value);
		}

		protected internal override DRAROVEL_Layer fget_ParentLayer() { return base.fget_ParentLayer() ; }

		protected internal override void fset_ParentLayer( DRAROVEL_Layer _value) {
			base.fset_ParentLayer(_value);
		}

		protected internal override DRAROVEL_CSCoordinateSystem fget_CS() { return this.ParentLayer != null 
                    ? this.ParentLayer.CS 
                    : base.fget_CS() ; }

		protected internal override void fset_CS( DRAROVEL_CSCoordinateSystem _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.CS = _value;
            else
                base.fset_CS(_value);
		}

		protected internal override DRAROVEL_MultiUser fget_MultiUserMode() { return this.ParentLayer != null 
                    ? this.ParentLayer.MultiUserMode 
                    : base.fget_MultiUserMode() ; }

		protected internal override void fset_MultiUserMode( DRAROVEL_MultiUser _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.MultiUserMode = _value;
            else
                base.fset_MultiUserMode(_value);
		}

		protected internal override Boolean fget_IsReadOnly() { return this.ParentLayer != null 
                    ? this.ParentLayer.IsReadOnly 
                    : base.fget_IsReadOnly() ; }

		protected internal override DRAROVEL_ParamsSection fget_Params() { return this.ParentLayer != null 
                    ? this.ParentLayer.Params 
                    : base.fget_Params() ; }

		protected internal override void fset_Params( DRAROVEL_ParamsSection _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Params = _value;
            else
                base.fset_Params(_value);
		}

		protected internal override DRAROVEL_ParamsList fget_ParamsList() { return this.ParentLayer != null 
                    ? this.ParentLayer.ParamsList 
                    : base.fget_ParamsList() ; }

		protected internal override DRAROVEL_Transform fget_Transform() { return this.ParentLayer != null 
                    ? this.ParentLayer.Transform 
                    : base.fget_Transform() ; }

		protected internal override void fset_Transform( DRAROVEL_Transform _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Transform = _value;
            else
                base.fset_Transform(_value);
		}

		protected internal override Object fget_Renderer() { return this.ParentLayer != null 
                    ? this.ParentLayer.Renderer 
                    : base.fget_Renderer() ; }

		protected internal override void fset_Renderer( Object _value) {
            if (this.ParentLayer != null)
                this.ParentLayer.Renderer = _value;
            else
                base.fset_Renderer(_value);
		}

		protected internal override void setUp() {
            base.setUp();
        }

		protected internal override void setUp2() {
			base.setUp2();
		}

		protected internal override void setUp3() {
			base.setUp3();
		}

		protected internal override void applyConfigProjection(  DRAROVEL_ConfigAbstract _cfg ) {
			base.applyConfigProjection(_cfg) ;
		}

		protected internal override void applyConfigOptions(  DRAROVEL_ConfigAbstract _cfg ) {
			base.applyConfigOptions(_cfg) ;
		}

		protected internal override void storeConfigOptions(  DRAROVEL_ConfigAbstract _cfg ) {
			base.storeConfigOptions(_cfg) ;
		}

		public override void Prepare() {
            if (this.ParentLayer != null)
                this.ParentLayer.Prepare();
            else
                base.Prepare();
		}

		public override void Open() {
            if (this.ParentLayer != null)
                this.ParentLayer.Open();
		}

		public override void ReOpen() {
            if (this.ParentLayer != null)
                this.ParentLayer.ReOpen();
            else
                base.ReOpen();
		}

		public override void Move(  int _step ) {
            if (this.ParentLayer != null)
                this.ParentLayer.Move(_step);
		}

		public override void MoveEx(  int _step ) {
            if (this.ParentLayer != null)
                this.ParentLayer.MoveEx(_step);
		}

		public override void ReadConfig() {
            if (this.ParentLayer != null)
                this.ParentLayer.ReadConfig();
		}

		public override String ReadConfigParam(  String _name ) {
			return this.ParentLayer != null 
				? this.ParentLayer.ReadConfigParam( _name ) 
				: base.ReadConfigParam( _name ) ;
		}

		public override void RereadConfig() {
            if (this.ParentLayer != null)
                this.ParentLayer.RereadConfig();
		}

		public override void WriteConfig() {
            if (this.ParentLayer != null)
                this.ParentLayer.WriteConfig();
		}

		public override bool DrawEx(  DRAROVEL_Extent _extent ) {
			return this.ParentLayer != null 
				? this.ParentLayer.DrawEx( _extent ) 
				: false ;
		}

        public override void DrawFlash() {
            if (this.ParentLayer != null)
                this.ParentLayer.DrawFlash();
            else
                base.DrawFlash();
        }

		public override void SaveData() {
            if (this.ParentLayer != null)
                this.ParentLayer.SaveData();
		}

		public override void SaveAll() {
            if (this.ParentLayer != null)
                this.ParentLayer.SaveAll();
		}

		public override bool MustSave() {
			return this.ParentLayer != null 
				? this.ParentLayer.MustSave() 
				: false ;
		}

		public override void RecalcExtent() {
            if (this.ParentLayer != null)
                this.ParentLayer.RecalcExtent();
		}

		public override void RecalcProjectedExtent() {
            if (this.ParentLayer != null)
                this.ParentLayer.RecalcProjectedExtent();
		}

		public override void Lock() {
            if (this.ParentLayer != null)
                this.ParentLayer.Lock();
		}

		public override void Unlock() {
            if (this.ParentLayer != null)
                this.ParentLayer.Unlock();
		}

		public override void Project_Ref( ref DRAROVEL_Point _ptg ) {
			if ( this.ParentLayer != null )
				this.ParentLayer.Project_Ref( ref _ptg ) ;
		}

		public override void Unproject_Ref( ref DRAROVEL_Point _ptg ) {
			if ( this.ParentLayer != null )
				this.ParentLayer.Unproject_Ref( ref _ptg ) ;
		}

		public override void Project3D_Ref(  ref DRAROVEL_Point3D _ptg ) {
			if ( this.ParentLayer != null )
				this.ParentLayer.Project3D_Ref( ref _ptg ) ;
		}

		public override void Unproject3D_Ref(  ref DRAROVEL_Point3D _ptg ) {
			if ( this.ParentLayer != null )
				this.ParentLayer.Unproject3D_Ref( ref _ptg ) ;
		}

		public override DRAROVEL_Point Project(  DRAROVEL_Point _ptg ) {
			return this.ParentLayer != null 
				? this.ParentLayer.Project( _ptg ) 
				: new DRAROVEL_Point( 0, 0 ) ;
		}

		public override DRAROVEL_Point3D Project3D(  DRAROVEL_Point3D _ptg ) {
			return this.ParentLayer != null 
				? this.ParentLayer.Project3D( _ptg ) 
				: new DRAROVEL_Point3D( 0, 0, 0, 0 ) ;
		}

		public override DRAROVEL_Point Unproject(  DRAROVEL_Point _ptg ) {
			return this.ParentLayer != null 
				? this.ParentLayer.Unproject( _ptg ) 
				: new DRAROVEL_Point( 0, 0 ) ;
		}

		public override DRAROVEL_Point3D Unproject3D(  DRAROVEL_Point3D _ptg ) {
			return this.ParentLayer != null 
				? this.ParentLayer.Unproject3D( _ptg ) 
				: new DRAROVEL_Point3D( 0, 0, 0, 0 ) ;
		}

		public override void Alive() {
            if (this.ParentLayer != null)
                this.ParentLayer.Alive();
		}

		public override int DormantGain() {
			int i = default(int);
			int total = default(int);
			var sublayer = this ;
			total = 0 ;
			int last = (int)(sublayer.SubLayers.Count - 1);
			for (i = 0; i <= last; i++) {
				total  += (sublayer.SubLayers[ i ] as DRAROVEL_Layer ).DormantGain() ;
			}
			return total ;
		}

		public override void Dormant() {
            if (this.ParentLayer != null)
                this.ParentLayer.Dormant();
		}

		public override bool PreRecognize(  String _path ,
											ref String _new_path ) {
			return this.ParentLayer != null 
				? this.ParentLayer.PreRecognize( _path, ref _new_path ) 
				: false ;
		}

		public override void SetCSByWKT(   String _wkt ) {
            if (this.ParentLayer != null)
                this.ParentLayer.SetCSByWKT(_wkt);
		}

		public override void SetCSByEPSG(  int _epsg ) {
            if (this.ParentLayer != null)
                this.ParentLayer.SetCSByEPSG(_epsg);
        }

		public override void SetCSByWKTFile(   String _path ) {
            if (this.ParentLayer != null)
                this.ParentLayer.SetCSByWKTFile(_path);
		}

		#region MetaClass

			#pragma warning disable 1591
		new public class MetaClass : DRAROVEL_Layer.MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass() ;


			protected internal MetaClass()
			{
                
            }

			
			public override Type ActualType() { 
				return typeof( DRAROVEL_LayerSublayer )  ;
			}

			public override Object @new() { 
				return new DRAROVEL_LayerSublayer() ;
			}
		}
			#pragma warning restore 1591
		#endregion MetaClass

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }
    }
}
