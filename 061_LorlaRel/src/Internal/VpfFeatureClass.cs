/*
 * Loads a named feature class from a VPF coverage directory. The constructor reads that
 * directory's "fcs" table and passes each row whose trimmed feature_class matches the class name
 * to AddFcsRow. AddFcsRow opens the two tables the row names through a per-class file cache, adds
 * them to the table list and records their key columns as a relation pair. It also picks a
 * geometry reader from the second table's name. Feature type readers later use the table list, the
 * relations and the geometry reader to join rows and fill in geometry.
 */
namespace Internal
{
using System;

    internal class VpfFeatureClass : LorlaRel.RTL.DRAROVEL_Object {
        private VpfCoverage coverage;
        private string path;
        /// <summary>
        /// Holds the opened tables despite the field's name; GetTables returns it, and the feature
        /// type reader scans the entry at index 0.
        /// </summary>
        private LorlaRel.RTL.TObjectList<object> featureClasses;
        /// <summary>
        /// CrfPair entries, each pairing a key column of table1 with a key column of table2 from
        /// one fcs row.
        /// </summary>
        private LorlaRel.RTL.TObjectList<object> relations;
        /// <summary>
        /// Set from the databasePath constructor argument and compared against the trimmed
        /// feature_class of each fcs row.
        /// </summary>
        private string featureClassName;
        /// <summary>
        /// Stays null until SetGeometryReader sees a recognised table name, and is freed with this
        /// object.
        /// </summary>
        private VpfGeometryReader geometryReader;
        private VpfFileCache tableCache;

        internal void AddFcsRow(
            VPFFeature row
        ) {
            VpfFeatureClass self = this;
            string table1_name = row.GetAttr("table1").GetAsString();
            string table1_key = row.GetAttr("table1_key").GetAsString();
            string table2_name = row.GetAttr("table2").GetAsString();
            string table2_key = row.GetAttr("table2_key").GetAsString();

            string table = LorlaRel.RENNORIX.__Global.GetPathDirSep(self.GetPath()) + table1_name;
            // Nothing is recorded from a row whose table1 file is absent, including the geometry
            // reader choice.
            if (LorlaRel.RENNORIX.__Global.SafeFileExists(table)) {
                orM TABLE1 = self.GetTableCache().Open(table);
                self.AddTable(TABLE1);
                VpfColumnDefinition TABLE1KEY = TABLE1.FindColumn(table1_key);

                string table_2 = LorlaRel.RENNORIX.__Global.GetPathDirSep(self.GetPath()) + table2_name;
                // A missing table2 file leaves table1 added but records no relation for this row.
                if (LorlaRel.RENNORIX.__Global.SafeFileExists(table_2)) {
                    orM TABLE2 = self.GetTableCache().Open(table_2);
                    self.AddTable(TABLE2);
                    VpfColumnDefinition TABLE2KEY = TABLE2.FindColumn(table2_key);

                    // check if relation already exists in relations catalog
                    bool lcontains = false;
                    // The loop compares column names and skips adding only when a pair already
                    // exists with table2's key first and table1's key second. For example, a row
                    // joining fac.id to edg.fac_id is not added if (edg.fac_id, fac.id) is already
                    // listed.
                    int loopTo = self.GetRelations().Count - 1;
                    for (
                        int i = 0;
                        i <= loopTo;
                        i++
                    ) {
                        if ((self.GetRelations()[i] as CrfPair).First.Name == TABLE2KEY.Name && (self.GetRelations()[i] as CrfPair).Second.Name == TABLE1KEY.Name) {
                            lcontains = true;
                            break;
                        }
                    }
                    if (!lcontains) // add relation to relations catalog
                    self.GetRelations().Add(new CrfPair(TABLE1KEY, TABLE2KEY));
                }
                // This runs even when the table2 file was not found, because only the table2 name
                // is needed. Example: a table2 of " EDG" is trimmed and lowercased to "edg", which
                // selects the edge arc builder.
                self.SetGeometryReader(LorlaRel.RTL.__Global.LowerCase(LorlaRel.RTL.__Global.Trim(table2_name)));
            }
        }

        internal void AddTable(
            orM featureClass
        ) {
            VpfFeatureClass self = this;
            // The same object is never listed twice. This keeps whichever table was added first at
            // index 0.
            if (self.GetTables().IndexOf(featureClass) < 0) {
                self.GetTables().Add(featureClass);
            }
        }

        internal void SetGeometryReader(
            string tableName
        ) {
            VpfFeatureClass self = this;
            // The first recognised name wins. Later fcs rows cannot replace a reader once one is
            // set, but an unrecognised name leaves the field null so a later row may still set it.
            if (self.GetGeometryReader() != null)
                return;
            if ((tableName == "edg")) {
                self.geometryReader = new VpfEdgeArcBuilder();
            } else if ((tableName == "fac")) {
                self.geometryReader = new VpfFacePolygonBuilder();
            } else if ((tableName == "cnd")) {
                self.geometryReader = new VpfConnectedNodePointBuilder();
            } else if ((tableName == "end")) {
                self.geometryReader = new VpfEntityNodePointBuilder();
            } else if ((tableName == "txt")) {
                self.geometryReader = new VpfTextPointBuilder();
            }
        }

        /// <summary>
        /// Each field goes through FreeObject by reference, and whatever FreeObject leaves in the
        /// reference is written back to the field.
        /// </summary>
        protected internal override void doDestroy() {
            object obj = featureClasses;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            featureClasses = (LorlaRel.RTL.TObjectList<object>)obj;
            obj = relations;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            relations = (LorlaRel.RTL.TObjectList<object>)obj;
            obj = geometryReader;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            geometryReader = (VpfGeometryReader)obj;
            obj = tableCache;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            tableCache = (VpfFileCache)obj;
            base.doDestroy();
        }

        public VpfFeatureClass(
            VpfCoverage coverage,
            string databasePath,
            string path
        ) {
            cc6.VTki();
            this.coverage = coverage;
            this.path = path;
            featureClassName = databasePath;
            featureClasses = new LorlaRel.RTL.TObjectList<object>(false);
            relations = new LorlaRel.RTL.TObjectList<object>();
            tableCache = new VpfFileCache();

            // Without an fcs table in the feature class directory, the class ends up with no
            // tables, no relations and no geometry reader.
            string fcsPath = LorlaRel.RENNORIX.__Global.GetPathDirSep(GetPath()) + "fcs";
            if (LorlaRel.RTL.__Global.FileExists(fcsPath)) {
                orM RefTbl = new orM(fcsPath);
                try // find all FEATURE names
                {
                    LorlaRel.RTL.TObjectList<object> rows = RefTbl.ReadAll();
                    try {
                        int loopTo = rows.Count - 1;
                        for (
                            int i = 0;
                            i <= loopTo;
                            i++
                        ) {
                            VPFFeature row = rows[i] as VPFFeature;
                            // Feature_class is trimmed before comparison, so padding in the table
                            // does not prevent a match; the stored class name itself is compared
                            // as given.
                            string feature_class = LorlaRel.RTL.__Global.Trim(row.GetAttr("feature_class").GetAsString());
                            if (GetFeatureClassName() == feature_class) {
                                AddFcsRow(row);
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
        }

        public string GetInfo() {
            VpfFeatureClass self = this;
            string Result = self.GetFeatureClassName();
            return Result;
        }

        public VpfCoverage Coverage {
            get {
                return coverage;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetPath() {
            return path;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public LorlaRel.RTL.TObjectList<object> GetTables() {
            return featureClasses;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public LorlaRel.RTL.TObjectList<object> GetRelations() {
            return relations;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetFeatureClassName() {
            return featureClassName;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public VpfGeometryReader GetGeometryReader() {
            return geometryReader;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public VpfFileCache GetTableCache() {
            return tableCache;
        }
    }
}
