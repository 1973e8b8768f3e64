namespace LorlaRel.RENNORIX
{
	using System;
	using System.IO ;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

    using LorlaRel.RTL;
    using Internal;

	/// <summary>
	/// Class responsible for OSM importing and exporting.
	/// </summary>
	public class DRAROVEL_OSMImporter : DRAROVEL_ObjectDisposable
	{
		internal Object importer ;
        internal IGIS_Viewer viewer ;
		internal TGetStrProc logEvent ;

		/// <summary>
		/// Create instance of a Import class.
		/// </summary>
		public DRAROVEL_OSMImporter( IGIS_Viewer _viewer )
		{
			viewer = _viewer ;
		}
		
		/// <summary>
		/// Called internally. Should not be overloaded or called explicietly.
		/// </summary>
		protected internal override void doDestroy()
		{
            Object obj = importer;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
			importer = null;
			base.doDestroy();
		}
		
		/// <summary>
		/// <para>Loads an OSM file. Version 0.6 or later (http://wiki.openstreetmap.org/wiki/OSM_XML).</para>
		/// </summary>
		/// <param name="_file">
		/// Path to a file.</param>
        public void ImportOSMFile( String _file )
        {
			// A new importer replaces any previous one on each call; the export methods need one
			// to exist first.
			importer = new T_OsmProvider (_file, viewer, logEvent ) ;
			// When both checks succeed the import ends here; otherwise the fallback step runs.
			if ((importer as T_OsmProvider).OpenDatabase() && (importer as T_OsmProvider).IsDatabaseValid())
				return;

            (importer as T_OsmProvider).LoadOSMFile() ;
        }

		/// <summary>
		/// Exports points to OSM file.
		/// </summary>
		/// <param name="_layer">
		/// layer to export
		/// </param>
		public void ExportOsmPoints(DRAROVEL_LayerVector _layer)
		{
            // Busy notifications are sent only when a busy handler is present; release runs even
            // if export throws.
            if ((importer as T_OsmProvider).vwr != null)
			    ((importer as T_OsmProvider).vwr).BusyPrepare( _layer, LorlaRel.RTL.__Global.Format( __Global._rsrc( __Global.GIS_RS_BUSY_EXPORT ), new Object[] { _layer.Name } ) );
			try {
				(importer as T_OsmProvider).buildPoints(_layer);
			}
			finally {
                if ((importer as T_OsmProvider).vwr != null)
			        ((importer as T_OsmProvider).vwr).BusyRelease( _layer );
			}
		}

		/// <summary>
		/// Exports lines to OSM file.
		/// </summary>
		/// <param name="_layer">
		/// layer to export
		/// </param>
		public void ExportOsmLines(DRAROVEL_LayerVector _layer)
		{
            if ((importer as T_OsmProvider).vwr != null)
                ((importer as T_OsmProvider).vwr).BusyPrepare(_layer, LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_EXPORT), new Object[] { _layer.Name }));
            try
            {
                (importer as T_OsmProvider).buildLines( _layer);
			}
			finally {
                if ((importer as T_OsmProvider).vwr != null)
                    ((importer as T_OsmProvider).vwr).BusyRelease(_layer);
			}
		}

		/// <summary>
		/// Exports polygons to OSM file.
		/// </summary>
		/// <param name="_layer">
		/// layer to export
		/// </param>
		public void ExportOsmPolygons(DRAROVEL_LayerVector _layer)
		{
            if ((importer as T_OsmProvider).vwr != null)
                ((importer as T_OsmProvider).vwr).BusyPrepare(_layer, LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_EXPORT), new Object[] { _layer.Name }));
            try
            {
                (importer as T_OsmProvider).buildPolygons(_layer);
			}
			finally {
                if ((importer as T_OsmProvider).vwr != null)
                    ((importer as T_OsmProvider).vwr).BusyRelease(_layer);
			}
		}

		/// <summary>
		/// Set log event
		/// </summary>
		public TGetStrProc ImportLogEvent
		{
			set {
				logEvent = value;
			}

			get {
				return logEvent;
			}
		}
	}
}
