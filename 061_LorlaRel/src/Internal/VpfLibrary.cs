/*
 * Represents one VPF library directory with its bounds, coverages and tile names. A library is
 * built either from a row of a database "lat" table or from the directory alone, whose "lht"
 * header supplies the bounds and name. Both constructors end in cVPI, which reads the "cat" table
 * into coverages. While reading it, cVPI fills a tile id to tile name map from any coverage named
 * tileref. Other code then finds feature types by id with bVPf, starts readers with UVPh, scans
 * coverages with CVPw, and resolves tile directories through AVPj.
 */
namespace Internal
{
using System;

    internal class VpfLibrary : LorlaRel.RTL.DRAROVEL_Object {
        /// <summary>
        /// The bounds come from the lat row in one constructor. The other constructor takes them
        /// from the lht header and falls back to -180, -90, 180 and 90 for any column that is
        /// missing.
        /// </summary>
        private double xMin;
        private double yMin;
        private double xMax;
        private double yMax;
        private string libraryPath;
        private string libraryName;
        private LorlaRel.RTL.TObjectList<object> coverages;
        /// <summary>
        /// Maps tile id text to tile name, filled by dVPC and read through SVPk.
        /// </summary>
        private LorlaRel.RTL.TStringList tileNames;
        /// <summary>
        /// Set once in the constructor; when false, cVPI loads no coverages and the database
        /// summary omits this library.
        /// </summary>
        private bool exists;

        internal void cVPI() {
            if (!SVPa())
                return;
            // A library directory whose file name is "rference" gets no coverages.
            if (LorlaRel.RTL.__Global.ExtractFileName(libraryPath) == "rference") {
                return;
            }

            string coveragesPath = LorlaRel.RENNORIX.__Global.GetPathDirSep(libraryPath) + "cat";

            // The cat table holds one row per coverage; each row creates a VpfCoverage rooted in
            // this library's directory.
            orM RefTbl = new orM(coveragesPath);
            try // find all Coverages names
            {
                LorlaRel.RTL.TObjectList<object> rows = RefTbl.ReadAll();
                try {
                    int loopTo = rows.Count - 1;
                    for (
                        int i = 0;
                        i <= loopTo;
                        i++
                    ) {
                        VPFFeature catRow = rows[i] as VPFFeature;
                        VpfCoverage coverage = new VpfCoverage(this, catRow, LorlaRel.RENNORIX.__Global.GetPathDirSep(libraryPath));
                        coverages.Add(coverage);

                        // The match ignores case, so "TileRef" also loads tile names, right after
                        // that coverage is built.
                        if (LorlaRel.RTL.__Global.CompareText(coverage.Name, "tileref") == 0) {
                            dVPC(coverage);
                        }
                    }
                } finally {
                    object obj = rows;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            } finally {
                object obj = RefTbl;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        internal void dVPC(
            VpfCoverage coverage
        ) {
            // The tile names are read from the tileref coverage's first feature type, using the
            // first table of its feature class. Each row's id becomes a key and its tile_name the
            // value, so a repeated id keeps the name from the later row.
            VpfFeatureType firstLayer = coverage[0];
            orM TileRefClass = firstLayer.GetFeatureClass().GetTables()[0] as orM;

            LorlaRel.RTL.TObjectList<object> rows = TileRefClass.ReadAll();
            try {
                int loopTo = rows.Count - 1;
                for (
                    int i = 0;
                    i <= loopTo;
                    i++
                ) {
                    VPFFeature row = rows[i] as VPFFeature;
                    string tile_id = row.GetAttr("id").GetAsString();
                    string tile_name = row.GetAttr("tile_name").GetAsString();
                    tileNames.set_Values(
                        tile_id,
                        tile_name
                    );
                }
            } finally {
                object obj = rows;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Searches the coverages in order and the feature types inside each. It returns the first
        /// feature type whose id equals featureName, or null when none matches; the found flag
        /// stops the outer loop as soon as the inner loop has matched.
        /// </summary>
        internal VpfFeatureType bVPf(
            string featureName
        ) {
            VpfFeatureType Result = default;
            bool found = false;
            int loopTo = coverages.Count - 1;
            for (
                int i = 0;
                i <= loopTo;
                i++
            ) {
                int loopTo1 = (coverages[i] as VpfCoverage).GetFeatureTypeCount() - 1;
                for (
                    int j = 0;
                    j <= loopTo1;
                    j++
                ) {
                    VpfFeatureType lyr = (coverages[i] as VpfCoverage)[j];
                    if (lyr.GetId() == featureName) {
                        Result = lyr;
                        found = true;
                        break;
                    }
                }

                if (found)
                    break;
            }
            return Result;
        }

        protected internal int nVPx() {
            int Result = coverages.Count;
            return Result;
        }

        /// <summary>
        /// An index outside 0 to count minus 1 gives null instead of throwing.
        /// </summary>
        protected internal VpfCoverage CVPl(
            int index
        ) {
            VpfCoverage Result;


            if ((index >= 0) && (index < coverages.Count)) {
                Result = coverages[index] as VpfCoverage;
            } else {
                Result = default;
            }

            return Result;
        }

        /// <summary>
        /// The key is a tile id read from a feature, despite the parameter's name; the result is
        /// trimmed by the geometry builders before use as a directory name.
        /// </summary>
        protected internal string SVPk(
            string featureName
        ) {
            string Result = tileNames.get_Values(featureName);
            return Result;
        }

        protected internal override void doDestroy() {
            object obj = coverages;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            coverages = (LorlaRel.RTL.TObjectList<object>)obj;
            obj = tileNames;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            tileNames = (LorlaRel.RTL.TStringList)obj;
            base.doDestroy();
        }

        public VpfLibrary(
            VPFFeature latRow,
            string path
        ) {
            cc6.VTki();
            xMin = latRow.GetAttr("xmin").GetAsDouble();
            yMin = latRow.GetAttr("ymin").GetAsDouble();
            xMax = latRow.GetAttr("xmax").GetAsDouble();
            yMax = latRow.GetAttr("ymax").GetAsDouble();
            libraryName = latRow.GetAttr("library_name").GetAsString();
            // The path is joined by plain concatenation, not GetPathDirSep, so the caller's path
            // is used exactly as given.
            libraryPath = path + libraryName;
            exists = LorlaRel.RTL.__Global.DirectoryExists(libraryPath);
            coverages = new LorlaRel.RTL.TObjectList<object>();
            tileNames = new LorlaRel.RTL.TStringList();
            cVPI();
        }

        public VpfLibrary(
            string path
        ) {
            cc6.VTki();
            // for lat case, because we don't have dataset with lat
            string sFileLHT = path + "lht";
            // The lht file name is also appended directly to path, and only the table's first
            // record is read.
            if (LorlaRel.RENNORIX.__Global.SafeFileExists(sFileLHT)) {
                orM LibHdrTable = new orM(sFileLHT);
                try {
                    LibHdrTable.Rewind();
                    VPFFeature RowLHT = LibHdrTable.ReadRecord();
                    try {
                        if (RowLHT.IsAttr("xmin")) {
                            xMin = RowLHT.GetAttr("xmin").GetAsDouble();
                        } else {
                            xMin = -180;
                        }

                        if (RowLHT.IsAttr("ymin")) {
                            yMin = RowLHT.GetAttr("ymin").GetAsDouble();
                        } else {
                            yMin = -90;
                        }

                        if (RowLHT.IsAttr("xmax")) {
                            xMax = RowLHT.GetAttr("xmax").GetAsDouble();
                        } else {
                            xMax = 180;
                        }

                        if (RowLHT.IsAttr("ymax")) {
                            yMax = RowLHT.GetAttr("ymax").GetAsDouble();
                        } else {
                            yMax = 90;
                        }

                        libraryName = RowLHT.GetAttr("library_name").GetAsString();
                    } finally {
                        object obj = RowLHT;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                    }
                } finally {
                    object obj = LibHdrTable;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                }
            } else {
                xMin = -180;
                yMin = -90;
                xMax = 180;
                yMax = 90;
                libraryName = LorlaRel.RTL.__Global.ExtractFilePath(libraryPath);
            }

            // The directory itself is the library path here, unlike the lat constructor, which
            // appends the library name.
            libraryPath = path;
            exists = LorlaRel.RTL.__Global.DirectoryExists(libraryPath);
            coverages = new LorlaRel.RTL.TObjectList<object>();
            tileNames = new LorlaRel.RTL.TStringList();
            cVPI();
        }

        public string vVPZ() {
            // The header has the library name, the four bounds in xmin, ymin, xmax, ymax order and
            // the coverage count, followed by one Dump per coverage.
            string Result = LorlaRel.RTL.__Global.Format(" Library %s (%f,%f,%f,%f) with %d coverages:\r\n", new object[] { libraryName, xMin, yMin, xMax, yMax, coverages.Count });
            int loopTo = coverages.Count - 1;
            for (
                int i = 0;
                i <= loopTo;
                i++
            ) {
                Result = Result + (coverages[i] as VpfCoverage).Dump() + "\r\n";
            }

            return Result;
        }

        /// <summary>
        /// Looks up the feature type by id and rewinds its first table before creating the reader,
        /// so the reader's first scan starts at the top of the table.
        /// </summary>
        public VpfFeatureTypeReader UVPh(
            string featureName
        ) {
            VpfLibrary self = this;
            VpfFeatureType lyr = self.bVPf(featureName);
            (lyr.GetFeatureClass().GetTables()[0] as orM).Rewind();

            VpfFeatureTypeReader Result = new VpfFeatureTypeReader(lyr);
            return Result;
        }

        /// <summary>
        /// Scans coverages in order. With an empty Category each one is scanned, and otherwise only
        /// those whose Name equals it. The same lastVPF flag is passed to every Scan, and the loop
        /// ends as soon as a scan sets it.
        /// </summary>
        public void CVPw(
            LorlaRel.RENNORIX.DRAROVEL_FileVPF vpfDatabase
        ) {
            VpfLibrary self = this;
            bool lastVPF = false;
            int loopTo = self.bVPn() - 1;
            for (
                int i = 0;
                i <= loopTo;
                i++
            ) {
                if (LorlaRel.RTL.__Global.IsStringEmpty(vpfDatabase.Category)) {
                    self[i].Scan(
                        vpfDatabase,
                        ref lastVPF
                    );
                } else if (self[i].Name == vpfDatabase.Category) {
                    self[i].Scan(
                        vpfDatabase,
                        ref lastVPF
                    );
                }

                if (lastVPF) {
                    // If only wanted VPF is found then exit loops
                    break;
                }
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int bVPn() {
            VpfLibrary self = this;
            return self.nVPx();
        }

        [System.Runtime.CompilerServices.IndexerName("Coverage")]
        public VpfCoverage this[int index] {
            get {
                VpfLibrary self = this;
                return self.CVPl(index);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string AVPj(
            string featureName
        ) {
            VpfLibrary self = this;
            return self.SVPk(featureName);
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool SVPa() {
            return exists;
        }
    }
}
