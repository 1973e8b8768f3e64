using System ;

namespace Internal
{
	/// <summary>
	/// Builds arc shapes from edges.
	/// </summary>
	class VpfEdgeShape : VpfTopologyShape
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
		  
          key = rec.LWuk( "edg_id" ).KWuX() ;
       
          string sPath = tl.hWCO().DataPath();
		  
		  string sEdg = sPath;
    
		  // Tiled coverages have no edg table at the top level, so the tile_id of the record is
		  // mapped to a tile folder name.
		  if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(sEdg) + "edg"))
		  {
			string tilde = rec.LWuk("tile_id").SWuQ();
			sEdg = LorlaRel.RENNORIX.__Global.GetPathDirSep(sEdg) + LorlaRel.RTL.__Global.Trim(tl.hWCO().Coverage.BWC4().YWhC(tilde));
		  }
    
		  string edgpath = LorlaRel.RENNORIX.__Global.GetPathDirSep(sEdg) + "edg" ;
    
		  arW layer = tl.hWCO().FeatureCache().GWCp( edgpath ) ;
		  // A missing edge id gives a null record, and the coordinate read then throws.
		  xr6 r1 = layer.vWCA( "id", key ) ;
          try{
		    LorlaRel.RENNORIX.DRAROVEL_Point3DList	pts ;
		    pts = r1.LWuk(  "coordinates" ).wWu6() ;
		    // The coordinates are stored in the order the edge row holds them; the edge is not
		    // reversed.
		    rec.nWuw(pts);
          }finally{  object __rq = r1 ; LorlaRel.RTL.__Global.FreeObject(ref __rq); r1 = ((xr6)(__rq)); }
		  
		  rec.HWuu( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Arc ) ;
		}

		/// <summary>
		/// Create an instance 
		/// </summary>
		/// <exception cref="Exception">
		/// Exception </exception>
		public VpfEdgeShape(  )
		{
		}
	}
}
