using System.Reflection;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///   Class handling burning vector geometry to grid.
	/// </summary>
	public class DRAROVEL_VectorToGridAbstract : DRAROVEL_BaseObjectDisposable
	{
		protected internal DRAROVEL_VectorToGridCoordinate coordinate;
		protected internal bool useDefaultValue;
		protected internal float defaultValue;
		protected internal DRAROVEL_BusyEventManager busyEventManager ;

		/// <summary>
		/// True only for an existing field of Number or Float type.
		/// </summary>
		internal bool isNumericField(
			string fld ,
			DRAROVEL_LayerVector layer
		) {
			DRAROVEL_FieldInfo info ;
			int fld_idx;
			bool result = false;
			
			fld_idx = layer.FindField( fld );
			
			if ( fld_idx < 0 )
				return result;
			
			info = layer.FieldInfo( fld_idx );
			
			switch ( info.FieldType )
			{
				case DRAROVEL_FieldType.Number :
				case DRAROVEL_FieldType.Float :
					result = true;
					break;
				default :
					break;
			}
			return result;
		}

		internal void fadd_BusyEvent(
			DRAROVEL_BusyEvent __lock
		) {
			busyEventManager.BusyEvent += __lock ;
		}
		
		internal void fremove_BusyEvent(
			DRAROVEL_BusyEvent __lock
		) {
			busyEventManager.BusyEvent -= __lock ;
		}

		protected internal override void doDestroy()
		{
			object obj = busyEventManager ;
			LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
			busyEventManager = (DRAROVEL_BusyEventManager)obj ;
			base.doDestroy();
		}

		public DRAROVEL_VectorToGridAbstract(
		)  {
			Coordinate = DRAROVEL_VectorToGridCoordinate.Z;
			UseDefaultValue = false;
			DefaultValue = 0;
			busyEventManager = new DRAROVEL_BusyEventManager( this ) ;
		}

		/// <summary>
		///   Generate grid based on vector layer.
		/// </summary>
		/// <param name="_src">
		///   vector layer from where Z value is taken
		/// </param>
		/// <param name="_srcext">
		///   extent in source layer
		/// </param>
		/// <param name="_srcfld">
		///   Z field
		/// </param>
		/// <param name="_dst">
		///   grid to receive calculated data
		/// </param>
		/// <param name="_dstext">
		///   extent of calculated field
		/// </param>
		public virtual void Generate(
			DRAROVEL_LayerVector _src ,
			DRAROVEL_Extent _srcext ,
			string _srcfld ,
			DRAROVEL_LayerPixel _dst ,
			DRAROVEL_Extent _dstext
		) {
			DRAROVEL_VectorToGridAbstract self = this;
			DRAROVEL_Extent t1 ;
			
			if ( _src == null )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), "_src" , 1 ) ;
			
			if ( _dst == null )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), "_dst" , 1 ) ;
			
			if ( !_dst.IsGridImage )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), "_dst" , 2 ) ;
			
			
			// An empty common source extent is allowed only when it collapses to a single point.
			t1 = __Global.GisCommonExtent( _src.Extent, _srcext );
			if ( __Global.GisIsEmptyExtent( t1 ) )
			{
				if ( !( __Global.GisIsSameValue( t1.XMin, t1.XMax ) &&  __Global.GisIsSameValue( t1.YMin, t1.YMax ) ) )
					throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), "_srcext", 1 ) ;
			}
			
			t1 = __Global.GisCommonExtent( _dst.Extent, _dstext );
			
			if ( __Global.GisIsEmptyExtent( t1 ) )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), "_dstext", 1 ) ;
			
			DRAROVEL_CSCoordinateSystem srcCS ;
			if ( _src.Viewer != null )
				srcCS = _src.Viewer.Ref.CS;
			else
				srcCS = _src.CS;
			
			// Both extents are converted into the source view's coordinate system before checking
			// they overlap.
			t1 = __Global.GisCommonExtent( srcCS.ExtentFromCS( _src.CS, _srcext ), srcCS.ExtentFromCS( _dst.CS, _dstext ) ) ;
			
			if ( __Global.GisIsEmptyExtent( t1 ) )
				throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), "_dstext", 2 ) ;
			
			// An empty or null field name skips the check, leaving value choice to Coordinate.
			if ( (_srcfld?? "").Length > 0 )
			{
				if ( _src.FindField( _srcfld ) < 0 || !self.isNumericField( _srcfld, _src ) )
					throw new EGIS_Exception( __Global._rsrc( __Global.GIS_RS_ERR_BADPARAM ), "_srcfld", 1 ) ;
			}
			
			// Both layers are opened only after every parameter check has passed.
			_src.Open();
			_dst.Open();
		}

		/// <summary>
		///   Coordinate for burning the value.
		/// </summary>
		 public DRAROVEL_VectorToGridCoordinate Coordinate
		{
			get {
				return coordinate;
			}
			set {
				coordinate = value;
			}
		}
		
		/// <summary>
		///   If true always use a default value for calculated value.
		/// </summary>
		 public bool UseDefaultValue
		{
			get {
				return useDefaultValue;
			}
			set {
				useDefaultValue = value;
			}
		}
		
		/// <summary>
		///   Set default value if UseDefaultValue is true.
		/// </summary>
		 public float DefaultValue
		{
			get {
				return defaultValue;
			}
			set {
				defaultValue = value;
			}
		}

		/// <summary>
		///   Event fired by engine to indicate progress.
		/// <event params="DRAROVEL_BusyEventArgs">
		///   Event data <see cref="DRAROVEL.DRAROVEL_BusyEventArgs">DRAROVEL_BusyEventArgs</see>.
		/// </event>
		/// </summary>
		public event DRAROVEL_BusyEvent BusyEvent {
			add {
				DRAROVEL_VectorToGridAbstract self = this;
				self.fadd_BusyEvent(value) ;
			}
			remove {
				DRAROVEL_VectorToGridAbstract self = this;
				self.fremove_BusyEvent(value) ;
			}
		}
	}
}
