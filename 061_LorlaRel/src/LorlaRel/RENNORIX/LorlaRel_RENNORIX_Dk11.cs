/*
 * Builds an in-memory model of a VPF vector database on disk and streams its features into a
 * parent reader. VPFDataBase reads the lat table, or treats the path as one library, and makes a
 * VPFLibrary per row. Each library reads its cat table into coverages and a tile map. Each
 * VPFFeatureClass reads its fcs table to gather its files and the column pairs that join them.
 * VPFFeatureType.ReadAll drives a VPFFeatureReader, which walks the class's first file, filters
 * rows by FACC code, merges joined rows into one reused SimpleFeature and passes it to a geometry
 * factory before the parent builds the shape.
 */
using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;
namespace LorlaRel.RENNORIX {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Device.Location;
    using System.Management;
    using ADOX;
	using Proj = LorlaRel.RENNORIX.MapProjection;
	using RTL  = LorlaRel.RTL;
    using RENNORIX  = LorlaRel.RENNORIX;

    /// <summary>
    /// One kind of feature inside a feature class, with the layer name, description and shape type
    /// used when its rows are read.
    /// </summary>
    internal class VPFFeatureType  {
        /// <summary>
        /// Empty when the type was made from a feature class alone; VPFFeatureReader then accepts
        /// every row instead of filtering by this code.
        /// </summary>
        internal string FFaccCode;

        /// <summary>
        /// Upper-cased name derived from the description plus a shape suffix, or from the feature
        /// class name; it is matched exactly by VPFLibrary.getSchema.
        /// </summary>
        internal string FTypeName;

        internal string FTableName;

        internal string FDescription;

        internal VPFFeatureClass FFeatureClass;

        internal DRAROVEL_ShapeType FShapeType; 
        /// <summary>
        /// Built from one row that carries value, table and description attributes; each is trimmed
        /// before use.
        /// </summary>
        public VPFFeatureType( VPFFeatureClass _featureClass, SimpleFeature _feature )  {
            FFeatureClass = _featureClass;
            FFaccCode = RTL.__Global.Trim( _feature.GetValue( "value" ).AsString );
            FTableName = RTL.__Global.Trim( _feature.GetValue( "table" ).AsString );
            FDescription = RTL.__Global.Trim( _feature.GetValue( "description" ).AsString );

            var desc = FDescription;
            // The shape kind comes from the character at index 1 of the upper-cased table
            // extension. If the extension comes back as .LFT, index 1 holds L, so the type becomes
            // an Arc and the description gets " Line".
            var tableextension = RTL.__Global.UpperCase( __Global.GetFileExt( TableName ) );
            if( !RTL.__Global.IsStringEmpty( tableextension ) ) {
                if ( tableextension[1] == 'A')  // A - Area
                {
                    FShapeType = DRAROVEL_ShapeType.Polygon ;
                    desc += " Area" ;
                } else if ( tableextension[1] == 'L')  // L - Line
                {
                    FShapeType = DRAROVEL_ShapeType.Arc ;
                    desc += " Line" ;
                } else if ( tableextension[1] == 'P')  // P - Point
                {
                    FShapeType = DRAROVEL_ShapeType.Point ;
                    desc += " Point" ;
                } else        // T - Text
                {
                    FShapeType = DRAROVEL_ShapeType.Point ;
                    desc += " Text" ;
                }
            }
            // Upper-casing happens before the replacements, so "Road/Trail" with a line table
            // becomes "ROAD/TRAIL LINE" at this point. Spaces, slashes and parentheses are then
            // passed to StringReplace to be swapped for underscores.
            desc = RTL.__Global.UpperCase(desc);
            desc = RTL.__Global.StringReplace(desc, " ", "_", 1);
            desc = RTL.__Global.StringReplace(desc, "/", "_", 1);
            desc = RTL.__Global.StringReplace(desc, "(", "_", 1);
            desc = RTL.__Global.StringReplace(desc, ")", "_", 1);
            FTypeName = desc;
        }

        /// <summary>
        /// Used for a feature class with no FACC code. The empty code makes the reader take every
        /// row, and the type name is the class name upper-cased.
        /// </summary>
        public VPFFeatureType( VPFFeatureClass _featureClass )  {
            FFeatureClass = _featureClass;
            FFaccCode = "";
            FTypeName = RTL.__Global.UpperCase( _featureClass.TypeName );
        }
        /// <summary>
        /// Reports progress first, then reads every matching feature and has the parent build a
        /// shape for each. The reader is disposed when the loop ends.
        /// </summary>
        public void ReadAll( DRAROVEL_FileVPF _parent, ref bool _abort ) {
            VPFFeatureType _this = this;
            // BusyPos rises by one per feature type read, whether or not it yields any rows.
            _parent.BusyPos = _parent.BusyPos + 1;
            _parent.FOnBusy(_parent, new DRAROVEL_BusyEventArgs( _parent.BusyPos, _parent.BusyCount, _abort ));
            using( var reader = new VPFFeatureReader( this ) ) {
                var count = 0 ;
                while ( reader.HasNext() ) {
                    var feature = reader.GetCurrent();
                    ++count ;
                    // The layer is announced only on the first feature, so a type with no matching
                    // rows never creates a layer. For coverage "trans" and type "ROAD_LINE" the
                    // layer name would be "trans_ROAD_LINE".
                    if ( count == 1 )
                      _parent.FOnSetLayer(     _this.FeatureClass.Coverage.Name + "_" + _this.TypeName,
                                               _this.FeatureClass.Coverage.Description + "\\" + _this.Description,
                                               _this.FeatureClass.Coverage.Name + "\\" + FTableName,
                                               FShapeType
                                            ) ;
                    feature.BuildShape(_parent);
                }
            }
        }
        /// <summary>
        /// Returns the table name followed by the type name in parentheses.
        /// </summary>
        public string GetInfo() {
            VPFFeatureType _this = this;
            string result ;
            result = _this.TableName + " (" + _this.TypeName + ")" ;
            return result;
        }
        public string FaccCode {
            get {
                return FFaccCode ;
            }
        }
        public string TypeName {
            get {
                return FTypeName ;
            }
        }
        public string TableName {
            get {
                return FTableName ;
            }
        }
        public string Description {
            get {
                return FDescription ;
            }
        }
        public VPFFeatureClass FeatureClass {
            get {
                return FFeatureClass ;
            }
        }
        public DRAROVEL_ShapeType ShapeType {
            get {
                return FShapeType ;
            }
        }
    }

    /// <summary>
    /// Forward-only iterator over one feature type. It reads rows of the class's first file and
    /// yields those whose FACC code matches, merged with rows of joined tables.
    /// </summary>
    internal class VPFFeatureReader : DRAROVEL_Object {
        /// <summary>
        /// Set by ReadNext when a matching row was loaded into currentFeature; HasNext returns it.
        /// </summary>
        internal bool fhasNext;

        /// <summary>
        /// True when the next HasNext must advance. It starts true, and GetCurrent sets it again,
        /// so repeated HasNext calls without GetCurrent do not skip rows.
        /// </summary>
        internal bool nextCalled;

        /// <summary>
        /// Single SimpleFeature reused for every yielded row. Its values are cleared and refilled
        /// on each advance, so callers must finish with one feature before asking for the next.
        /// </summary>
        internal SimpleFeature currentFeature;

        internal SimpleFeature currentRow;

        internal VPFFeatureType featureType;
        /// <summary>
        /// Fills currentFeature with the primary row's values, then the values of each linked row
        /// in join order, and lets a geometry factory set its geometry.
        /// </summary>
        internal void retrieveObject( VPFFile _file, SimpleFeature _row ) {
            VPFFeatureReader _this = this;
            using( var list = _this.generateFileRowMap( _file, _row ) ) {

                currentFeature.ClearValues();
                currentFeature.CopyValues( _row );

                for ( int i = 0, stop_ = list.Count - 1 ; i <= stop_ ; i++ )
                    currentFeature.CopyValues( list[i] as SimpleFeature ) ;
                    
                ( featureType.FeatureClass.GeometryFactory ?? new VPFGeometryFactory() ).CreateGeometry( featureType, currentFeature );
            }
        }

        /// <summary>
        /// For each join pair of the feature class, reads the key from the current row and fetches
        /// the matching row from the other table. If the row holds 42 in the first column, file2 is
        /// asked for the row whose second column equals 42. The caller owns and disposes the
        /// returned list.
        /// </summary>
        internal RTL.TObjectList<object> generateFileRowMap( VPFFile _file, SimpleFeature _row ) {
            VPFFeatureReader _this = this;
            RTL.TObjectList<object> list ;
            ColumnPair join;
            VPFFile file1, file2;
            SimpleFeature linkedFeature ;
            FieldValue currFieldValue;
            int reference;

            list = new RTL.TObjectList<object>() ;

            for ( int i = 0, stop_ = featureType.FeatureClass.JoinList.Count - 1 ; i <= stop_ ; i++ ) {
                join = featureType.FeatureClass.JoinList[i] as ColumnPair ;
                file1 = _this.getVPFFile( join.column1 );
                file2 = _this.getVPFFile( join.column2 );

                // Both columns must be found in the class's files, otherwise the join is skipped
                // for this row.
                if ((file1 != null) && (file2 != null)) {
                    if ( (join.column1 != null) && (join.column2 != null) ) {
                        currFieldValue = _row.GetValue( join.column1.Name);
                        if ( currFieldValue != null ) {
                            reference = currFieldValue.AsInteger ;
                            // Linked rows are collected only from a file other than the one being
                            // read.
                            if ( file2 != _file ) {
                                linkedFeature = file2.GetRowFromId( join.column2.Name, reference ) ;
                                if ( linkedFeature != null )
                                    list.Add( linkedFeature );
                            } else {
                                currFieldValue = _row.GetValue( join.column2.Name) ;
                                if ( ( currFieldValue != null ) && ( currFieldValue.AsInteger == reference ) ) {

                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the first file in FileList that has a column with the given name, or null when
        /// no file has one. Lookup is by column name, not by the column object.
        /// </summary>
        internal VPFFile getVPFFile( VPFColumn _column ) {
            VPFFile currFile = null;

            for ( int i = 0, stop_ = featureType.FeatureClass.FileList.Count - 1 ; i <= stop_ ; i++ ) {
                currFile = featureType.FeatureClass.FileList[i] as VPFFile ;
                if ( ( currFile != null ) && ( currFile.GetColumn( _column.Name ) != null ) )
                    return currFile;
            }

            return null;
        }
        /// <summary>
        /// Clears and frees the reused feature; a feature obtained from GetCurrent is no longer
        /// usable after the reader is disposed.
        /// </summary>
        protected internal override void doDestroy() {
            currentFeature.ClearValues();
            RTL.__Global.FreeObject(ref currentFeature );
            base.doDestroy();
        }
        public VPFFeatureReader( VPFFeatureType _type )  {
            featureType = _type;
            fhasNext = true;
            nextCalled = true;
            currentFeature = new SimpleFeature() ;
            currentRow = null;
        }
        /// <summary>
        /// Advances only when nextCalled is set. ReadNext returns true for each row it skips, so
        /// the loop runs until a row matches or the file is exhausted, and fhasNext tells which of
        /// the two happened.
        /// </summary>
        public bool HasNext() {
            VPFFeatureReader _this = this;
            bool result ;
            if ( nextCalled ) {
                while ( _this.ReadNext() ) {}
                nextCalled = false ;
            }
            result = fhasNext;
            return result;
        }
        /// <summary>
        /// Reads one row from the class's first file. Returns false to stop the HasNext loop,
        /// either because a matching row was loaded or because no rows remain. Returns true when a
        /// row was read but rejected.
        /// </summary>
        public bool ReadNext() {
            VPFFeatureReader _this = this;
            VPFFile file;
            int ind;
            FieldValue fieldValue;
            bool result = true;
            file = featureType.FeatureClass.FileList[0] as VPFFile;

            // Cleared up front so that a rejected row or an exhausted file leaves fhasNext false.
            fhasNext = false ;
            currentRow = null;
            if ( file.HasNext() )
                currentRow = file.ReadFeature();
            try {
                if ( currentRow == null ) {
                    fhasNext = false ;
                    result = false ;
                } else if ( ! RTL.__Global.IsStringEmpty( featureType.FaccCode ) ) {
                    // Attribute names from ALLOWED_FCODE_ATTRIBUTES are tried in order, and the
                    // first one present in the row supplies the code. A row with none of them is
                    // skipped.
                    ind = 0 ;
                    fieldValue = null ;
                    while ( ( fieldValue == null ) && ( ind < __Global.ALLOWED_FCODE_ATTRIBUTES.Length ) ) {
                        fieldValue = currentRow.GetValue( __Global.ALLOWED_FCODE_ATTRIBUTES[ind] ) ;
                        ++ind ;
                    }
                    // The comparison is exact after trimming only the row's value, so case must
                    // agree.
                    if ( ( fieldValue != null ) && ( featureType.FaccCode == RTL.__Global.Trim( fieldValue.AsString ) ) ) {
                        _this.retrieveObject( file, currentRow ) ;
                        fhasNext = true ;
                        result = false ;
                    }
                } else {
                    _this.retrieveObject( file, currentRow ) ;
                    fhasNext = true ;
                    result = false ;
                }
            } finally {
                RTL.__Global.FreeObject(ref currentRow );
            }
            return result;
        }
        /// <summary>
        /// Rewinds the first file only, leaving fhasNext and nextCalled as they are.
        /// </summary>
        public void Reset() {
            VPFFile file = featureType.FeatureClass.FileList[0] as VPFFile;
            file.Reset();
        }
        /// <summary>
        /// Returns the shared feature and arms the next HasNext to advance. It must follow a
        /// HasNext that returned true.
        /// </summary>
        public SimpleFeature GetCurrent() {

            nextCalled = true ;

            SimpleFeature result = currentFeature;
            return result;
        }
    }

    /// <summary>
    /// One library directory: its bounding box, its coverages read from the cat table, and a tile
    /// map built from a tileref coverage.
    /// </summary>
    internal class VPFLibrary : DRAROVEL_Object {
        internal double xmin;

        internal double ymin;

        internal double xmax;

        internal double ymax;

        internal string directory;

        internal string libraryName;

        internal RTL.TObjectList<object> coverages;

        /// <summary>
        /// Maps tile id to tile name; it stays empty unless a coverage named tileref is found.
        /// </summary>
        internal RTL.TStringList FtileMap;

        /// <summary>
        /// True only when the library directory existed when the library was constructed; an
        /// invalid library loads no coverages.
        /// </summary>
        internal bool FisValid;
        /// <summary>
        /// Does nothing for an invalid library or for a directory whose file name is "rference".
        /// Otherwise it makes one coverage per row of the cat table.
        /// </summary>
        internal void setCoverages() {
            VPFLibrary _this = this;
            if ( ! _this.IsValid )
                return;

            if ( RTL.__Global.ExtractFileName( directory ) != "rference" ) {
                VPFCoverage coverage;
                SimpleFeature currentFeature;
                string catalogPath;
                catalogPath = __Global.GetPathDirSep( directory ) + "cat";
                using( var catalog = new VPFFile( catalogPath ) ) {
                    using( RTL.TObjectList<object> catalogRows = catalog.ReadAllRows() ) {
                        for ( int i = 0, stop_ = catalogRows.Count - 1 ; i <= stop_ ; i++ ) {
                            currentFeature = catalogRows[i] as SimpleFeature ;
                            coverage = new VPFCoverage( _this, currentFeature, __Global.GetPathDirSep( directory ) );
                            coverages.Add( coverage );
                            // The check ignores case; the tile map is filled as soon as the
                            // tileref coverage is created.
                            if ( RTL.__Global.CompareText(coverage.Name,"tileref")==0 ) {
                                _this.createTilingSchema( coverage ) ;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads every row of the coverage's first feature type's first file and maps each id value
        /// to its tile_name. A later row with the same id overwrites an earlier one.
        /// </summary>
        internal void createTilingSchema( VPFCoverage _coverage ) {
            VPFFeatureType tile = _coverage.get_FeatureType( 0 );
            VPFFile tileFile = tile.FeatureClass.FileList[0] as VPFFile ;
            using( RTL.TObjectList<object> features = tileFile.ReadAllRows() ) {
                SimpleFeature element;
                string id, name;
                for ( int i = 0, stop_ = features.Count - 1 ; i <= stop_ ; i++ ) {
                    element = features[i] as SimpleFeature ;
                    id = element.GetValue("id").AsString;
                    name = element.GetValue("tile_name").AsString;
                    FtileMap.set_Values(id, name);
                }
            }
        }

        /// <summary>
        /// Searches the coverages in order, and their feature types in order, and returns the first
        /// whose TypeName equals the given name exactly. It returns null when nothing matches.
        /// </summary>
        internal VPFFeatureType getSchema( string _typeName ) {
            VPFFeatureType schema;
            bool found;
            VPFFeatureType result = null;
            found = false;

            for ( int i = 0, stop_ = coverages.Count - 1 ; i <= stop_ ; i++ ) {
                for ( int j = 0, stop_1 = (coverages[i] as VPFCoverage).FeatureTypeCount - 1 ; j <= stop_1 ; j++ ) {
                    schema = (coverages[i] as VPFCoverage).get_FeatureType(j);
                    if ( schema.TypeName == _typeName ) {
                        result = schema;
                        found = true;
                        break ;
                    }
                }
                if ( found )
                    break ;
            }

            return result;
        }
        protected internal int getCoverageCount() {
            int result ;
            result = coverages.Count;
            return result;
        }
        /// <summary>
        /// Out-of-range indexes, including negative ones, return null instead of raising.
        /// </summary>
        protected internal VPFCoverage getCoverage( int _idx ) {
            VPFCoverage result ;
            if ( (_idx>=0)&&(_idx<coverages.Count) ) {
                    result = coverages[_idx] as VPFCoverage;
            } else {
                result = null;
            }
            return result;
        }
        protected internal string getTileMap( string _name ) {
            string result ;
            result = FtileMap.get_Values(_name);
            return result;
        }
        /// <summary>
        /// Frees the coverage list and the tile map.
        /// </summary>
        protected internal override void doDestroy() {
            RTL.__Global.FreeObject(ref coverages );
            RTL.__Global.FreeObject(ref FtileMap );
            base.doDestroy();
        }
        /// <summary>
        /// Built from one row of the database's lat table. The path is joined directly to
        /// library_name, so it must already end with a separator.
        /// </summary>
        public VPFLibrary( SimpleFeature _libraryFeature, string _path )  {
            xmin = _libraryFeature.GetValue("xmin").AsDouble;
            ymin = _libraryFeature.GetValue("ymin").AsDouble;
            xmax = _libraryFeature.GetValue("xmax").AsDouble;
            ymax = _libraryFeature.GetValue("ymax").AsDouble;
            libraryName = _libraryFeature.GetValue("library_name").AsString;
            directory = _path + libraryName;
            FisValid = RTL.__Global.DirectoryExists( directory );
            coverages = new RTL.TObjectList<object>() ;
            FtileMap = new RTL.TStringList() ;
            // Runs last, because it needs directory, coverages and the tile map assigned first.
            setCoverages();
        }
        /// <summary>
        /// Treats the given path as the library itself. It reads bounds and name from the first row
        /// of its lht table, and any missing bound falls back to the whole world, -180..180 by
        /// -90..90.
        /// </summary>
        public VPFLibrary( string _path )  {
            string lhtFile;

            lhtFile = _path + "lht";
            if ( __Global.SafeFileExists(lhtFile) ) {
                using( var lhtFile_ = new VPFFile( lhtFile ) ) {
                    // Only the first row of the lht table is read.
                    lhtFile_.Reset();
                    using( var lhtFeature = lhtFile_.ReadFeature() ) {
                        if ( lhtFeature.HasValue( "xmin" ) )
                            xmin = lhtFeature.GetValue("xmin").AsDouble;
                        else
                            xmin = -180;
                        if ( lhtFeature.HasValue( "ymin" ) )
                            ymin = lhtFeature.GetValue("ymin").AsDouble;
                        else
                            ymin = -90;
                        if ( lhtFeature.HasValue( "xmax" ) )
                            xmax = lhtFeature.GetValue("xmax").AsDouble;
                        else
                            xmax = 180;
                        if ( lhtFeature.HasValue( "ymax" ) )
                            ymax = lhtFeature.GetValue("ymax").AsDouble;
                        else
                            ymax = 90;
                        libraryName = lhtFeature.GetValue("library_name").AsString;
                    }
                }
            } else {
                xmin = -180;
                ymin = -90;
                xmax = 180;
                ymax = 90;
                libraryName = RTL.__Global.ExtractFilePath( directory );
            }
            // The directory is the path itself, so coverage paths are built under it.
            directory = _path;
            FisValid = RTL.__Global.DirectoryExists( directory );
            coverages = new RTL.TObjectList<object>() ;
            FtileMap = new RTL.TStringList() ;
            setCoverages();
        }
        /// <summary>
        /// One header line with name, bounds and coverage count, then one line per coverage from
        /// its own GetInfo.
        /// </summary>
        public string GetInfo() {
            string result ;
            result = RTL.__Global.Format( " Library %s (%f,%f,%f,%f) with %d coverages:\r\n", new object[]{ libraryName ,  xmin ,  ymin ,  xmax ,  ymax ,  coverages.Count } );
            for ( int i = 0, stop_ = coverages.Count - 1 ; i <= stop_ ; i++ )
                result = result + (coverages[i] as VPFCoverage).GetInfo() + "\r\n" ;
            return result;
        }
        /// <summary>
        /// Finds the feature type by exact name and rewinds its class's first file, so the new
        /// reader starts at the first row.
        /// </summary>
        public VPFFeatureReader GetFeatureReader( string _typeName ) {
            VPFLibrary _this = this;
            VPFFeatureType schema = _this.getSchema( _typeName );
            (schema.FeatureClass.FileList[0] as VPFFile).Reset();
            VPFFeatureReader result = new VPFFeatureReader( schema );
            return result;
        }

        /// <summary>
        /// Reads every coverage when the parent has no category. Otherwise it reads only coverages
        /// whose Name equals the category exactly. The loop stops after any coverage sets the abort
        /// flag.
        /// </summary>
        public void ReadAll( DRAROVEL_FileVPF _parent ) {
            VPFLibrary _this = this;
            bool abort = false;
            for ( int i = 0, stop_ = _this.CoverageCount - 1 ; i <= stop_ ; i++ ) {
                if ( RTL.__Global.IsStringEmpty( _parent.Category ) ) {
                    _this[i].ReadAll( _parent, ref abort);
                } else {
                    if ( _this[i].Name == _parent.Category ) {
                        _this[i].ReadAll( _parent, ref abort);
                    }
                }
                if ( abort )
                    break;
            }
        }
        public int CoverageCount {
            get {
                VPFLibrary _this = this;
                return _this.getCoverageCount();
            }
        }       
        /// <summary>
        /// Exposed under the name Coverage for callers that use named indexers; it returns null for
        /// an index out of range.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Coverage")]
        public VPFCoverage this[int _idx] {
            get {
                VPFLibrary _this = this;
                return _this.getCoverage(_idx);
            }
        }    
        public string get_TileMap( string _name ) {
            VPFLibrary _this = this;
            return _this.getTileMap(_name);
        }              
        public bool IsValid {
            get {
                return FisValid ;
            }
        }
    }

    /// <summary>
    /// Root of a VPF database: a list of libraries, loaded once in the constructor.
    /// </summary>
    internal class VPFDataBase : DRAROVEL_Object {
        internal RTL.TObjectList<object> libraries;
        protected internal int getLibCount() {
            int result ;
            result = libraries.Count;
            return result;
        }
        protected internal VPFLibrary getLibrary( int _idx ) {
            VPFLibrary result ;
            if ( (_idx>=0)&&(_idx<libraries.Count) ) {
                    result = libraries[_idx] as VPFLibrary;
            } else {
                result = null;
            }
            return result;
        }
        /// <summary>
        /// Frees the library list.
        /// </summary>
        protected internal override void doDestroy() {
            RTL.__Global.FreeObject(ref libraries );
            base.doDestroy();
        }
        /// <summary>
        /// With a lat table, one library is made per row, even when that library's directory is
        /// missing. Without one, the path itself is treated as a single library.
        /// </summary>
        public VPFDataBase( string _path )  {
            libraries = new RTL.TObjectList<object>();
            VPFFile file;
            RTL.TObjectList<object> rows;
            VPFLibrary library;
            SimpleFeature row;
            string latFile = __Global.GetPathDirSep(_path) + "lat";
            if ( __Global.SafeFileExists( latFile ) ) {
                using( file = new VPFFile( latFile ) ) {
                    using( rows = file.ReadAllRows() ) {
                        for ( int i = 0, stop_ = rows.Count - 1 ; i <= stop_ ; i++ ) {
                            row = rows[i] as SimpleFeature ;
                            library = new VPFLibrary( row, _path );
                            libraries.Add( library );
                        }
                    }
                }
            } else {
                library = new VPFLibrary( _path ) ;
                libraries.Add( library );
            }
        }
        /// <summary>
        /// The header counts every library, but only valid libraries add their details.
        /// </summary>
        public string GetInfo() {
            VPFDataBase _this = this;
            string result ;
            result = "VPF database with " + RTL.__Global.IntToStr( _this.LibraryCount ) + " libraries:\n\r" ;
            for ( int i = 0, stop_ = _this.LibraryCount - 1 ; i <= stop_ ; i++ ) {
                if ( _this[i].IsValid )
                    result = result + _this[i].GetInfo() + "\r\n" ;
            }
            return result;
        }
        public int LibraryCount {
            get {
                VPFDataBase _this = this;
                return _this.getLibCount();
            }
        }
        /// <summary>
        /// Exposed under the name VLibrary; it returns null for an index out of range.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("VLibrary")]
        public VPFLibrary this[int _idx] {
            get {
                VPFDataBase _this = this;
                return _this.getLibrary(_idx);
            }
        }
    }

    /// <summary>
    /// One feature class of a coverage. It collects the files its fcs rows name, the column pairs
    /// that join them, and the geometry factory chosen from the joined table name.
    /// </summary>
    internal class VPFFeatureClass : DRAROVEL_Object {
        internal VPFCoverage Fcoverage;

        internal string FdirectoryName;

        /// <summary>
        /// Files in the order first added. The first entry is the table that VPFFeatureReader walks
        /// row by row.
        /// </summary>
        internal RTL.TObjectList<object> FfileList;

        /// <summary>
        /// ColumnPair entries, each naming a key column in one file and the matching column in
        /// another.
        /// </summary>
        internal RTL.TObjectList<object> FjoinList;

        internal string FtypeName;

        /// <summary>
        /// Stays null until an fcs row names a known geometry table; only the first known table
        /// sets it.
        /// </summary>
        internal VPFGeometryFactory FgeometryFactory;

        internal VPFFileStore FfileStore;
        /// <summary>
        /// Adds one fcs relation. The first table must exist or the row is ignored entirely. The
        /// second table is added and joined only if it exists too, while the geometry factory is
        /// chosen from the second table's name in either case.
        /// </summary>
        internal void addFCS( SimpleFeature _row ) {
            VPFFeatureClass _this = this;
            string table1 = _row.GetValue( "table1").AsString;
            string table1key = _row.GetValue( "table1_key").AsString;
            string table2 = _row.GetValue( "table2").AsString;
            string table2key = _row.GetValue( "table2_key").AsString;

            VPFFile file1, file2;
            string path = __Global.GetPathDirSep(_this.DirectoryName) + table1;
            if ( __Global.SafeFileExists( path ) ) {
                file1 = _this.FileStore.GetFile( path );
                // Deduplicated by reference, so each file is listed once, and the first table1
                // seen becomes FileList[0].
                _this.addFileToTable( file1 );
                VPFColumn column1 = file1.GetColumn(table1key);

                string path_ ;
                path_ = __Global.GetPathDirSep( _this.DirectoryName ) + table2;
                if ( __Global.SafeFileExists( path_ ) ) {
                    file2 = _this.FileStore.GetFile( path_ );
                    _this.addFileToTable( file2);
                    VPFColumn column2 = file2.GetColumn(table2key);

                    bool found = false;
                    // A pair is skipped when the same join already exists with its columns in
                    // reverse order, so A-to-B and B-to-A are stored once.
                    for ( int i = 0, stop_ = _this.JoinList.Count - 1 ; i <= stop_ ; i++ ) {
                        if ( ( ( _this.JoinList[i] as ColumnPair ).column1.Name == column2.Name ) && ( ( _this.JoinList[i] as ColumnPair  ).column2.Name == column1.Name ) ) {
                            found = true;
                            break ;
                        }
                    }
                    if ( ! found ) {
                        _this.JoinList.Add( new ColumnPair( column1, column2) );
                    }
                }
                _this.setGeometryFactory(RTL.__Global.LowerCase(RTL.__Global.Trim(table2)));
            }
        }

        internal void addFileToTable( VPFFile _vpfFile ) {
            VPFFeatureClass _this = this;
            if ( _this.FileList.IndexOf( _vpfFile ) < 0 ) {
                _this.FileList.Add( _vpfFile );
            }
        }

        /// <summary>
        /// First call with a known table wins. edg gives lines, fac areas, cnd connected nodes, end
        /// entity nodes and txt text; any other name leaves the factory unset.
        /// </summary>
        internal void setGeometryFactory( string _table ) {
            if ( FgeometryFactory != null ) {
                return;
            }

            if ( _table == "edg" ) {
                FgeometryFactory = new LineGeometryFactory();
            } else if ( _table == "fac" ) {
                FgeometryFactory = new AreaGeometryFactory();
            } else if ( _table == "cnd" ) {
                FgeometryFactory = new ConnectedNodeGeometryFactory();
            } else if ( _table == "end" ) {
                FgeometryFactory = new EntityNodeGeometryFactory();
            } else if ( _table == "txt" ) {
                FgeometryFactory = new TextGeometryFactory();
            }
        }
        /// <summary>
        /// Frees the lists, the factory and the file store; files obtained through the store are
        /// not used after this.
        /// </summary>
        protected internal override void doDestroy() {
            RTL.__Global.FreeObject(ref FfileList );
            RTL.__Global.FreeObject(ref FjoinList );
            RTL.__Global.FreeObject(ref FgeometryFactory );
            RTL.__Global.FreeObject(ref FfileStore );
            base.doDestroy();
        }
        /// <summary>
        /// Loads every fcs row whose trimmed feature_class equals this class's name exactly, in
        /// file order. With no fcs file the class keeps empty file and join lists.
        /// </summary>
        public VPFFeatureClass( VPFCoverage _coverage, string _name, string _path )  {
            Fcoverage = _coverage;
            FdirectoryName = _path;
            FtypeName = _name;
            // Built with false, unlike the join list, while the files themselves are obtained from
            // the file store.
            FfileList = new RTL.TObjectList<object>(false);
            FjoinList = new RTL.TObjectList<object>();
            FfileStore = new VPFFileStore();
            string fcsFile = __Global.GetPathDirSep( DirectoryName ) + "fcs";
            if ( RTL.__Global.FileExists(fcsFile) ) {
                using( var file = new VPFFile( fcsFile ) ) {
                    using( RTL.TObjectList<object> rows = file.ReadAllRows() ) {
                        for ( int i = 0, stop_ = rows.Count - 1 ; i <= stop_ ; i++ ) {
                            var row = rows[i] as SimpleFeature;
                            string name1 = RTL.__Global.Trim( row.GetValue( "feature_class" ).AsString );
                            if ( TypeName == name1 ) {
                                addFCS(row);
                            }
                        }
                    }
                }
            }
        }
        public string GetInfo() {
            VPFFeatureClass _this = this;
            string result ;
            result = _this.TypeName;
            return result;
        }
        public VPFCoverage Coverage {
            get {
                return Fcoverage ;
            }
        }
        public string DirectoryName {
            get {
                return FdirectoryName ;
            }
        }
        public RTL.TObjectList<object> FileList {
            get {
                return FfileList ;
            }
        }
        public RTL.TObjectList<object> JoinList {
            get {
                return FjoinList ;
            }
        }
        public string TypeName {
            get {
                return FtypeName ;
            }
        }
        public VPFGeometryFactory GeometryFactory {
            get {
                return FgeometryFactory ;
            }
        }
        public VPFFileStore FileStore {
            get {
                return FfileStore ;
            }
        }
    }

    /// <summary>
    /// Fallback used when a feature class has no specific factory; subclasses override
    /// CreateGeometry.
    /// </summary>
    internal class VPFGeometryFactory  {
        /// <summary>
        /// Sets no geometry and only marks the feature's shape type as Unknown.
        /// </summary>
        public virtual void CreateGeometry( VPFFeatureType _featureType, SimpleFeature _values ) {
            _values.SetShapeType(DRAROVEL_ShapeType.Unknown);
        }
        public VPFGeometryFactory()  {
        }
    }

}
