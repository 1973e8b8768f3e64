using System ;

namespace Internal
{
	/// <summary>
	/// Neighboring features of a topology layer.
	/// </summary>
	class VpfNeighborNodes : LorlaRel.RTL.DRAROVEL_Object
	{
		private bool found ;
		private bool reopen ;
		private xr6 resultRecord ;
		private xr6 current ;
		private gr4 parent ;

		internal void BuildNeighbors( arW layer,
							xr6 rec
						  )
		{
		  // retrieve list of real neighboring features
		  
		  LorlaRel.RTL.TObjectList<object> str = GetNeighbors( layer, rec ) ;
		  try
		  {  
			  // Cleared before use so results from a previous call never mix with this feature's
			  // neighbours.
			  resultRecord.TWuh();
			  // The source record goes in first, so the result always holds the feature itself
			  // followed by its neighbours.
			  resultRecord.YWuC(rec);
			  for (int I = 0; I < str.Count; I++)
			  {
				resultRecord.YWuC(str[ I ] as xr6);
			  }
        
			  // Only the shape builder of the topology is called here; when no builder was created
			  // for the feature class this throws.
			  parent.hWCO().Manager().LoadShape( parent, resultRecord ) ;
		  }
		  finally
		  {
             {  object __rq = str ; LorlaRel.RTL.__Global.FreeObject(ref __rq); str = ((LorlaRel.RTL.TObjectList<object>)(__rq)); }
		  }  
		}

		/// <summary>
		/// Get list of neighbor features.
		/// </summary>
		/// <param name="layer">
		/// layer containing feature </param>
		/// <param name="rec">
		/// feature record
		/// </param>
		/// <returns>
		/// list of neighboring feature records
		/// </returns>
		internal LorlaRel.RTL.TObjectList<object>  GetNeighbors(
										arW layer ,
										xr6 rec
									  )
		{
		  qrw tr  ;
		  arW l1 ;
		  arW l2 ;
		  xr6 rt ;
		  brO fcs ;
		  int key ;

		  LorlaRel.RTL.TObjectList<object> nbl = new LorlaRel.RTL.TObjectList<object>() ;

		  // Each relation links a key column of one table to a key column of another; a neighbour
		  // is looked up for every relation whose two tables are both loaded.
		  for ( int I = 0; I < parent.hWCO().Relations().Count; I++ )
		  {
		    tr = (qrw)parent.hWCO().Relations()[ I ] ;

		    l1 = ( tr.RWG0 != null ) ? FindLayer( tr.RWG0 ) : null ;
		    l2 = ( tr.mWG6 != null ) ? FindLayer( tr.mWG6 ) : null ;

            if ( ( l1 != null ) && ( l2 != null ) && ( tr.RWG0 != null ) && ( tr.mWG6 != null ) )
            {
              fcs = rec.LWuk( tr.RWG0.Name ) ;
              if (fcs != null)
              {
                key = fcs.KWuX() ;
                // Lookups into the layer the feature came from are skipped, so a feature is never
                // reported as its own neighbour.
                if ( l2 != layer )
                {
                  rt = l2.vWCA( tr.mWG6.Name, key );
        		      if ( rt != null )
        		    	{
        			      // At most one neighbour record is added per relation.
        			      nbl.Add( rt );
        			    }        	
        		    }
              }
            }
		  }

		  return nbl ;
		} 

		/// <summary>
		/// Return layer with fcsName. Returns null if not found.
		/// </summary>
		/// <param name="name">
		/// name </param>
		/// <returns>
		/// found layer </returns>
		internal arW FindLayer(Rr9 name)
		{
			arW rr ;
			
			arW res = null ;
			
			for ( int I = 0; I < parent.hWCO().Layers().Count; I++ )
			{
			rr = parent.hWCO().Layers()[ I ] as arW ;
					
				// The first layer that has a column with this name wins, so two layers sharing a
				// column name resolve to the earlier one.
				if ( ( rr != null ) && ( rr.AWCV( name.Name ) != null ) )
				{
				  res = rr ;
				  break ;
				}
			}
			return res;
		}

		/// <summary>
		/// Destroy any internal objects
		/// </summary>
		protected internal override void doDestroy()
		{
		  resultRecord.TWuh() ;
          {  object __rq = resultRecord ; LorlaRel.RTL.__Global.FreeObject(ref __rq); resultRecord = ((xr6)(__rq)); }
		  
		  base.doDestroy();
		}

		/// <summary>
		/// Create an instance of the neighbor search
		/// </summary>
		/// <param name="parent">
		/// parent layer </param>
		public VpfNeighborNodes( gr4 parent ) :
		  base( )
		{
		  this.parent 	= parent ;

		  resultRecord    = new xr6();
		  current    = null ;

		  found = true ;
		  reopen = true ;
		}

		/// <summary>
		/// Open neighnode relations.
		/// </summary>
		/// <exception cref="Exception">
		/// Exception </exception>
		public bool Open()
		{
		  if ( reopen )
		  {
		    // Calls OpenNext until it returns false, either because a matching record was found or
		    // because the first layer has run out of records.
		    do {} while( OpenNext() ) ;
		    // Later calls reuse the last outcome until Results is read, which arms the search
		    // again.
		    reopen = false; 
		  }    
		  return found ;
		}

		/// <summary>
		/// Open next neighnode tables from related tile.
		/// </summary>
		/// <returns>
		/// True if successfully opened; otherwise false
		/// </returns>
		/// <exception cref="Exception">
		/// Exception </exception>
		public bool OpenNext()
		{
		  // Open  dynamically composition and neighnode tables 
		  // from related feature(ie. related tile) too convenient traversal.
		  
		  arW arr ;
		  int  i  ;
		  brO itm ;

		  bool Result = true ;
		  
		  arr = parent.hWCO().Layers()[0]  as arW ;
		  
          // Reset on every call so a stale match from an earlier pass is never reported.
          found = false ;
          current = null ;

		  if ( arr.hWCt() ) 
		  {
		    current = arr.LWCW() ;
          }
          try 
		    {
            if (current == null)
			  {
              found = false ;
              Result = false ;
              return Result;
			  }

            if (!LorlaRel.RTL.__Global.IsStringEmpty( parent.OWCj() ))
			  {
                i = 0; 
                itm = null;
                // The candidate column names are tried in order and the first one present in the
                // record is used.
                while (( itm == null  ) && (i < LorlaRel.RENNORIX.__Global.KK9.Length))
                {
                  itm = current.LWuk( LorlaRel.RENNORIX.__Global.KK9[ i ] ) ;
                  i++;
                }
                if (itm != null)
                {
                  // The value is trimmed before comparing, so padding stored in fixed-width fields
                  // does not stop a match.
                  if( parent.OWCj() == LorlaRel.RTL.__Global.Trim( itm.SWuQ() ) )
                  {
                    BuildNeighbors( arr,current );
                    found = true ;
                    // A match returns false to end the loop in Open.
                    Result = false ;
                  }
                }
              }
		    }
		    finally
		    {
		      {  object __rq = current ; LorlaRel.RTL.__Global.FreeObject(ref __rq); current = ((xr6)(__rq)); }
		    }
		  return Result ;
		}

		/// <summary>
		/// Close all datasets
		/// </summary>
		/// <exception cref="Exception">
		/// Exception </exception>
		public void Close()
		{
		  arW arr = parent.hWCO().Layers()[0] as arW ;
		  arr.gWCg();
		}

		/// <summary>
		/// Neighboring node results table 
		/// </summary>
		public xr6 Results()
		{
		  // Reading the results arms the next Open to search again.
		  reopen = true ;
		  return resultRecord ;
		}
	}
}
