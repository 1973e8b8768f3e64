/*
 * Loads the topological relations of one feature class from the fcs table under the data path.
 * Each fcs row whose trimmed feature_class equals the topology name passes to AddRelation. That
 * method opens the two named tables through the feature cache and records them as layers. It also
 * adds a qrw pair of their key columns and picks the shape builder from the second table's name.
 * Layers, relations, manager and feature cache are all built in the constructor and then read
 * through the accessor methods.
 */
using System ;

namespace Internal
{
	/// <summary>
	/// Topological relations between feature tables.
	/// </summary>
	class VpfTopology : LorlaRel.RTL.DRAROVEL_Object
	{
		private jro coverage ;
		private string path ;
		private LorlaRel.RTL.TObjectList<object> layers ; //of vpf.layer
		private LorlaRel.RTL.TObjectList<object> relations ; //of qrw
		private string topologyName ;
		private VpfTopologyShape manager ;
		private jrG featureCache ;

		/// <summary>
		/// AddRelation does nothing unless table1 exists under the data path; table2 is needed only
		/// for the second layer and the relation.
		/// </summary>
		internal void AddRelation( xr6 rec )
		{
		  string t1  ;
		  string k1  ;
		  string t2  ;
		  string k2  ;

		  t1 = rec.LWuk( "table1" ).SWuQ() ;
		  k1 = rec.LWuk( "table1_key" ).SWuQ() ;
		  t2 = rec.LWuk( "table2" ).SWuQ() ;
		  k2 = rec.LWuk( "table2_key" ).SWuQ() ;

		  arW l1 ;
		  arW l2 ;

		  string sPath = LorlaRel.RENNORIX.__Global.GetPathDirSep(DataPath()) + t1 ;
		  if ( LorlaRel.RENNORIX.__Global.SafeFileExists( sPath ) )
		  {
		    l1 = FeatureCache().GWCp( sPath ) ;
		    AddLayer( l1 ) ;

            string sPath1 ;

		    // n1 and n2 are the key columns that AWCV returns for table1_key and table2_key on
		    // their layers.
		    Rr9 n1 = l1.AWCV( k1 ) ;

		    sPath1 = LorlaRel.RENNORIX.__Global.GetPathDirSep(DataPath()) + t2 ;
		    
		    if( LorlaRel.RENNORIX.__Global.SafeFileExists( sPath1 ) )
            {
		      l2 = FeatureCache().GWCp( sPath1 ) ;
		      AddLayer( l2 ) ;

		      Rr9 n2 = l2.AWCV( k2 ) ;
		      bool f = false ;

              // A new relation is skipped only when an existing one holds the same pair in the
              // opposite order, with n2 first and n1 second.
              for ( int I = 0;I < Relations().Count; I++)
              {
                if (((qrw)Relations()[ I ]).RWG0.Name == n2.Name) 
                 {
                  if (((qrw)Relations()[ I ]).mWG6.Name == n1.Name)
                  {
                    f = true ;
                    break;
                  }
                 }
              }
              if( !f )
              {
                Relations().Add( new qrw( n1, n2 ) ) ;
              }
            }           
           
            // The manager is chosen even when table2's file is missing, from table2's name trimmed
            // and lowercased; " EDG " becomes "edg" and selects VpfEdgeShape.
            CreateManager( LorlaRel.RTL.__Global.LowerCase( LorlaRel.RTL.__Global.Trim(t2) ) ) ;
          }
		}

		/// <summary>
		/// Layers keeps each layer at most once, so tables named in several fcs rows are listed
		/// once.
		/// </summary>
		internal void AddLayer( arW layer )
		{
		  if ( Layers().IndexOf( layer ) < 0 )
		  {
		    Layers().Add( layer ) ;
		  }            
		}

		/// <summary>
		/// The first call with one of the five known names fixes the manager; unknown names leave
		/// it null, so a later call can still set it.
		/// </summary>
		internal void CreateManager( string fc )
		{
		  // keep an already created topology manager
		  if (manager != null)
		    return ;

          if (fc == "edg")
		  {
		    manager = new VpfEdgeShape()  ;
          }
		  else if (fc == "fac")
		  {
		    manager = new VpfFaceShape() ;
		  }
		  else if( fc == "cnd" )
		  {
		    manager = new VpfConnectedNodeShape() ;
		  }
		  else if( fc == "end" )
		  {
		    manager  = new VpfEntityNodeShape() ;              
		  }
		  else if( fc == "txt" )
		  {
		    manager = new VpfTextShape() ;
		  }
	      }

		/// <summary>
		/// Destroy any internal objects
		/// </summary>
		protected internal override void doDestroy()
		{
		  {  object __rq = layers ; LorlaRel.RTL.__Global.FreeObject(ref __rq); layers = ((LorlaRel.RTL.TObjectList<object>)(__rq)); }
		  {  object __rq = relations ; LorlaRel.RTL.__Global.FreeObject(ref __rq); relations = ((LorlaRel.RTL.TObjectList<object>)(__rq)); }
		  {  object __rq = manager ; LorlaRel.RTL.__Global.FreeObject(ref __rq); manager = ((VpfTopologyShape)(__rq)); }
		  {  object __rq = featureCache ; LorlaRel.RTL.__Global.FreeObject(ref __rq); featureCache = ((jrG)(__rq)); }
		  
		  base.doDestroy();
		}

		/// <summary>
		/// Create topology relation instance.
		/// </summary>
		/// <param name="spatial">
		/// parent spatial instance </param>
		/// <param name="topology">
		/// topology name </param>
		/// <param name="mpath">
		/// database path </param>
		/// <exception cref="Exception">
		/// Exception </exception>
		public VpfTopology( jro spatial, string topology, string mpath ) :
		  base( )
		{
		  coverage = spatial  ;
		  path = mpath    ;
		  topologyName = topology ;

		  layers = new LorlaRel.RTL.TObjectList<object>( false );
		  relations = new LorlaRel.RTL.TObjectList<object>() ;
		  featureCache = new jrG() ;
		  
		  arW   topo 	    ;
		  LorlaRel.RTL.TObjectList<object> 	tRecords 	;
		  int 	i 			;
		  xr6	rec         ;
		  string 	fc			;
		  
		  // Without an fcs file the topology stays empty: no layers, no relations and a null
		  // manager.
		  string fpt = LorlaRel.RENNORIX.__Global.GetPathDirSep(DataPath()) + "fcs" ;

		  if( LorlaRel.RTL.__Global.FileExists( fpt ) )
		  {
		    topo = new arW( fpt ) ;
            try{
		      tRecords = topo.DWCN(); 
              try{
		        for ( i = 0; i < tRecords.Count; i++ )
		      	{
				  rec = tRecords[ i ] as xr6;
		      	  fc = LorlaRel.RTL.__Global.Trim(rec.LWuk( "feature_class" ).SWuQ() ) ;

		      	  // Only rows for this topology's feature class are used, compared after trimming
		      	  // the feature_class value.
		      	  if(TopologyType() == fc)
		      	  {
		      	    AddRelation(rec) ;
                  }
		      	}
              }finally{  object __rq = tRecords ; LorlaRel.RTL.__Global.FreeObject(ref __rq); tRecords = ((LorlaRel.RTL.TObjectList<object>)(__rq)); }
            }finally{  object __rq = topo ; LorlaRel.RTL.__Global.FreeObject(ref __rq); topo = ((arW)(__rq)); }
		  }
		}

		/// <summary>
		/// Type of topology.
		/// </summary>
		/// <returns>
		/// topology
		/// </returns>
		/// <exception cref="Exception">
		/// Exception </exception>
		public string TopologyType( )
		{
		  {
		    // The topology type is the name given to the constructor, returned unchanged.
		    string Result = Topology();

		    return Result;
		  }
		}

		/// <summary>
		/// Parent VPF data.
		/// </summary>
		public jro Coverage
		{ get{ return coverage ; } }

		/// <summary>
		/// Path to data.
		/// </summary>
		[ System.Runtime.CompilerServices.SpecialName ]
		public string DataPath( ) { return path ; }

		/// <summary>
		/// List of layers.
		/// </summary>
		[ System.Runtime.CompilerServices.SpecialName ]
		public LorlaRel.RTL.TObjectList<object> Layers( ) { return layers ; }

		/// <summary>
		/// Structure of topological relations.
		/// </summary>
		[ System.Runtime.CompilerServices.SpecialName ]
		public LorlaRel.RTL.TObjectList<object> Relations( ) { return relations ; }

		/// <summary>
		/// Type of topology.
		/// </summary>
		[ System.Runtime.CompilerServices.SpecialName ]
		public string Topology( ) { return topologyName ; }

		/// <summary>
		/// Topology manage object.
		/// </summary>
		[ System.Runtime.CompilerServices.SpecialName ]
		public VpfTopologyShape Manager( ) { return manager ; }

		/// <summary>
		/// Structure for quick access to features.
		/// </summary>
		[ System.Runtime.CompilerServices.SpecialName ]
		public jrG FeatureCache( ) { return featureCache ; }
	}
}
