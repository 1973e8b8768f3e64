namespace Internal {
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;
	using Global = LorlaRel.RTL.__Global;


	/// <summary>
	///   Class for managing access to particular much data files and cached parameters.
	/// </summary>
	internal class VPFTableManager : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		///   List of opened tables.
		/// </summary>
		private global::LorlaRel.RTL.TStringList _NETGIS_items ;

		protected internal override void doDestroy() {
			int i;
			VPFTableReader reader;
			object tmp;

			// The manager owns every cached reader and frees each one before the list itself.
			for( i = 0; i < _NETGIS_items.Count; i++ )
			{
				reader = _NETGIS_items.get_Objects( i ) as VPFTableReader;
				tmp = reader;
				Global.FreeObject( ref tmp );
				reader = (VPFTableReader)tmp;
			}
			tmp = _NETGIS_items;
			Global.FreeObject( ref tmp ) ;
			_NETGIS_items = (global::LorlaRel.RTL.TStringList) tmp;

			base.doDestroy( );
		}

		/// <summary>
		///   Create an instance of a class.
		/// </summary>
		public VPFTableManager()
		{
// Sorted is set so that Find can locate a filename in the list. A filename is matched only in
// exactly the form it was cached under.
_NETGIS_items = new global::LorlaRel.RTL.TStringList () ;_NETGIS_items.Sorted = true ;
		}

		/// <summary>
		///   Get reader to VPF tables.
		/// </summary>
		/// <param name="filename">
		///   fcs/fca filename
		/// </param>
		/// <returns>
		///   local reader
		/// </returns>
		public VPFTableReader GetReader(
								  string filename
								  )
		{
			VPFTableReader vqr1;
			int rid1;
			VPFTableReader result;

			rid1 = 0 ;
			result = null ;

			// The same reader, with its shared stream position, is returned for repeated requests.
			// Callers must seek before reading.
			if( _NETGIS_items.Find( filename, ref rid1 ) )
				result = _NETGIS_items.get_Objects( rid1 ) as VPFTableReader;
			else
			{
				// A missing file gives null and is not cached, so later calls check for it again.
				if( Global.FileExists( filename ) )
				{
					vqr1 = new VPFTableReader( filename ) ;
					result = vqr1;
					_NETGIS_items.AddObject( filename, (object)vqr1 ) ;
				}
			}

			return result ;
		}
	}
}
