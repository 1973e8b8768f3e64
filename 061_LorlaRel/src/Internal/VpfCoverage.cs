/*
 * Loads one coverage of a VPF library from its directory and drives the scanning of its feature
 * types into a VPF output file. The constructor builds the coverage path from the directory and
 * the record's coverage_name. It then fills the feature class list from the 'fcs' table and the
 * feature type list from 'char.vdt', in that order, because each feature type is attached to a
 * class found by name. Scan walks the feature types, optionally filtered by the file's Feature
 * table name, and Dump renders the same list as text. Both lists are created here and released in
 * doDestroy.
 */
using System;
using System.Linq;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    /// <summary>
    /// Internal Coverage class.
    /// </summary>
    internal class VpfCoverage : DRAROVEL_Object
    {
        /**
        * Scanner of one coverage
        * @param builder Builder class
        * @param coverageRecord coverage table record
        * @param coverageDir Path to the coverage directory
        */
        public VpfCoverage(VpfLibrary builder, VPFFeature coverageRecord, string coverageDir) :
  base()
        {
            // Both lists must exist before readFeatureClasses and readFeatureTypes run, since
            // those methods append to them.
            featureClasses = new TObjectList<object>();
            featureTypes = new TObjectList<object>();
            // The topology level is kept only for the Dump output.
            level = coverageRecord.GetAttr("level").GetAsInt();
            this.builder = builder;
            description = coverageRecord.GetAttr("description").GetAsString();
            // path is the directory passed through GetPathDirSep followed by the record's
            // coverage_name; Name later extracts the final component of this path, and 'fcs' and
            // 'char.vdt' are looked up inside it.
            path = LorlaRel.RENNORIX.__Global.GetPathDirSep(coverageDir) +
            coverageRecord.GetAttr("coverage_name").GetAsString();
            // Classes must be read first: readFeatureTypes searches featureClasses by name, and
            // without 'char.vdt' it creates one type per class, so reversing these calls would
            // leave featureTypes empty.
            readFeatureClasses();
            readFeatureTypes();
        }

        /**
        * Scan feature types of the coverage.
        * @param file VPF file to be filled.
        * @param abort set to stop scanning.
        */
        public void Scan(
 DRAROVEL_FileVPF file,
 ref bool abort)
        {
            // Passes the coverage name, indented by two spaces, to x3 before any feature type is
            // processed.
            LorlaRel.RENNORIX.__Global.x3("  " + Name);
            int i;
            // The inclusive range 0..last becomes a do/while with last incremented to an exclusive
            // bound; with no feature types the guard skips the loop entirely.
            int last = GetFeatureTypeCount() - 1;
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    // An empty Feature on the file means every feature type is scanned; otherwise
                    // only types whose TableName equals it exactly, case included, are scanned,
                    // e.g. Feature 'roadl.lft' selects only the type built from that table.
                    if (LorlaRel.RTL.__Global.IsStringEmpty(file.Feature))
                    {
                        this[i].Scan(file, ref abort);
                    }
                    else
                    {
                        if (this[i].TableName == file.Feature)
                        {
                            this[i].Scan(file, ref abort);
                        }
                    }
                    // abort is passed by reference into each type's Scan, so a type that sets it
                    // stops all remaining types; it is checked after every index, including
                    // skipped ones.
                    if (abort)
                    {
                        break;
                    }
                    i++;
                } while (i != last);
            }
        }

        /**
        * Dump all coverage fields.
        */
        public string Dump()
        {
            int i;
            // The %s and %d placeholders are filled in order from the array: name, description,
            // topology level and number of feature types.
            string text = LorlaRel.RTL.__Global.Format(
          "  Coverage %s (%s) in topology level %d with %d features:\r\n",
          new object[]
              {
          Name,
          GetDescription(),
          level,
          featureTypes.Count
              });
            int last = featureTypes.Count - 1;
            i = 0;
            if (i <= last)
            {
                last++;
                do
                {
                    // Each feature type adds one line; the cast holds because only
                    // readFeatureTypes adds to featureTypes, and it adds VpfFeatureType objects
                    // only.
                    text = text + (featureTypes[i] as VpfFeatureType).Dump() + "\r\n";
                    i++;
                } while (i != last);
            }
            string result = text;
            return result;
        }

        /**
        * Find all Topology Classes for coverage. Reads table 'fcs'.
        */
        internal void readFeatureClasses()
        {
            VpfFeatureClass featureClass;
            orM tblDirectory;
            string dirPath;
            TObjectList<object> tblFeatures;
            int i;
            VPFFeature tblFeature;
            string featureName;
            int last;
            object obj;
            // The 'fcs' table sits directly inside the coverage directory; when it is absent the
            // coverage has no feature classes, and readFeatureTypes then has nothing to attach
            // types to.
            dirPath = LorlaRel.RENNORIX.__Global.GetPathDirSep(path) + "fcs";
            if (LorlaRel.RENNORIX.__Global.SafeFileExists(dirPath))
            {
                tblDirectory = new orM(dirPath);
                try
                {
                    // ReadAll returns every record of the table; the nested try/finally blocks
                    // release the record list and then the table reader even if building a class
                    // throws.
                    tblFeatures = tblDirectory.ReadAll();
                    try
                    {
                        last = tblFeatures.Count - 1;
                        i = 0;
                        if (i <= last)
                        {
                            last++;
                            do
                            {
                                tblFeature = tblFeatures[i] as VPFFeature;
                                // Each row yields a new VpfFeatureClass named by its trimmed
                                // feature_class value, with no check against names already added,
                                // so a name on several rows produces several entries, and later
                                // name lookups find the first of them.
                                featureName = LorlaRel.RTL.__Global.Trim(
                                    tblFeature.GetAttr("feature_class").GetAsString());
                                featureClass = new VpfFeatureClass(this, featureName,
                                    path);
                                featureClasses.Add(featureClass);
                                i++;
                            } while (i != last);
                        }
                    }
                    finally
                    {
                        // FreeObject takes a ref object, so the local is routed through a
                        // temporary and cast back afterwards.
                        obj = tblFeatures;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        tblFeatures = (TObjectList<object>)obj;
                    }
                }
                finally
                {
                    obj = tblDirectory;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    tblDirectory = (orM)obj;
                }
            }
        }

        /**
        * Get all features for all Topology Classes. Reads table 'char'.
        * If file char.vdt doesn't exist, creates one feature type for each feature class.
        */
        internal void readFeatureTypes()
        {
            orM tblDirectory;
            string dirPath;
            TObjectList<object> tblFeatures;
            int i, j;
            VPFFeature tblFeature;
            string attribute, tableName, typeName;
            VpfFeatureClass featureClass;
            VpfFeatureType featureType;
            bool isPresent;
            int last;
            object obj;
            // When 'char.vdt' is absent, the else branch gives each feature class one feature type
            // with an empty category value.
            dirPath = LorlaRel.RENNORIX.__Global.GetPathDirSep(path) + "char.vdt";
            if (LorlaRel.RTL.__Global.FileExists(dirPath))
            {
                tblDirectory = new orM(dirPath);
                try
                {
                    tblFeatures = tblDirectory.ReadAll();
                    try
                    {
                        last = tblFeatures.Count - 1;
                        i = 0;
                        if (i <= last)
                        {
                            last++;
                            do
                            {
                                tblFeature = tblFeatures[i] as VPFFeature;
                                // The attribute value is trimmed and lowercased before being
                                // compared exactly with entries of yR7.
                                attribute =
                                    LorlaRel.RTL.__Global.LowerCase(LorlaRel.RTL.__Global.Trim(
                                        tblFeature.GetAttr("attribute").GetAsString()));
                                isPresent = true;
                                // Only yR7 entries 0 and 1 are compared; isPresent turns false
                                // when the attribute equals either, and only such rows go on to
                                // create a feature type.
                                int keyLast = 1;
                                j = 0;
                                if (j <= keyLast)
                                {
                                    keyLast++;
                                    do
                                    {
                                        if (attribute == LorlaRel.RENNORIX.__Global.yR7[j])
                                        {
                                            isPresent = false;
                                        }
                                        j++;
                                    } while (j != keyLast);
                                }
                                if (!(isPresent))
                                {
                                    tableName = LorlaRel.RTL.__Global.Trim(
                                        tblFeature.GetAttr("table").GetAsString());
                                    // typeName is the table name up to, but not including, the
                                    // first '.', so 'roadl.lft' gives 'roadl'.
                                    typeName = LorlaRel.RTL.__Global.Copy(tableName,
                                        0,
                                        LorlaRel.RTL.__Global.Pos(new string('.', 1),
                                          tableName));
                                    // The row is attached to the first feature class whose name
                                    // equals typeName, and the break stops the search there; a row
                                    // whose prefix matches no class is dropped without error.
                                    int classLast = featureClasses.Count - 1;
                                    j = 0;
                                    if (j <= classLast)
                                    {
                                        classLast++;
                                        do
                                        {
                                            featureClass = featureClasses[j] as VpfFeatureClass;
                                            if (typeName == featureClass.GetFeatureClassName())
                                            {
                                                featureType = new VpfFeatureType(featureClass,
                                                    tblFeature);
                                                featureTypes.Add(featureType);
                                                break;
                                            }
                                            j++;
                                        } while (j != classLast);
                                    }
                                }
                                i++;
                            } while (i != last);
                        }
                    }
                    finally
                    {
                        obj = tblFeatures;
                        LorlaRel.RTL.__Global.FreeObject(ref obj);
                        tblFeatures = (TObjectList<object>)obj;
                    }
                }
                finally
                {
                    obj = tblDirectory;
                    LorlaRel.RTL.__Global.FreeObject(ref obj);
                    tblDirectory = (orM)obj;
                }
            }
            else
            {
                // Fallback without 'char.vdt': one VpfFeatureType per feature class, in class
                // order; with no classes the list stays empty.
                int classLast = featureClasses.Count - 1;
                j = 0;
                if (j <= classLast)
                {
                    classLast++;
                    do
                    {
                        featureClass = featureClasses[j] as VpfFeatureClass;
                        featureType = new VpfFeatureType(featureClass);
                        featureTypes.Add(featureType);
                        j++;
                    } while (j != classLast);
                }
            }
        }

        public string Name
        {
            get
            {
                string result = internalName();
                return result;
            }
        }

        /**
        * Returns coverage name - internal processing.
        * @return Name.
        */
        protected internal string internalName()
        {
            // The last component of path is the coverage_name read in the constructor, so the name
            // is recomputed from path on each call rather than stored.
            string result = LorlaRel.RTL.__Global.ExtractFileName(path);
            return result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public string GetDescription()
        {
            return description;
        }

        protected internal int internalFeatureClassCount()
        {
            int result = featureClasses.Count;
            return result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetFeatureClassCount()
        {
            int result = internalFeatureClassCount();
            return result;
        }

        /**
       * Returns Area Feature - internal processing.
       * @param idx Area Feature index.
       * @return Area Feature object or null
       */
        protected internal VpfFeatureClass internalFeatureClass(int idx)
        {
            VpfFeatureClass result;
            // Out-of-range indexes, negatives included, return null instead of throwing.
            if (idx >= 0 && idx < featureClasses.Count)
            {
                result = featureClasses[idx] as VpfFeatureClass;
            }
            else
            {
                result = null;
            }
            return result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public VpfFeatureClass GetFeatureClass(int idx)
        {
            VpfFeatureClass result = internalFeatureClass(idx);
            return result;
        }

        protected internal int internalFeatureTypeCount()
        {
            int result = featureTypes.Count;
            return result;
        }

        /**
        * Returns Coverage FeatureType class  - internal processing.
        * @param idx Coverage FeatureType class index.
        * @return Coverage FeatureType class object or null
        */
        protected internal VpfFeatureType internalFeatureType(int idx)
        {
            VpfFeatureType result;
            if (idx >= 0 && idx < featureTypes.Count)
            {
                result = featureTypes[idx] as VpfFeatureType;
            }
            else
            {
                result = null;
            }
            return result;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public int GetFeatureTypeCount()
        {
            int result = internalFeatureTypeCount();
            return result;
        }

        /**
        * Get FeatureType class in coverage.
        */
        [System.Runtime.CompilerServices.IndexerName("FeatureType")]
        public VpfFeatureType this[int idx]
        {
            get
            {
                // The indexer, exposed under the name FeatureType, forwards to internalFeatureType
                // and so returns null for indexes outside 0..count-1.
                VpfFeatureType result = internalFeatureType(idx);
                return result;
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        public VpfLibrary GetBuilder()
        {
            // The library passed to the constructor is only stored and returned; doDestroy does
            // not free it.
            return builder;
        }

        /**
        * Destructor.
        */
        protected internal override void doDestroy()
        {
            object obj;
            // Both lists are released before the base destructor runs; builder is left alone
            // because this object does not create it.
            obj = featureClasses;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            featureClasses = (TObjectList<object>)obj;
            obj = featureTypes;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            featureTypes = (TObjectList<object>)obj;
            base.doDestroy();
        }


        private string description;
        /// <summary>
        /// Filled once by readFeatureClasses in 'fcs' row order; every element is a
        /// VpfFeatureClass.
        /// </summary>
        private TObjectList<object> featureClasses;

        /// <summary>
        /// Every element is a VpfFeatureType whose class is one of the entries in featureClasses.
        /// </summary>
        private TObjectList<object> featureTypes;

        private VpfLibrary builder;

        private string path;

        private int level;
    }

}
