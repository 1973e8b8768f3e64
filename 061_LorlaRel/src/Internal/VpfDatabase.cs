using System ;

namespace Internal
{
	/// <summary>
	/// VPF database with its libraries.
	/// </summary>
	class VpfDatabase : LorlaRel.RTL.DRAROVEL_Object
	{
		private LorlaRel.RTL.TObjectList<object> libraries ;

		protected internal int GetLibraryCount()
		{
		// Libraries are all created in the constructor, so this count never changes afterwards.
		return libraries.Count;
		}

		protected internal irp GetLibrary( int I )
		{
		// An index out of range returns null rather than throwing.
		if (( I >= 0 ) && (I < libraries.Count))
		    return libraries[ I ] as irp;
		else
            return null;
		}

		/// <summary>
		/// Destroy any internal objects
		/// </summary>
		protected internal override void doDestroy()
		{
		 {  object __rq = libraries ; LorlaRel.RTL.__Global.FreeObject(ref __rq); libraries = ((LorlaRel.RTL.TObjectList<object>)(__rq)); }
		 base.doDestroy();
		}

		/// <summary>
		/// Create an instance 
		/// </summary>
		/// <exception cref="Exception">
		/// Exception </exception>
		public VpfDatabase( string path )
		   : 
		base( )
		{
		  libraries = new LorlaRel.RTL.TObjectList<object>();
		  
		  arW	lat 				;
		  LorlaRel.RTL.TObjectList<object>			tls 				;
		  int		i					;
		  irp	vpf 				;
		  xr6   rr ;
		  
		  string fpt = LorlaRel.RENNORIX.__Global.GetPathDirSep( path ) + "lat" ;

		  // With a library attribute table, one library is built per row of it; without one, the
		  // path itself is treated as a single library.
		  if ( LorlaRel.RENNORIX.__Global.SafeFileExists( fpt ) )		  
		  {  
		    lat = new arW( fpt ) ;
            try{
		      tls = lat.DWCN() ;
                  try{
		              for ( i = 0; i < tls.Count; i++ )
		              {
				        rr = tls[ i ] as xr6;
		                { 
		                  vpf = new irp( rr, path ) ;
		                  libraries.Add( vpf ) ;
                        }
		              }
                  }finally{  object __rq = tls ; LorlaRel.RTL.__Global.FreeObject(ref __rq); tls = ((LorlaRel.RTL.TObjectList<object>)(__rq)); }
            }finally{  object __rq = lat ; LorlaRel.RTL.__Global.FreeObject(ref __rq); lat = ((arW)(__rq)); }
		  }
		  else
		  {
            { 
              vpf = new irp( path ) ;
             	 libraries.Add( vpf ) ;
            }
		  }
		}

		/// <summary>
		/// Textual description.
		/// </summary>
		/// <returns>
		/// Description to display </returns>
		/// <exception cref="Exception">
		/// Exception </exception>
		public string Description()
		{
		  int i ;

		  // Library calls in the loop can return null, because they use the same range check as
		  // GetLibrary.
		  string res = "VPF database with " +  LorlaRel.RTL.__Global.IntToStr( LibraryCount() ) + " libraries:\n\r" ;

		  for ( i = 0; i < LibraryCount(); i++ )
		  {
		    // Only libraries that pass this check are listed, so the list can be shorter than the
		    // count shown in the header.
		    if ( Library( i ).yWhG() )
		  	res += Library( i ).OWhy() + "\r\n";
		  }
		  return res;
		}

		/// <summary>
		/// Number of libraries.
		/// </summary>
		[ System.Runtime.CompilerServices.SpecialName ]
		public int LibraryCount( )
		{ return GetLibraryCount(); }

		/// <summary>
		/// Library instance accessors.
		/// </summary>
		/// <param name="i">
		/// Library index [0..Count-1].
		/// </param>
		/// <returns>
		/// Library instance.
		/// </returns>
		[ System.Runtime.CompilerServices.SpecialName ]
		public irp Library( int i )
		{
         return GetLibrary( i ) ;
		}
	}
}
