using System ;

namespace Internal
{
	/// <summary>
	/// Builds point shapes from connected nodes.
	/// </summary>
	class VpfConnectedNodeShape : VpfTopologyShape
	{
		/// <summary>
		/// Load topology as a shape from feature.
		/// </summary>
		/// <param name="tl">
		/// parent topology layer </param>
		/// <param name="rec">
		/// record of result </param>
		/// <exception cref="Exception">
		/// Exception </exception>
		public override void LoadShape( gr4 tl, xr6 rec )
		{
		  // common function for creating entity shape                                 
		  int key ;
		  arW layer ;

		  key = rec.LWuk( "cnd_id" ).KWuX() ;

          string sPath = tl.hWCO().DataPath();
		  
		  string sCnd = sPath;

		  // Tiled coverages have no cnd table at the top level, so the tile_id of the record is
		  // mapped to a tile folder name.
		  if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(sCnd) + "cnd"))
		  {
			string tilde = rec.LWuk("tile_id").SWuQ();
			sCnd = LorlaRel.RENNORIX.__Global.GetPathDirSep(sCnd) + LorlaRel.RTL.__Global.Trim(tl.hWCO().Coverage.BWC4().YWhC(tilde));
		  }
  
		  string cndpath = LorlaRel.RENNORIX.__Global.GetPathDirSep(sCnd) + "cnd" ;

		  layer = tl.hWCO().FeatureCache().GWCp( cndpath ) ;
		  // A missing connected node id gives a null record, and the coordinate read then throws.
		  xr6 r1 = layer.vWCA( "id", key ) ;
          try{
		    LorlaRel.RENNORIX.DRAROVEL_Point3DList	pts ;
		    pts = r1.LWuk(  "coordinate" ).wWu6() ;
		    // The coordinates come from the connected node row; the shape type is set only after
		    // they load without error.
		    rec.nWuw(pts);
          }finally{  object __rq = r1 ; LorlaRel.RTL.__Global.FreeObject(ref __rq); r1 = ((xr6)(__rq)); }
		  
		  rec.HWuu( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point ) ;
		}

		/// <summary>
		/// Create an instance 
		/// </summary>
		/// <exception cref="Exception">
		/// Exception </exception>
		public VpfConnectedNodeShape(  )
		{
		}
	}
}
