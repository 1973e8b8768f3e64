using System ;

namespace Internal
{
	/// <summary>
	/// Builds point shapes from text features.
	/// </summary>
	class VpfTextShape : VpfTopologyShape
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

		  key = rec.LWuk( "txt_id" ).KWuX() ;

          string sPath = tl.hWCO().DataPath();
		  
		  string sTxt = sPath;

		  // Tiled coverages have no txt table at the top level, so the tile_id of the record is
		  // mapped to a tile folder name.
		  if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(sTxt) + "txt"))
		  {
			string tilde = rec.LWuk("tile_id").SWuQ();
			sTxt = LorlaRel.RENNORIX.__Global.GetPathDirSep(sTxt) + LorlaRel.RTL.__Global.Trim(tl.hWCO().Coverage.BWC4().YWhC(tilde));
		  }
  
		  string txtpath = LorlaRel.RENNORIX.__Global.GetPathDirSep(sTxt) + "txt" ;

		  layer = tl.hWCO().FeatureCache().GWCp( txtpath ) ;
		  // A missing text id gives a null record, and the read of shape_line then throws.
		  xr6 r1 = layer.vWCA( "id", key ) ;
          try{
		    LorlaRel.RENNORIX.DRAROVEL_Point3DList	pts ;
		    // The text is placed by its shape_line, and the whole line is stored even though the
		    // result is marked as a point.
		    pts = r1.LWuk(  "shape_line" ).wWu6() ;
		    rec.nWuw(pts);
          }finally{  object __rq = r1 ; LorlaRel.RTL.__Global.FreeObject(ref __rq); r1 = ((xr6)(__rq)); }
		  
		  rec.HWuu( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Point ) ;
		}

		/// <summary>
		/// Create an instance 
		/// </summary>
		/// <exception cref="Exception">
		/// Exception </exception>
		public VpfTextShape( )
		{
		}
	}
}
