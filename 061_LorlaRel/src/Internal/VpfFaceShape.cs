/*
 * Builds one polygon ring for the face whose fac_id the record holds and stores it on that record.
 * The face record gives a ring_ptr, the rng record gives the start edge, and the walk then follows
 * left_edge or right_edge links through the edg table. It stops when it returns to the start edge,
 * reaches a non-positive edge id, or repeats an (edge, arriving node) pair. Each edge's
 * coordinates are added forward or reversed depending on which side the face lies. Consecutive
 * duplicate points are dropped and the ring is closed before it is stored with shape type Polygon.
 */
using System ;
using System.Collections.Generic ;

namespace Internal
{
	/// <summary>
	/// Builds polygon shapes from faces, rings and edges.
	/// </summary>
	class VpfFaceShape : VpfTopologyShape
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
		  int next ;
		  bool result ;
		  string edgpath ;
		  string rngpath ;
		  string facpath ;
		  arW lay_fp ;
		  arW lay_rng ;
		  arW lay_rp  ;
		  xr6 rt1 ;
		  xr6 rt2 ;
		  xr6 r1  ;
          xr6 r2  ;
		  LorlaRel.RENNORIX.DRAROVEL_Point3DList ring ;
		  int lip ;
		  int li ;
		  int le ;
		  int re ;
		  int ree ;
          int ree0 ;
		  int lastNode ;
		  int lp ;
		  int rp  ;
		  int leftStart ;
		  int rightStart ;
		  int cnt ;
		  LorlaRel.RENNORIX.DRAROVEL_Point3DList[] asp ;
          LorlaRel.RENNORIX.DRAROVEL_Point3DList sp ;
		  LorlaRel.RENNORIX.DRAROVEL_Point3D fp ;
          LorlaRel.RENNORIX.DRAROVEL_Point3D tmpfp;
		  bool edgDir ;

		  fp = new LorlaRel.RENNORIX.DRAROVEL_Point3D();
		  asp = null ;
          // The all-zero point stands for "nothing added yet": while tmpfp equals it, the next
          // point is always added.
          tmpfp = LorlaRel.RENNORIX.__Global.GisPoint3D(0, 0, 0, 0);
          
		  result = false ;

		  key = rec.LWuk( "fac_id" ).KWuX();

		  string sPath = tl.hWCO().DataPath();
		  string sFac = sPath;

		  // When no fac file exists directly under the data path, the tables are read from the
		  // subdirectory that YWhC returns for the record's tile_id.
		  if (!LorlaRel.RTL.__Global.FileExists(LorlaRel.RENNORIX.__Global.GetPathDirSep(sFac) + "fac"))
		  {
			string tilde = rec.LWuk("tile_id").SWuQ();
			sFac = LorlaRel.RENNORIX.__Global.GetPathDirSep(sFac) + LorlaRel.RTL.__Global.Trim(tl.hWCO().Coverage.BWC4().YWhC(tilde));
		  }
		  // edges
		  edgpath = LorlaRel.RENNORIX.__Global.GetPathDirSep(sFac) + "edg" ;
		  // The edg, fac and rng tables all come from the same resolved directory and through the
		  // shared feature cache.
		  lay_rp = tl.hWCO().FeatureCache().GWCp( edgpath ) ;

		  facpath = LorlaRel.RENNORIX.__Global.GetPathDirSep(sFac) + "fac" ;
		  lay_fp = tl.hWCO().FeatureCache().GWCp( facpath );
		  lay_fp.gWCg() ;
		  
		  rngpath = LorlaRel.RENNORIX.__Global.GetPathDirSep(sFac) + "rng" ;
		  lay_rng = tl.hWCO().FeatureCache().GWCp( rngpath ) ;
		  lay_rng.gWCg() ;
		
		  lay_fp.IWCe( key ) ;
		  r1 = lay_fp.LWCW() ;
      try{
          if ( r1 != null )
          {
          // A ring is built only if the fac record returned after IWCe(key) has id equal to key;
          // otherwise asp stays null and NWuE receives null.
          if( r1.LWuk( "id"  ).KWuX() == key )
          { 	
		    ring = new LorlaRel.RENNORIX.DRAROVEL_Point3DList() ;
		    ree = r1.LWuk( "ring_ptr" ).KWuX() ;

            r2 = lay_rng.vWCA( "id", ree );
            try{
		      ree0 = r2.LWuk( "start_edge" ).KWuX() ;
            }finally{  object __rq = r2 ; LorlaRel.RTL.__Global.FreeObject(ref __rq); r2 = ((xr6)(__rq)); }

			// ree0 is kept so the walk can stop when the chain of edges leads back to the start
			// edge.
			ree = ree0 ;

		    // The value -1 means no node has been reached yet, so the first edge takes the
		    // lastNode == -1 branch.
		    lastNode = -1 ;
		    HashSet<long> visitedSteps = new HashSet<long>() ;
		    // Packing the edge id into the high 32 bits and the node into the low 32 bits gives
		    // one key per step; edge 5 reached with lastNode -1 gives (5 << 32) | 0xFFFFFFFF.
		    while( ree > 0  ) 
		    {
		      // each edge is entered at most once from a given node
		      if ( !visitedSteps.Add( ( (long)ree << 32 ) | (uint)lastNode ) )
		        break ;

		      rt1 = lay_rp.vWCA( "id", ree ) ;
		      try
		      {
		        lip = rt1.LWuk( "left_face"  ).tWuK().MWE1() ;
		        li  = rt1.LWuk( "right_face" ).tWuK().MWE1() ;
		        lp  = rt1.LWuk( "start_node" ).KWuX() ;
		        rp  = rt1.LWuk( "end_node"   ).KWuX() ;
		        le  = rt1.LWuk( "left_edge"  ).tWuK().MWE1() ;
		        re  = rt1.LWuk( "right_edge" ).tWuK().MWE1() ;
              
                edgDir = true ;

		        // face on both sides of the edge
		        if ( ( key == lip ) && ( key == li ) )
		        { 
                  edgDir = false ;
                  if ( lastNode == lp )
                  {
		            result = false ;
		            lastNode = rp ;
		          }
                  else if( lastNode == rp )
                  {
                    result = true ;
                    lastNode = lp ;
                  }
		          else if ( lastNode == -1 )
		          {
		            // On the first edge the start nodes of its left_edge and right_edge decide the
		            // direction; if neither equals this edge's end node, result keeps its earlier
		            // value and lastNode stays -1.
		            rt2 = lay_rp.vWCA( "id", le ) ;
		            leftStart = rt2.LWuk( "start_node" ).KWuX() ;
                    {  object __rq = rt2 ; LorlaRel.RTL.__Global.FreeObject(ref __rq); rt2 = ((xr6)(__rq)); }
                    rt2 = lay_rp.vWCA( "id", re ) ;
		            rightStart = rt2.LWuk( "start_node" ).KWuX() ;
                    {  object __rq = rt2 ; LorlaRel.RTL.__Global.FreeObject(ref __rq); rt2 = ((xr6)(__rq)); }
		            if ( leftStart == rp )
		            {
		              result = true ;
		              lastNode = lp ;
		            }
		            else if ( rightStart == rp )
		            {
		              result = false ;
		              lastNode = rp ;
		            }
		          }
		        }
		        else if ( key == li ) {
		          result = false ;
		          lastNode = rp ;
		        }
		        else if( key == lip )
		        {
		          result = true  ;
		          lastNode = lp ;
		        }
		        
                sp = rt1.LWuk( "coordinates" ).wWu6() ;
              if(edgDir)
              {
                if(result)
                {
                  for (int kk = sp.Count-1 ; kk >= 0; kk--)
                  {
                    fp = sp[ kk ] ;
                    // A point is added only if it differs from the last added one, so a node
                    // shared by two consecutive edges appears once.
                    if( LorlaRel.RENNORIX.__Global.GisIsSamePoint3D(tmpfp,
                                                        LorlaRel.RENNORIX.__Global.GisPoint3D(0,0,0,0)) ||
                        !LorlaRel.RENNORIX.__Global.GisIsSamePoint3D(fp,tmpfp))
                    {
                      ring.Add( fp ) ;
                      tmpfp = fp ;
                    }
                  }
                }
                else
                {
                  for (int kk = 0; kk < sp.Count; kk++)
                  {
                    fp = sp[ kk ] ;
                    if( LorlaRel.RENNORIX.__Global.GisIsSamePoint3D(tmpfp,
                                                        LorlaRel.RENNORIX.__Global.GisPoint3D(0,0,0,0)) ||
                        !LorlaRel.RENNORIX.__Global.GisIsSamePoint3D(fp,tmpfp))
                    {
                      ring.Add( fp ) ;
                      tmpfp = fp ;
                    }
                  }
                }
              }
              else
              {
                // For a two-sided edge fp still records the end point reached, which the closing
                // check below compares with the first ring point.
                if(result)
                    { fp = (sp)[ 0 ];   }
                else
                    { fp = (sp)[ sp.Count - 1 ]; }              
              }

		    	  if(result)
		    	    next = le;
		    	  else
		    	    next = re;
      
		    	  // Returning to the start edge ends the walk by setting ree to 0, which fails the
		    	  // loop condition.
		    	  if ( next == ree0 )
		    	    ree = 0 ;
		    	  else
		    	    ree = next ;
		      }
              finally
              {
                {  object __rq = rt1 ; LorlaRel.RTL.__Global.FreeObject(ref __rq); rt1 = ((xr6)(__rq)); }
              }
		    }
            // The ring is closed by repeating its first point unless the last point read already
            // equals it.
            if( ( ring.Count > 0 ) && !LorlaRel.RENNORIX.__Global.GisIsSamePoint3D(fp,ring[ 0 ]))
               ring.Add( ring[ 0 ] ) ;

            if ( asp != null )
              cnt = asp.Length ;
            else
              cnt = 0 ;
            // asp grows by one slot per ring; this method builds at most one ring, so asp ends
            // with length one.
            Array.Resize( ref asp, cnt + 1 ) ;
            asp[ cnt ] = ring ;
          }
          }
        }
        finally
        {
          {  object __rq = r1 ; LorlaRel.RTL.__Global.FreeObject(ref __rq); r1 = ((xr6)(__rq)); }
        }

		rec.NWuE( asp ) ;		  
		rec.HWuu( LorlaRel.RENNORIX.DRAROVEL_ShapeType.Polygon ) ;
		}

		/// <summary>
		/// Create an instance 
		/// </summary>
		/// <exception cref="Exception">
		/// Exception </exception>
		public VpfFaceShape(  )
		{
		}
	}
}
