/*
 * Scans the first table of one feature type and returns its rows one at a time, each joined with
 * related rows and given geometry. mVP6 advances, scanning with oVPu until a row passes the
 * layer's value filter or the table ends. eVPd then hands back resultFeature and re-arms mVP6 for
 * the next scan. For each hit, aVPH merges the row with the rows tVPA finds through the feature
 * class relations and passes the result to the geometry reader. uVPJ rewinds the scanned table so
 * the scan can start over.
 */
namespace Internal
{
using System;

    internal class VpfFeatureTypeReader : LorlaRel.RTL.DRAROVEL_Object {
        /// <summary>
        /// Result of the latest oVPu call. It is true from construction until the first read, so
        /// mVP6 reports it once a scan has stopped.
        /// </summary>
        private bool found;
        /// <summary>
        /// While true, the next mVP6 call scans forward. mVP6 clears it, and eVPd sets it back.
        /// </summary>
        private bool firstCall;
        /// <summary>
        /// One reusable output record, cleared and refilled for every match and freed in doDestroy.
        /// </summary>
        private VPFFeature resultFeature;
        private VPFFeature currentFeature;
        private VpfFeatureType layer;

        internal void aVPH(
            orM fceClass,
            VPFFeature feature
        ) {
            LorlaRel.RTL.TObjectList<object> ref0 = tVPA(
                fceClass,
                feature
            );
            try {
                // Clear runs first so values from the previous match are removed before the
                // scanned row and then each related row are merged in that order.
                resultFeature.Clear();
                resultFeature.Merge(feature);
                int loopTo0 = ref0.Count - 1;
                for (
                    int i = 0;
                    i <= loopTo0;
                    i++
                ) {
                    resultFeature.Merge(ref0[i] as VPFFeature);
                }

                // Geometry is filled in only after all merges, so the reader sees the joined
                // attributes such as edg_id or tile_id coming from related tables.
                layer.GetFeatureClass().GetGeometryReader().dKCC(layer, resultFeature);
            } finally {
                object obj = ref0;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
            }
        }

        /// <summary>
        /// Collects related rows for one scanned row. For each relation, both key columns are first
        /// resolved to tables; the scanned row's value in the First column is then read as an
        /// integer and looked up in the Second column of the other table. Example: a First value of
        /// 7 fetches the row whose Second column equals 7. Lookups that find nothing are left out
        /// of the list, which the caller frees.
        /// </summary>
        internal LorlaRel.RTL.TObjectList<object> tVPA(
            orM fceClass,
            VPFFeature feature
        ) {
            LorlaRel.RTL.TObjectList<object> Result = new LorlaRel.RTL.TObjectList<object>();
            int loopTo = layer.GetFeatureClass().GetRelations().Count - 1;
            for (
                int i = 0;
                i <= loopTo;
                i++
            ) {
                CrfPair rel = layer.GetFeatureClass().GetRelations()[i] as CrfPair;

                orM fceFrom = vVPL(rel.First);
                orM fceTo = vVPL(rel.Second);

                // A relation is skipped when either key's column is found in no listed table.
                if ((fceFrom != null) && (fceTo != null) && (rel.First != null) && (rel.Second != null)) {
                    VpfColumnValue fldPrimary = feature.GetAttr(rel.First.Name);
                    if (fldPrimary != null) {
                        int featurePrimaryKey = fldPrimary.GetAsInt();

                        // A relation whose target table is the one being scanned is ignored, so
                        // the scanned row is not joined to its own table.
                        if (fceTo != fceClass) {
                            VPFFeature tmpFeature = fceTo.FindRecord(rel.Second.Name, featurePrimaryKey);
                            if (tmpFeature != null) {
                                Result.Add(tmpFeature);
                            }
                        }
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns the first listed table that has a column with the field's name, or null when the
        /// field is null or no table has such a column.
        /// </summary>
        internal orM vVPL(
            VpfColumnDefinition field
        ) {
            orM Result = default;
            int loopTo = layer.GetFeatureClass().GetTables().Count - 1;
            for (
                int i = 0;
                i <= loopTo;
                i++
            ) {
                orM item = layer.GetFeatureClass().GetTables()[i] as orM;
                if ((item != null) && (field != null)) {
                    if (item.FindColumn(field.Name) != null) {
                        Result = item;
                        break;
                    }
                }
            }
            return Result;
        }

        protected internal override void doDestroy() {
            resultFeature.Clear();
            object obj = resultFeature;
            LorlaRel.RTL.__Global.FreeObject(ref obj);
            resultFeature = (VPFFeature)obj;
            base.doDestroy();
        }

        public VpfFeatureTypeReader(
            VpfFeatureType vectorLayer
        ) {
            cc6.VTki();
            layer = vectorLayer;
            found = true;
            firstCall = true; // = first call
            resultFeature = new VPFFeature();
            currentFeature = null;
        }

        public bool mVP6() {
            // Only the first call after construction or eVPd scans. Later calls return the last
            // result without reading, so eVPd must be called between matches to advance.
            if (firstCall) {
                while (oVPu()) ;
                firstCall = false;
            }
            return found;
        }

        /// <summary>
        /// Reads one row and returns true while scanning should go on. It returns false at the end
        /// of the table, and also on a match, with found set. When the layer has no filter value,
        /// every row matches.
        /// </summary>
        public bool oVPu() {
            // Each call reads one row from the feature class's first table; an exhausted table
            // leaves currentFeature null.
            orM featureClass = layer.GetFeatureClass().GetTables()[0] as orM;
            found = false;
            currentFeature = null;
            if (featureClass.CanReadNext())
            {
                currentFeature = featureClass.ReadRecord();
            }
            try {
                if (currentFeature == null) // last record read
                {
                    found = false;
                    return false;
                }

                if (!LorlaRel.RTL.__Global.IsStringEmpty(layer.GetValue())) // if filtering required
                {
                    int fieldNo = 0;
                    VpfColumnValue fieldInfo = null;
                    // The candidate column names in yR7 are tried in order, and the first one the
                    // row has supplies the value; a row with none of them never matches.
                    while ((fieldInfo == null) && (fieldNo < (LorlaRel.RENNORIX.__Global.yR7 == null ? 0 : LorlaRel.RENNORIX.__Global.yR7.Length))) {
                        fieldInfo = currentFeature.GetAttr(LorlaRel.RENNORIX.__Global.yR7[fieldNo]);
                        fieldNo++;
                    }

                    // The layer value is compared with the column's trimmed text exactly, so case
                    // and inner spaces must match.
                    if ((fieldInfo != null) && (layer.GetValue() == LorlaRel.RTL.__Global.Trim(fieldInfo.GetAsString()))) {
                        aVPH(
                            featureClass,
                            currentFeature
                        );
                        found = true;
                        return false;
                    }
                }
                else
                {
                    aVPH(
                        featureClass,
                        currentFeature
                    );
                    found = true;
                    return false;
                }
            } finally {
                // The scanned row is freed on every path, including after aVPH has merged it into
                // resultFeature.
                object obj = currentFeature;
                LorlaRel.RTL.__Global.FreeObject(ref obj);
                currentFeature = (VPFFeature)obj;
            }
            return true;
        }

        public void uVPJ() {
            orM featureClass = layer.GetFeatureClass().GetTables()[0] as orM;
            // Rewinding lets the next mVP6 scan start again from the first record.
            featureClass.Rewind();
        }

        public VPFFeature eVPd() {
            // Re-arms mVP6 so that the following call scans for the next matching row after this
            // one.
            firstCall = true;
            return resultFeature;
        }
    }
}
