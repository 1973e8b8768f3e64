/*
 * Reads GDF files, which are made of fixed 80-character records, into shapes of a vector layer,
 * and serves their attributes when asked. setUp scans the file once: header records fill lookup
 * lists and field widths, then each section's coordinate, node and edge records are indexed by id
 * to file positions, and point, line and complex feature records become MultiPoint or Arc shapes
 * by seeking back to those positions. Every field is parsed from currentLine by readStrDef or
 * readIntDef through readValue, which pulls in the next line when a field crosses into a continued
 * record. Attribute record positions and each shape's attribute ids outlive setUp, so
 * getFieldInternal can later seek to a record and map its codes to descriptions. The feature
 * readers share fileStream, currentLine and the reused parse buffers, so each of them restores the
 * stream position before returning.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using LorlaRel.RTL;

    /// <summary>
    ///   Layer class enabling access to GDF vector files.
    /// </summary>
    public class DRAROVEL_LayerGDF : DRAROVEL_LayerVector
    {
        /// <summary>
        /// Opened in setUp and kept open after it, because getFieldInternal seeks back into the
        /// file; freed in doDestroy.
        /// </summary>
        internal DRAROVEL_BufferedFileStream fileStream;
        /// <summary>
        /// Set by readLine once the stream reaches its size; setUp resets it to false at the end so
        /// that later seeks can still read lines.
        /// </summary>
        internal bool endOfFile;
        /// <summary>
        /// Counts every line that readLine loads, including re-reads after seeks, so it is a read
        /// count rather than a physical line number; it is reported in the structure error thrown
        /// by setUp.
        /// </summary>
        internal int lineNo;
        internal int maxLineNo;
        /// <summary>
        /// Stream position taken just before each readLine in the setUp loops; it is passed to the
        /// progress event.
        /// </summary>
        internal long lastPosition;
        /// <summary>
        /// The record most recently loaded by readLine; all the read methods parse it at a moving
        /// offset.
        /// </summary>
        internal string currentLine;
        /// <summary>
        /// Number of CR/LF bytes after each 80-character record, found by detectLineBreakSize.
        /// Position - 80 - lineBreakSize gives the start of the record just read.
        /// </summary>
        internal int lineBreakSize;
        /// <summary>
        /// The shape being filled between newShape and unlockShape; addPointsEx and setFeatureClass
        /// write to it.
        /// </summary>
        internal DRAROVEL_Shape currentShape;
        internal string headerInfo;
        /// <summary>
        /// These five indexes map a record id to a file position and are compared without regard to
        /// case. They are cleared at the end of each section, so ids resolve only inside their own
        /// section.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<string, long> coordinateRecords;
        /// <summary>
        /// Holds the position of the coordinate record that the node names, not the position of the
        /// node record.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<string, long> nodeRecords;
        /// <summary>
        /// Maps a point feature id to the coordinate record position of its node, so complex
        /// features can rebuild the point.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<string, long> pointFeatureRecords;
        internal LorlaRel.RTL.TDictionary<string, long> edgeRecords;
        /// <summary>
        /// Maps a line feature id to the start of its feature record, which addLineFeature
        /// re-reads.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<string, long> lineFeatureRecords;
        /// <summary>
        /// Attribute code to alias, filled from type-05 records; kept after setUp for the indexer.
        /// </summary>
        internal LorlaRel.RTL.TStringList attributeNames;
        /// <summary>
        /// Attribute record id to record start. Unlike the other indexes it is neither cleared per
        /// section nor freed by freeLists, because getFieldInternal needs it.
        /// </summary>
        internal LorlaRel.RTL.TDictionary<string, long> attributeRecords;
        /// <summary>
        /// Entries of the form code=definition, read back by name in getAttributeValue.
        /// </summary>
        internal LorlaRel.RTL.TStringList attributeDefinitions;
        /// <summary>
        /// Shape uid as text to its GdfShapeAttributeIds container; sorted so getFieldInternal can
        /// use Find.
        /// </summary>
        internal LorlaRel.RTL.TStringList shapeAttributes;
        internal LorlaRel.RTL.TStringList featureClasses;
        internal LorlaRel.RTL.TStringList valueDescriptions;
        /// <summary>
        /// Keyed by trimmed attribute type followed by trimmed value code, the same key
        /// getAttributeValue builds.
        /// </summary>
        internal LorlaRel.RTL.TStringList attributeValueDescriptions;
        /// <summary>
        /// Record type as text to a GdfRecordDescription; readAttributeRecord looks up "44" here.
        /// </summary>
        internal LorlaRel.RTL.TStringList recordDescriptions;
        /// <summary>
        /// Scratch records reused for every parsed record of their kind; each parse overwrites
        /// them, so anything that must outlive the next record is copied out.
        /// </summary>
        internal object pointFeatureData; // global::Internal.GdfPointFeature
        internal object lineFeatureData; // global::Internal.GdfLineFeature
        internal object areaFeatureData; // Internal.x_Ka
        internal object complexFeatureData; // global::Internal.GdfComplexFeature
        internal object attributeRecordData; // global::Internal.GdfAttributeRecord
        /// <summary>
        /// Reused for every point read by addPointsEx.
        /// </summary>
        internal DRAROVEL_Point3D currentPoint;
        /// <summary>
        /// Holds one coordinate record's points so that they can be appended in reverse order.
        /// </summary>
        internal DRAROVEL_Point3DList pointBuffer;
        /// <summary>
        /// Widths of the X, Y and Z coordinate fields. They come from type-03 records or from the
        /// width detection in addPointsEx; 0 makes the readers fall back to 10.
        /// </summary>
        internal int xCoordWidth;
        internal int yCoordWidth;
        internal int zCoordWidth;
        /// <summary>
        /// Width of the edge count field in line features; parseLineFeature widens it by 5 when the
        /// field is blank.
        /// </summary>
        internal int numEdgeWidth;
        internal int absRelWidth;
        /// <summary>
        /// True until addPointsEx has run the width detection once in a setUp.
        /// </summary>
        internal bool detectCoordWidths;
        internal int codePage;
        /// <summary>
        /// Set from a type-18 record description; it makes readAttributeValueDescription skip three
        /// extra characters.
        /// </summary>
        internal bool longValueRecords;

        /// <summary>
        /// Parses the attribute record in currentLine into attributeRecordData, starting at offset
        /// 0, so the first two-character field is the record code itself. When a type-44
        /// description was loaded from a 04 record, fields are read in the order its fieldNames
        /// gives; otherwise a fixed layout is used. The caller must seek and call readLine first,
        /// as getFieldInternal does.
        /// </summary>
        internal void readAttributeRecord()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            int i, l;
            int ri = 0;
            #endregion var
            pos = 0;
            i = 0;
            l = 0;
            global::Internal.GdfAttributeRecord iEntityUnknown = (global::Internal.GdfAttributeRecord)attributeRecordData;
            {
                // The key is "44" because readRecordDescription stores descriptions under IntToStr
                // of their type.
                if (recordDescriptions.Find("44", ref ri))
                {
                    global::Internal.GdfRecordDescription a4Data = recordDescriptions.get_Objects(ri) as global::Internal.GdfRecordDescription;
                    // Names that match none of the cases below read nothing and leave pos where it
                    // is.
                    while (l < (a4Data.fieldNames != null ? a4Data.fieldNames.Length : 0))
                    {
                        if (a4Data.fieldNames[l] == "REC_DESCR")
                        {
                            iEntityUnknown.recordDescriptor = (int)lLayerGDF.readIntDef(ref pos, 0, 2);
                        }
                        else if (a4Data.fieldNames[l] == "SATT_ID")
                        {
                            iEntityUnknown.attributeSetId = (uint)lLayerGDF.readIntDef(ref pos, 0, 10);
                        }
                        else if (a4Data.fieldNames[l] == "FROM")
                        {
                            iEntityUnknown.from = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
                        }
                        else if (a4Data.fieldNames[l] == "TO")
                        {
                            iEntityUnknown.to = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
                        }
                        else if (a4Data.fieldNames[l] == "ABS_REL")
                        {
                            iEntityUnknown.absRel = lLayerGDF.readStrDef(ref pos, 0, 1);
                        }
                        else if (a4Data.fieldNames[l] == "ATT_DIR")
                        {
                            iEntityUnknown.attributeDirection = lLayerGDF.readStrDef(ref pos, 0, 1);
                        }
                        else if (a4Data.fieldNames[l] == "NUM_ATT")
                        {
                            // NUM_ATT is followed by the bracketed names of one repeating group,
                            // read attributeCount times by resetting l to attStart. Example: the
                            // names REC_DESCR, SATT_ID, NUM_ATT, (ATT_TYPE), (DESC_ID), (ATT_VAL)
                            // with a count of 2 read 2, 10 and 5 characters, then two groups of 2,
                            // 5 and 10. l ends at 5, and the l++ at the bottom ends the walk.
                            iEntityUnknown.attributeCount = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
                            l++;
                            int attStart = l;
                            if (iEntityUnknown.attributeCount > 0)
                            {
                                // The array takes exactly the count; with a count of 0 the old
                                // array stays, but attributeCount 0 keeps the loops from touching
                                // it.
                                System.Array.Resize<global::Internal.BKR>(ref iEntityUnknown.attributes, iEntityUnknown.attributeCount);
                                {
                                    int lastIdx = iEntityUnknown.attributeCount - 1;
                                    for (i = 0; i <= lastIdx; i++)
                                    {
                                        l = attStart;
                                        // Each group field is optional; the bounds checks cover a
                                        // description that ends right after NUM_ATT.
                                        if (l < a4Data.fieldNames.Length && a4Data.fieldNames[l] == "(ATT_TYPE)")
                                        {
                                            iEntityUnknown.attributes[i].NVfi = lLayerGDF.readStrDef(ref pos, 0, 2);
                                            l++;
                                        }

                                        if (l < a4Data.fieldNames.Length && a4Data.fieldNames[l] == "(DESC_ID)")
                                        {
                                            iEntityUnknown.attributes[i].nVfe = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
                                            l++;
                                        }

                                        if (l < a4Data.fieldNames.Length && a4Data.fieldNames[l] == "(ATT_VAL)")
                                        {
                                            iEntityUnknown.attributes[i].HVfQ = lLayerGDF.readStrDef(ref pos, 0, 10);
                                        }
                                    }
                                }
                            }
                        }

                        l++;
                    }
                }
                else
                {
                    // Fixed layout with widths 2, 10, 5, 5, 1, 1 and 5, then 2, 5 and 10 per
                    // attribute. Traced: the first attribute starts at pos 29 and each one takes
                    // 17, so the third value starts at 70, and 70 + 10 passes 79, which sends it
                    // through readValue's continuation path.
                    iEntityUnknown.recordDescriptor = (int)lLayerGDF.readIntDef(ref pos, 0, 2);
                    iEntityUnknown.attributeSetId = (uint)lLayerGDF.readIntDef(ref pos, 0, 10);
                    iEntityUnknown.from = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
                    iEntityUnknown.to = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
                    iEntityUnknown.absRel = lLayerGDF.readStrDef(ref pos, 0, 1);
                    iEntityUnknown.attributeDirection = lLayerGDF.readStrDef(ref pos, 0, 1);
                    iEntityUnknown.attributeCount = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
                    if (iEntityUnknown.attributeCount > 0)
                    {
                        System.Array.Resize<global::Internal.BKR>(ref iEntityUnknown.attributes, iEntityUnknown.attributeCount);
                        {
                            int lastIdx = iEntityUnknown.attributeCount - 1;
                            for (i = 0; i <= lastIdx; i++)
                            {
                                iEntityUnknown.attributes[i].NVfi = lLayerGDF.readStrDef(ref pos, 0, 2);
                                iEntityUnknown.attributes[i].nVfe = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
                                iEntityUnknown.attributes[i].HVfQ = lLayerGDF.readStrDef(ref pos, 0, 10);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Indexes the coordinate record just read under the 10-character id at offset 2. readLine
        /// has already moved past the record and its line break, so subtracting both gives the
        /// record's start. Example: with CRLF breaks, a record read from 820 leaves Position at
        /// 902, and 902 - 80 - 2 = 820.
        /// </summary>
        internal void addCoordinateRecord()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            long position;
            #endregion var
            pos = 2;
            position = fileStream.Position - 80 - lineBreakSize;
            coordinateRecords.Add(lLayerGDF.readStrDef(ref pos, 0, 10), position);
        }

        /// <summary>
        /// Same start calculation as addCoordinateRecord; findEdge later seeks here and re-reads
        /// the record.
        /// </summary>
        internal void addEdgeRecord()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            long position;
            #endregion var
            pos = 2;
            position = fileStream.Position - 80 - lineBreakSize;
            edgeRecords.Add(lLayerGDF.readStrDef(ref pos, 0, 10), position);
        }

        /// <summary>
        /// Maps the node id to the position of the coordinate record it names, so a node lookup can
        /// be passed straight to addPoints. That coordinate record must already be indexed in this
        /// section; otherwise the node is not indexed, and later lookups of it fail or yield 0.
        /// </summary>
        internal void addNodeRecord()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            string sKey;
            string sId;
            long position;
            #endregion var
            pos = 2;
            sKey = lLayerGDF.readStrDef(ref pos, 0, 10);
            sId = lLayerGDF.readStrDef(ref pos, 0, 10);
            if (coordinateRecords.TryGetValue(sId, out position))
            {
                nodeRecords.Add(sKey, position);
            }
        }

        /// <summary>
        /// The record's id at offset 2 is mapped to its start, for getFieldInternal to seek to
        /// after setUp.
        /// </summary>
        internal void addAttributeRecord()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            string sKey;
            long position;
            #endregion var
            pos = 2;
            sKey = lLayerGDF.readStrDef(ref pos, 0, 10);
            position = fileStream.Position - 80 - lineBreakSize;
            attributeRecords.Add(sKey, position);
        }

        /// <summary>
        /// Reads a 2-character attribute code at offset 2 and its alias from offset 43, maps code
        /// to alias, and adds a String field named by the code. getFieldInternal matches that field
        /// name against the type code in each attribute record. The alias, read at width 80, is cut
        /// at 79 by readValue unless the line is continued.
        /// </summary>
        internal void readAttributeName()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            string sName, sAlias;
            #endregion var
            pos = 2;
            sName = lLayerGDF.readStr(ref pos, 2);
            pos = 43;
            sAlias = lLayerGDF.readStr(ref pos, 80);
            attributeNames.set_Values(sName, sAlias);
            AddFieldInternal(
                sName, DRAROVEL_FieldType.String, 1, 0
            );
        }

        /// <summary>
        /// A 2-character code and a 10-character value from offset 2, stored as name=value.
        /// </summary>
        internal void readValueDescription()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            string sKey, sValue;
            #endregion var
            pos = 2;
            sKey = lLayerGDF.readStrDef(ref pos, 0, 2);
            sValue = lLayerGDF.readStrDef(ref pos, 0, 10);
            valueDescriptions.set_Values(sKey, sValue);
        }

        /// <summary>
        /// Builds a key from a 2-character code and a 10-character value code, both trimmed, and
        /// stores the description under it. getFieldInternal passes the attribute type and raw
        /// value to getAttributeValue, which joins them the same way.
        /// </summary>
        internal void readAttributeValueDescription()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            string sKey, sValue, sFullKey;
            #endregion var
            pos = 2;
            sKey = lLayerGDF.readStrDef(ref pos, 0, 2);
            sValue = lLayerGDF.readStrDef(ref pos, 0, 10);
            sFullKey = sKey + sValue;
            // With longValueRecords the layout has three more characters before the description.
            if (longValueRecords)
            {
                pos += 3;
            }

            sValue = lLayerGDF.readStrDef(ref pos, 0, 80);
            attributeValueDescriptions.set_Values(sFullKey, sValue);
        }

        /// <summary>
        /// Feature code (4 characters) to class name (20), used by setFeatureClass.
        /// </summary>
        internal void readFeatureClass()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            string sKey, sValue;
            #endregion var
            pos = 2;
            sKey = lLayerGDF.readStrDef(ref pos, 0, 4);
            sValue = lLayerGDF.readStrDef(ref pos, 0, 20);
            featureClasses.set_Values(sKey, sValue);
        }

        /// <summary>
        /// Reads a field name (10 characters, trimmed) and its width (2 characters) from a type-03
        /// record. A width of "*" becomes 0, which makes the readers use their own default. Names
        /// other than the five handled here are ignored.
        /// </summary>
        internal void readFieldWidth()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            string sEntry;
            string sCount;
            int iCount;
            #endregion var
            pos = 2;
            sEntry = LorlaRel.RTL.__Global.Trim(lLayerGDF.readStr(ref pos, 10));
            sCount = lLayerGDF.readStr(ref pos, 2);
            if (LorlaRel.RTL.__Global.Trim(sCount) != new string('*', 1))
            {
                iCount = LorlaRel.RTL.__Global.StrToInt(sCount);
            }
            else
            {
                iCount = 0;
            }

            switch (sEntry)
            {
                case "X_COORD":
                    xCoordWidth = iCount;
                    break;

                case "Y_COORD":
                    yCoordWidth = iCount;
                    break;

                case "Z_COORD":
                    zCoordWidth = iCount;
                    break;

                case "NUM_EDGE":
                    numEdgeWidth = iCount;
                    break;

                case "ABS_REL":
                    absRelWidth = iCount;
                    break;
            }
        }

        /// <summary>
        /// Builds one MultiPoint shape from the point feature in currentLine. Each node id resolves
        /// through nodeRecords to a coordinate record position; its points are appended, and the
        /// same position is stored under the point id. The stream position is saved first and
        /// restored in finally, because addPoints seeks elsewhere and setUp's next readLine must
        /// continue after this record.
        /// </summary>
        internal void readPointFeature()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            long lPos;
            long position;
            global::Internal.GdfPointFeature sdata;
            global::Internal.GdfShapeAttributeIds aContainer;
            #endregion var
            lPos = fileStream.Position;
            sdata = (global::Internal.GdfPointFeature)pointFeatureData;
            try
            {
                lLayerGDF.parsePointFeature();
                lLayerGDF.newShape(DRAROVEL_ShapeType.MultiPoint);
                // unlockShape runs in finally, so the lock taken by newShape is released even if a
                // lookup throws.
                try
                {
                    {
                        int lastIdx = sdata.nodeCount - 1;
                        for (pos = 0; pos <= lastIdx; pos++)
                        {
                            // Node ids not indexed in this section are skipped without error.
                            if (nodeRecords.TryGetValue(sdata.nodeIds[pos], out position))
                            {
                                lLayerGDF.addPoints(position);
                                pointFeatureRecords.Add(sdata.pointId, position);
                            }
                        }
                    }
                }
                finally
                {
                    lLayerGDF.unlockShape();
                }

                lLayerGDF.setFeatureClass(sdata.featureCode);
                // The ids are copied into a new container because sdata is overwritten by the next
                // point record. The container is stored under the shape uid and freed in
                // doDestroy.
                if (sdata.attributeCount > 0)
                {
                    aContainer = new global::Internal.GdfShapeAttributeIds();
                    System.Array.Resize<string>(ref aContainer.attributeIds, sdata.attributeCount);
                    {
                        int lastIdx = sdata.attributeCount - 1;
                        for (pos = 0; pos <= lastIdx; pos++)
                        {
                            aContainer.attributeIds[pos] = sdata.attributeIds[pos];
                        }
                    }

                    shapeAttributes.AddObject(
                        LorlaRel.RTL.__Global.IntToStr(currentShape.Uid), aContainer
                    );
                }
            }
            finally
            {
                fileStream.Position = lPos;
            }
        }

        /// <summary>
        /// Field widths: id 10, an integer of 5, feature code 4, node count 5, node ids 10 each,
        /// attribute count 5, attribute ids 10 each. Arrays are resized only for positive counts;
        /// the loops are bounded by the counts, not by the array lengths.
        /// </summary>
        internal void parsePointFeature()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos, i;
            global::Internal.GdfPointFeature sdata;
            #endregion var
            pos = 2;
            sdata = (global::Internal.GdfPointFeature)pointFeatureData;
            sdata.pointId = lLayerGDF.readStrDef(ref pos, 0, 10);
            sdata.KVfl = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
            sdata.featureCode = lLayerGDF.readStrDef(ref pos, 0, 4);
            sdata.nodeCount = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
            if (sdata.nodeCount > 0)
            {
                System.Array.Resize<string>(ref sdata.nodeIds, sdata.nodeCount);
                {
                    int lastIdx = sdata.nodeCount - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        sdata.nodeIds[i] = lLayerGDF.readStrDef(ref pos, 0, 10);
                    }
                }
            }

            sdata.attributeCount = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
            if (sdata.attributeCount > 0)
            {
                System.Array.Resize<string>(ref sdata.attributeIds, sdata.attributeCount);
                {
                    int lastIdx = sdata.attributeCount - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        sdata.attributeIds[i] = lLayerGDF.readStrDef(ref pos, 0, 10);
                    }
                }
            }
        }

        /// <summary>
        /// Builds one Arc shape from a line feature. findEdge resolves each edge id into three
        /// record positions, and their points are appended so the arc runs node, intermediate
        /// coordinates, node, or the reverse when the edge's direction flag is nonzero. The finally
        /// block restores the stream and indexes the record's start under the line id for
        /// addLineFeature; this happens even if building the shape throws.
        /// </summary>
        internal void readLineFeature()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            long lX, lY, lZ;
            long lPos;
            long Pos;
            global::Internal.GdfLineFeature sdata;
            global::Internal.GdfShapeAttributeIds aContainer;
            #endregion var
            lX = 0;
            lY = 0;
            lZ = 0;
            lPos = fileStream.Position;
            sdata = (global::Internal.GdfLineFeature)lineFeatureData;
            try
            {
                lLayerGDF.parseLineFeature();
                lLayerGDF.newShape(DRAROVEL_ShapeType.Arc);
                try
                {
                    {
                        int lastIdx = sdata.edgeCount - 1;
                        for (pos = 0; pos <= lastIdx; pos++)
                        {
                            // lX, lY and lZ hold file positions, not coordinates; 0 marks a
                            // missing record, and addPointsEx ignores it.
                            if (lLayerGDF.findEdge(sdata.edges[pos].YVfC, ref lX, ref lY, ref lZ))
                            {
                                // Flag 0 keeps the stored order: node Y, coordinates X, node Z.
                                // Any other value starts at node Z, reads the coordinates backward
                                // and ends at node Y.
                                if (sdata.edges[pos].EVff == 0)
                                {
                                    lLayerGDF.addPoints(lY);
                                    lLayerGDF.addPoints(lX);
                                    lLayerGDF.addPoints(lZ);
                                }
                                else
                                {
                                    lLayerGDF.addPoints(lZ);
                                    lLayerGDF.addPointsEx(lX, true);
                                    lLayerGDF.addPoints(lY);
                                }
                            }
                        }
                    }
                }
                finally
                {
                    lLayerGDF.unlockShape();
                }

                lLayerGDF.setFeatureClass(sdata.featureCode);
                if (sdata.attributeCount > 0)
                {
                    aContainer = new global::Internal.GdfShapeAttributeIds();
                    System.Array.Resize<string>(ref aContainer.attributeIds, sdata.attributeCount);
                    {
                        int lastIdx = sdata.attributeCount - 1;
                        for (pos = 0; pos <= lastIdx; pos++)
                        {
                            aContainer.attributeIds[pos] = sdata.attributeIds[pos];
                        }
                    }

                    shapeAttributes.AddObject(
                        LorlaRel.RTL.__Global.IntToStr(currentShape.Uid), aContainer
                    );
                }
            }
            finally
            {
                fileStream.Position = lPos;
                // After the restore, Position is just past the feature's first line, so
                // subtracting 80 and the line break gives its start.
                Pos = fileStream.Position - 80 - lineBreakSize;
                lineFeatureRecords.Add(sdata.lineId, Pos);
            }
        }

        /// <summary>
        /// Parses a line feature into lineFeatureData. Widths: id 10, an integer of 5, feature code
        /// 4, an integer of 1, the edge count, a 10-character id and a 2-character direction flag
        /// per edge, then attribute count 5 and attribute ids of 10.
        /// </summary>
        internal void parseLineFeature()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos, i, lfC;
            global::Internal.GdfLineFeature sdata;
            #endregion var
            pos = 2;
            sdata = (global::Internal.GdfLineFeature)lineFeatureData;
            sdata.lineId = lLayerGDF.readStrDef(ref pos, 0, 10);
            sdata.RVf9 = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
            sdata.featureCode = lLayerGDF.readStrDef(ref pos, 0, 4);
            sdata.mVfM = (int)lLayerGDF.readIntDef(ref pos, 0, 1);
            // The edge count is read at numEdgeWidth, or 5 when that is 0. If the field is blank,
            // the width grows by 5 for this and all later records, and the count is taken from the
            // next 5 characters. Example: width 5 reads blanks, then "   12" gives 12, and the
            // next record reads all 10 characters at once.
            string fC = LorlaRel.RTL.__Global.Trim(lLayerGDF.readStrDef(ref pos, numEdgeWidth, 5));
            if (!LorlaRel.RTL.__Global.IsStringEmpty(fC))
            {
                lfC = LorlaRel.RTL.__Global.StrToInt(fC);
            }
            else
            {
                numEdgeWidth += 5;
                lfC = (int)lLayerGDF.readIntDef(ref pos, 5, 5);
            }

            // The array is resized only when the count exceeds the previous record's count, which
            // keeps edges.Length at least edgeCount. Example: counts 5, 3 and 4 leave lengths 5, 5
            // and 4.
            if (lfC > sdata.edgeCount)
            {
                System.Array.Resize<global::Internal.OKX>(ref sdata.edges, lfC);
            }

            sdata.edgeCount = lfC;
            {
                int lastIdx = sdata.edgeCount - 1;
                for (i = 0; i <= lastIdx; i++)
                {
                    sdata.edges[i].YVfC = lLayerGDF.readStrDef(ref pos, 0, 10);
                    sdata.edges[i].EVff = (int)lLayerGDF.readIntDef(ref pos, 0, 2);
                }
            }

            sdata.attributeCount = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
            if (sdata.attributeCount > 0)
            {
                System.Array.Resize<string>(ref sdata.attributeIds, sdata.attributeCount);
                {
                    int lastIdx = sdata.attributeCount - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        sdata.attributeIds[i] = lLayerGDF.readStrDef(ref pos, 0, 10);
                    }
                }
            }
        }

        /// <summary>
        /// Turns each member of a complex feature into a shape of its own. Type 1 rebuilds a
        /// MultiPoint from a point feature read earlier, types 2 and 3 rebuild an Arc from a line
        /// feature read earlier, and type 4 stops processing the remaining members. Members refer
        /// to features through pointFeatureRecords and lineFeatureRecords, so those features must
        /// come earlier in the same section. The stream position is restored because the add
        /// methods seek.
        /// </summary>
        internal void readComplexFeature()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            long lPos;
            global::Internal.GdfComplexFeature sdata;
            #endregion var
            lPos = fileStream.Position;
            try
            {
                sdata = (global::Internal.GdfComplexFeature)complexFeatureData;
                lLayerGDF.parseComplexFeature();
                {
                    int lastIdx = sdata.memberCount - 1;
                    for (pos = 0; pos <= lastIdx; pos++)
                    {
                        switch (sdata.members[pos].GVfF)
                        {
                            case 1:
                                lLayerGDF.newShape(DRAROVEL_ShapeType.MultiPoint);
                                try
                                {
                                    // newShape and unlockShape bracket the add, as in
                                    // readPointFeature.
                                    lLayerGDF.addPointFeature(sdata.members[pos].fVfv);
                                }
                                finally
                                {
                                    lLayerGDF.unlockShape();
                                }
                                break;

                            case 2:
                                lLayerGDF.newShape(DRAROVEL_ShapeType.Arc);
                                try
                                {
                                    lLayerGDF.addLineFeature(sdata.members[pos].fVfv);
                                }
                                finally
                                {
                                    lLayerGDF.unlockShape();
                                }
                                break;

                            case 3:
                                lLayerGDF.newShape(DRAROVEL_ShapeType.Arc);
                                try
                                {
                                    lLayerGDF.addLineFeature(sdata.members[pos].fVfv);
                                }
                                finally
                                {
                                    lLayerGDF.unlockShape();
                                }
                                break;

                            case 4:
                                // Returning still runs the outer finally, which restores the
                                // stream position.
                                return;
                        }

                        // Each member shape gets the complex feature's code, not a code of the
                        // member's own.
                        lLayerGDF.setFeatureClass(sdata.featureCode);
                    }
                }
            }
            finally
            {
                fileStream.Position = lPos;
            }
        }

        /// <summary>
        /// Widths: 10, an integer of 5, feature code 4, an integer of 1, member count 5, then per
        /// member a type of 2 and an id of 10, then attribute count 5 and ids of 10.
        /// </summary>
        internal void parseComplexFeature()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos, i;
            global::Internal.GdfComplexFeature sdata;
            #endregion var
            pos = 2;
            sdata = (global::Internal.GdfComplexFeature)complexFeatureData;
            sdata.MVfs = (uint)lLayerGDF.readIntDef(ref pos, 0, 10);
            sdata.fVfg = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
            sdata.featureCode = lLayerGDF.readStrDef(ref pos, 0, 4);
            sdata.pVf0 = (int)lLayerGDF.readIntDef(ref pos, 0, 1);
            sdata.memberCount = (int)lLayerGDF.readIntDef(ref pos, 0, 5);
            if (sdata.memberCount > 0)
            {
                System.Array.Resize<global::Internal.GdfComplexMember>(ref sdata.members, sdata.memberCount);
                {
                    int lastIdx = sdata.memberCount - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        sdata.members[i].GVfF = (int)lLayerGDF.readInt(ref pos, 2);
                        sdata.members[i].fVfv = lLayerGDF.readStrDef(ref pos, 0, 10);
                    }
                }
            }

            sdata.attributeCount = (int)lLayerGDF.readInt(ref pos, 5);
            if (sdata.attributeCount > 0)
            {
                System.Array.Resize<string>(ref sdata.attributeIds, sdata.attributeCount);
                {
                    int lastIdx = sdata.attributeCount - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        sdata.attributeIds[i] = lLayerGDF.readStrDef(ref pos, 0, 10);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the fixed-width header fields from offset 0, the record code included, and builds
        /// headerInfo from three of them. Any exception is swallowed, which leaves headerInfo as it
        /// was. When headerInfo is null, the concatenation in setUp treats it as empty.
        /// </summary>
        internal void readVolumeHeader()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos = 0;
            #endregion var
            try
            {
                global::Internal.GdfHeader hData;
                hData.EVf6 = (int)lLayerGDF.readInt(ref pos, 2);
                hData.SVfu = lLayerGDF.readStr(ref pos, 20);
                hData.kVfJ = lLayerGDF.readStr(ref pos, 10);
                hData.JVfd = lLayerGDF.readStr(ref pos, 4);
                hData.xVfy = lLayerGDF.readStr(ref pos, 6);
                hData.PVfG = lLayerGDF.readStr(ref pos, 10);
                hData.gVfW = (int)lLayerGDF.readInt(ref pos, 10);
                hData.AVfE = (int)lLayerGDF.readInt(ref pos, 4);
                hData.OVfY = (int)lLayerGDF.readInt(ref pos, 4);
                hData.KVfI = lLayerGDF.readStr(ref pos, 10);
                headerInfo = hData.kVfJ + " " + hData.JVfd + " ( " + hData.xVfy + " " + hData.SVfu + " )";
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Loads the next record into currentLine and steps over its line break; when fewer than 80
        /// bytes remain it reads only those. At end of file it changes nothing except running the
        /// progress check, so loops must test endOfFile rather than currentLine.
        /// </summary>
        internal void readLine()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            if (!endOfFile)
            {
                if (fileStream.Position + 80 <= fileStream.Size)
                {
                    fileStream.ReadAsciiString(ref currentLine, 80);
                }
                else
                {
                    fileStream.ReadAsciiString(ref currentLine, (int)(fileStream.Size - fileStream.Position));
                }

                fileStream.Position = fileStream.Position + lineBreakSize;
                lineNo++;
                endOfFile = fileStream.Position >= fileStream.Size;
            }

            maxLineNo = LorlaRel.RTL.__Global.Max(maxLineNo, lineNo);
            // Progress is reported when the read count reaches a multiple of 1000 while a viewer
            // is busy, passing lastPosition against the file size.
            if (maxLineNo % 1000 == 0 && lLayerGDF.Viewer != null)
            {
                bool abort = false;
                if (lLayerGDF.Viewer.Ref.BusyLevel > 0)
                {
                    abort = lLayerGDF.RaiseBusyShake(this, lastPosition, fileStream.Size);
                }
            }
        }

        /// <summary>
        /// Pairs with the Lock taken in newShape.
        /// </summary>
        internal void unlockShape()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            currentShape.Unlock();
        }

        /// <summary>
        /// The FEATURE field receives the class name from setFeatureClass for every shape; setUp
        /// adds it before any shape exists.
        /// </summary>
        internal void addFeatureField()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            AddFieldInternal(
                "FEATURE", DRAROVEL_FieldType.String, 1, 0
            );
        }

        /// <summary>
        /// Skips a run of type-16 records so that setUp's section loop starts at real data.
        /// </summary>
        internal void skipComments()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            if (lLayerGDF.isRecord("16", currentLine))
            {
                do
                {
                    lLayerGDF.readLine();
                } while (lLayerGDF.isRecord("16", currentLine));
            }
        }

        /// <summary>
        /// Creates the lists and parse buffers used during setUp. The sorted lists back the Find
        /// calls in readAttributeRecord and getFieldInternal, and the position indexes compare ids
        /// ignoring case. currentLine is set to 80 characters so that isContinued can index
        /// position 79 even before the first read.
        /// </summary>
        internal void prepareLists()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            featureClasses = new LorlaRel.RTL.TStringList();
            valueDescriptions = new LorlaRel.RTL.TStringList();
            attributeValueDescriptions = new LorlaRel.RTL.TStringList();
            recordDescriptions = new LorlaRel.RTL.TStringList();
            recordDescriptions.Sorted = true;
            attributeNames = new LorlaRel.RTL.TStringList();
            attributeDefinitions = new LorlaRel.RTL.TStringList();
            attributeDefinitions.Sorted = true;
            attributeRecords = new LorlaRel.RTL.TDictionary<string, long>();
            shapeAttributes = new LorlaRel.RTL.TStringList();
            shapeAttributes.Sorted = true;
            coordinateRecords = new LorlaRel.RTL.TDictionary<string, long>(System.StringComparer.OrdinalIgnoreCase);
            nodeRecords = new LorlaRel.RTL.TDictionary<string, long>(System.StringComparer.OrdinalIgnoreCase);
            edgeRecords = new LorlaRel.RTL.TDictionary<string, long>(System.StringComparer.OrdinalIgnoreCase);
            pointFeatureRecords = new LorlaRel.RTL.TDictionary<string, long>(System.StringComparer.OrdinalIgnoreCase);
            lineFeatureRecords = new LorlaRel.RTL.TDictionary<string, long>(System.StringComparer.OrdinalIgnoreCase);
            pointFeatureData = new global::Internal.GdfPointFeature();
            lineFeatureData = new global::Internal.GdfLineFeature();
            complexFeatureData = new global::Internal.GdfComplexFeature();
            attributeRecordData = new global::Internal.GdfAttributeRecord();
            string lineBuffer = currentLine;
            LorlaRel.RTL.__Global.SetLengthStr(ref lineBuffer, 80);
            currentLine = lineBuffer;
        }

        /// <summary>
        /// Frees what is needed only while setUp runs. attributeRecords, attributeNames,
        /// attributeDefinitions, attributeValueDescriptions, recordDescriptions, shapeAttributes,
        /// attributeRecordData and fileStream stay alive for getFieldInternal and are freed in
        /// doDestroy. Each field is assigned whatever FreeObject leaves in tmp_0.
        /// </summary>
        internal void freeLists()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            object tmp_0;
            #endregion var
            tmp_0 = featureClasses;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            featureClasses = (LorlaRel.RTL.TStringList)tmp_0;
            tmp_0 = valueDescriptions;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            valueDescriptions = (LorlaRel.RTL.TStringList)tmp_0;
            tmp_0 = coordinateRecords;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            coordinateRecords = (LorlaRel.RTL.TDictionary<string, long>)tmp_0;
            tmp_0 = nodeRecords;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            nodeRecords = (LorlaRel.RTL.TDictionary<string, long>)tmp_0;
            tmp_0 = edgeRecords;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            edgeRecords = (LorlaRel.RTL.TDictionary<string, long>)tmp_0;
            tmp_0 = pointFeatureRecords;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            pointFeatureRecords = (LorlaRel.RTL.TDictionary<string, long>)tmp_0;
            tmp_0 = lineFeatureRecords;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            lineFeatureRecords = (LorlaRel.RTL.TDictionary<string, long>)tmp_0;
            tmp_0 = pointFeatureData;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            pointFeatureData = (object)tmp_0;
            tmp_0 = lineFeatureData;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            lineFeatureData = (object)tmp_0;
            tmp_0 = areaFeatureData;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            areaFeatureData = (object)tmp_0;
            tmp_0 = complexFeatureData;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            complexFeatureData = (object)tmp_0;
        }

        /// <summary>
        /// Reads the described record type, 2 characters at offset 2. For type 44, the list of
        /// field names is stored under "44" for readAttributeRecord. For type 18, only the third
        /// field is used: a value above 4 sets longValueRecords. Other types are ignored.
        /// </summary>
        internal void readRecordDescription()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos, i, rc;
            global::Internal.GdfRecordDescription rec;
            #endregion var
            pos = 2;
            rc = (int)lLayerGDF.readInt(ref pos, 2);
            if (rc == 44)
            {
                rec = new global::Internal.GdfRecordDescription();
                try
                {
                    rec.recordType = rc;
                    rec.UVfH = (int)lLayerGDF.readInt(ref pos, 2);
                    rec.QVfA = LorlaRel.RTL.__Global.Trim(lLayerGDF.readStr(ref pos, 10));
                    int fieldCount = (int)lLayerGDF.readInt(ref pos, 2);
                    // The field count is 2 characters; names are 10 characters each and trimmed,
                    // so they compare equal to the literals in readAttributeRecord.
                    System.Array.Resize<string>(ref rec.fieldNames, fieldCount);
                    {
                        int lastIdx = rec.fieldNames.Length - 1;
                        for (i = 0; i <= lastIdx; i++)
                        {
                            rec.fieldNames[i] = LorlaRel.RTL.__Global.Trim(lLayerGDF.readStr(ref pos, 10));
                        }
                    }

                    recordDescriptions.AddObject(LorlaRel.RTL.__Global.IntToStr(rec.recordType), rec);
                }
                catch (Exception)
                {
                    // On failure the partly built description is freed and dropped; the exception
                    // goes no further.
                    object tmp_0 = rec;
                    LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
                    rec = (global::Internal.GdfRecordDescription)tmp_0;
                }
            }
            else if (rc == 18)
            {
                // These two fields are read only to move pos to the third.
                lLayerGDF.readInt(ref pos, 2);
                lLayerGDF.readStr(ref pos, 10);
                int record = (int)lLayerGDF.readInt(ref pos, 2);
                if (record > 4)
                {
                    longValueRecords = true;
                }
            }
        }

        internal string getAttributeNameByType(string _name)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            string result;
            #endregion var
            result = attributeNames.get_Values(_name);
            return result;
        }

        /// <summary>
        /// The stored value is a coordinate record position saved by readPointFeature, so the
        /// points are re-read straight from it. An unknown id adds nothing.
        /// </summary>
        internal void addPointFeature(string _scicut)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            long lPosition;
            #endregion var
            if (pointFeatureRecords.TryGetValue(_scicut, out lPosition))
            {
                lLayerGDF.addPoints(lPosition);
            }
        }

        /// <summary>
        /// Seeks to a line feature recorded by readLineFeature, reloads it, and parses it again
        /// into the shared lineFeatureData. Its edges are appended in the order node Y, coordinates
        /// X, node Z, without the direction check that readLineFeature makes. The caller restores
        /// the stream position.
        /// </summary>
        internal void addLineFeature(string _oriref)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            long lPosition, vPosition;
            int i;
            global::Internal.GdfLineFeature sdata;
            long X, Y, Z;
            #endregion var
            X = 0;
            Y = 0;
            Z = 0;
            if (lineFeatureRecords.TryGetValue(_oriref, out vPosition))
            {
                lPosition = vPosition;
                fileStream.Position = lPosition;
                sdata = (global::Internal.GdfLineFeature)lineFeatureData;
                lLayerGDF.readLine();
                lLayerGDF.parseLineFeature();
                {
                    int lastIdx = sdata.edgeCount - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        if (lLayerGDF.findEdge(sdata.edges[i].YVfC, ref X, ref Y, ref Z))
                        {
                            lLayerGDF.addPoints(Y);
                            lLayerGDF.addPoints(X);
                            lLayerGDF.addPoints(Z);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-reads the edge record and takes three 10-character ids from offset 12. The first is
        /// looked up in coordinateRecords, the second and third in nodeRecords. The outputs are
        /// file positions, with 0 for a missing id. An unknown edge id returns false and leaves the
        /// outputs untouched.
        /// </summary>
        internal bool findEdge(string _objref, ref long X, ref long Y, ref long Z)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            long lPos;
            int vr;
            string xref, yref, zref;
            bool result = false;

            if (edgeRecords.TryGetValue(_objref, out lPos))
            {
                fileStream.Position = lPos;
                lLayerGDF.readLine();
                vr = 12;
                zref = lLayerGDF.readStrDef(ref vr, 0, 10);
                xref = lLayerGDF.readStrDef(ref vr, 0, 10);
                yref = lLayerGDF.readStrDef(ref vr, 0, 10);
                if (coordinateRecords.TryGetValue(zref, out lPos))
                {
                    X = lPos;
                }
                else
                {
                    X = 0;
                }

                if (nodeRecords.TryGetValue(xref, out lPos))
                {
                    Y = lPos;
                }
                else
                {
                    Y = 0;
                }

                if (nodeRecords.TryGetValue(yref, out lPos))
                {
                    Z = lPos;
                }
                else
                {
                    Z = 0;
                }

                result = true;
            }

            return result;
        }

        /// <summary>
        /// Writes the class name for the code into FEATURE; when the list gives an empty value, the
        /// raw code is written instead.
        /// </summary>
        internal void setFeatureClass(string _pointClassCode)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            string sValue;
            sValue = featureClasses.get_Values(_pointClassCode);
            if (LorlaRel.RTL.__Global.IsStringEmpty(sValue))
            {
                sValue = _pointClassCode;
            }

            currentShape.SetField("FEATURE", sValue);
        }

        internal void addPoints(long _begin)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            lLayerGDF.addPointsEx(_begin, false);
        }

        /// <summary>
        /// Appends the points of the coordinate record at _begin to currentShape. The point count
        /// is a 5-character field at offset 20, followed by X, Y and Z integers per point at the
        /// current widths; readValue carries the reading onto continued lines. Position 0 stands
        /// for a missing record and adds nothing. With _reversed, points are buffered and appended
        /// last to first.
        /// </summary>
        internal void addPointsEx(long _begin, bool _reversed)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int vr, i;
            int numOfPoints;
            string xRef, yRef;
            #endregion var
            if (_begin == 0)
            {
                return;
            }

            fileStream.Position = _begin;
            lLayerGDF.readLine();
            vr = 20;
            numOfPoints = (int)lLayerGDF.readIntDef(ref vr, 0, 5);
            // Runs once per setUp, on the first coordinate record read. The first X and Y are read
            // at the current widths; if StrToFloat throws on either, all three widths grow by 1
            // and the read is retried from the same offset, giving up after width 21. Example: if
            // width 10 fails and 12 parses, widths 10, 11 and 12 are tried, and 12 is kept.
            if (detectCoordWidths)
            {
                int startPos = vr;
                for (; ; )
                {
                    xRef = lLayerGDF.readStrDef(ref vr, xCoordWidth, 10);
                    yRef = lLayerGDF.readStrDef(ref vr, yCoordWidth, 10);
                    bool valid = true;
                    try
                    {
                        LorlaRel.RTL.__Global.StrToFloat(xRef);
                        LorlaRel.RTL.__Global.StrToFloat(yRef);
                    }
                    catch (Exception)
                    {
                        valid = false;
                    }

                    if (valid)
                    {
                        break;
                    }

                    if (xCoordWidth > 20)
                    {
                        break;
                    }

                    vr = startPos;
                    xCoordWidth += 1;
                    yCoordWidth += 1;
                    zCoordWidth += 1;
                }

                // The offset returns to the first point, so the real read starts at the same place
                // as the probe.
                vr = startPos;
                detectCoordWidths = false;
            }

            if (!_reversed)
            {
                {
                    int lastIdx = numOfPoints - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        // A width of 0 makes readIntDef fall back to 10.
                        currentPoint.X = lLayerGDF.readIntDef(ref vr, xCoordWidth, 10);
                        currentPoint.Y = lLayerGDF.readIntDef(ref vr, yCoordWidth, 10);
                        currentPoint.Z = lLayerGDF.readIntDef(ref vr, zCoordWidth, 10);
                        currentShape.AddPoint3D(currentPoint);
                    }
                }
            }
            else
            {
                // Cleared because the buffer is reused by every reversed edge.
                pointBuffer.Clear();
                {
                    int lastIdx = numOfPoints - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        currentPoint.X = lLayerGDF.readIntDef(ref vr, xCoordWidth, 10);
                        currentPoint.Y = lLayerGDF.readIntDef(ref vr, yCoordWidth, 10);
                        currentPoint.Z = lLayerGDF.readIntDef(ref vr, zCoordWidth, 10);
                        pointBuffer.Add(currentPoint);
                    }
                }

                {
                    int firstIdx = 0;
                    for (i = pointBuffer.Count - 1; i >= firstIdx; i--)
                    {
                        currentShape.AddPoint3D(pointBuffer[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Creates an XYZ shape, locks it and opens its first part. Every caller pairs this with
        /// unlockShape in a finally block.
        /// </summary>
        internal void newShape(DRAROVEL_ShapeType _shapeType)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;
            #endregion var
            currentShape = lLayerGDF.CreateShape(
                _shapeType, DRAROVEL_DimensionType.XYZ
            );
            currentShape.Lock(DRAROVEL_Lock.Internal);
            currentShape.AddPart();
        }

        internal bool isContinued(string _rec)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            bool result;
            #endregion var
            // A '1' at position 79 marks that the record's data continues on the next line.
            result = _rec[79] == '1';
            return result;
        }

        internal bool isRecord(string _str, string _rec)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            bool result;
            #endregion var
            // Both strings must be at least two characters long.
            result =
                (_str[0] == _rec[0]) &&
                (_str[1] == _rec[1]);
            return result;
        }

        /// <summary>
        /// Returns the trimmed field at _start, clipped to the data area that ends at position 79.
        /// If the field runs past 79 on a continued record, the rest of this line is joined with
        /// characters from the next line, and _start becomes 2. If it runs past 79 on a record that
        /// is not continued, _length is cut to 79 - _start.
        /// </summary>
        internal string readValue(ref int _start, ref int _length)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            string lOut, lValue =
            default(string);
            #endregion var
            LorlaRel.RTL.__Global.SetLengthStr(ref lValue, _length);
            if (_start + _length > 79 && lLayerGDF.isContinued(currentLine))
            {
                lOut = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(currentLine, _start, 79 - _start));
                lLayerGDF.readLine();
                // The caller then adds the full length to this 2. Example: start 75 and length 10
                // on a continued line take 4 characters here and 6 from the next line, and the
                // caller's offset ends at 12.
                _start = 2;
                if (LorlaRel.RTL.__Global.IsStringEmpty(lOut))
                {
                    lValue = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(currentLine, _start, _length));
                }
                else
                {
                    lValue = LorlaRel.RTL.__Global.Trim(lOut + LorlaRel.RTL.__Global.Copy(currentLine, _start, _length - (lOut != null ? lOut.Length : 0)));
                }
            }
            else if (_start + _length == 79 || (_start + _length > 79 && !lLayerGDF.isContinued(currentLine)))
            {
                // Example: start 70 and length 10 on a record that is not continued give length 9,
                // so the caller's offset ends at 79.
                _length = 79 - _start;
                lValue = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(currentLine, _start, _length));
            }
            else
            {
                lValue = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.Copy(currentLine, _start, _length));
            }

            return lValue;
        }

        internal string readStr(ref int _start, int _length)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            string result;
            #endregion var
            // The width is passed directly; the -1 default is used only if the width is 0.
            result = lLayerGDF.readStrDef(ref _start, _length, -1);
            return result;
        }

        /// <summary>
        /// A width of 0 selects _def, which lets widths set to 0 by readFieldWidth fall back to a
        /// fixed default. The offset advances by len after readValue, which may have changed both
        /// values.
        /// </summary>
        internal string readStrDef(ref int _start, int _length, int _def)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            string result;
            int len;
            #endregion var
            if (_length == 0)
            {
                len = _def;
            }
            else
            {
                len = _length;
            }

            result = lLayerGDF.readValue(ref _start, ref len);
            _start = _start + len;
            return result;
        }

        internal long readInt(ref int _start, int _length)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            long result;
            #endregion var
            // Same as readStr, for integers.
            result = lLayerGDF.readIntDef(ref _start, _length, -1);
            return result;
        }

        internal long readIntDef(ref int _start, int _length, int _def)
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            string lStr;
            int len;
            long result;
            #endregion var
            if (_length == 0)
            {
                len = _def;
            }
            else
            {
                len = _length;
            }

            lStr = lLayerGDF.readValue(ref _start, ref len);
            // A blank field gives 0 without calling StrToInt64.
            if (!LorlaRel.RTL.__Global.IsStringEmpty(lStr))
            {
                result = LorlaRel.RTL.__Global.StrToInt64(lStr);
            }
            else
            {
                result = 0;
            }

            _start = _start + len;
            return result;
        }

        /// <summary>
        /// Turns a raw attribute value into readable text. A code whose first character is a letter
        /// is returned unchanged. Otherwise the attribute definitions are tried first, then the
        /// description keyed by type plus code, and finally the code itself. An empty code makes
        /// _att_code[0] throw, and the catch then returns the code unchanged.
        /// </summary>
        internal string getAttributeValue(
            string _entity_class,
            string _att_code
        )
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            string attrKey, result;
            #endregion var
            try
            {
                char firstChar = LorlaRel.RTL.__Global.UpCase(_att_code[0]);
                if (!(firstChar >= 'A' && firstChar <= 'Z'))
                {
                    result = attributeDefinitions.get_Values(_att_code);
                    if (LorlaRel.RTL.__Global.IsStringEmpty(result))
                    {
                        attrKey = _entity_class + _att_code;
                        result = attributeValueDescriptions.get_Values(attrKey);
                        if (LorlaRel.RTL.__Global.IsStringEmpty(result))
                        {
                            result = _att_code;
                        }
                    }
                }
                else
                {
                    result = _att_code;
                }
            }
            catch (Exception)
            {
                result = _att_code;
            }

            return result;
        }

        /// <summary>
        /// Counts the CR and LF characters after the first 80-character record, then returns the
        /// stream to where it started. Example: CRLF breaks give 2 and LF breaks give 1. If fewer
        /// than 83 bytes remain, counting begins at the current position instead.
        /// </summary>
        internal int detectLineBreakSize()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            char cvar = '\0';
            int startPos;
            int i = 0;
            #endregion var
            startPos = (int)fileStream.Position;
            try
            {
                if (fileStream.Position + 80 + 2 < fileStream.Size)
                {
                    fileStream.Position = fileStream.Position + 80;
                }

                for (; ; )
                {
                    fileStream.ReadChar(ref cvar, 2);
                    if (cvar == '\r' || cvar == '\n')
                    {
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            finally
            {
                fileStream.Position = startPos;
            }

            return i;
        }

        /// <summary>
        /// A 10-character code at offset 2 and a definition from offset 20, stored as
        /// code=definition so that getAttributeValue finds them by name.
        /// </summary>
        internal void addAttributeDefinition()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int pos;
            string code;
            string def;
            #endregion var
            pos = 2;
            code = lLayerGDF.readStrDef(ref pos, 0, 10);
            pos = 20;
            def = lLayerGDF.readStrDef(ref pos, 0, 80);
            attributeDefinitions.Add(code + "=" + def);
        }

        /// <summary>
        /// Opens the file and scans it once, building every shape. Header records (01, 03, 04, 05,
        /// 07, 15, 18) are read until the first 16 or 23 record. Sections then repeat until end of
        /// file: coordinate, node and edge records are indexed until a 51 to 54 record, then
        /// feature and attribute records are read until a 17 or 16 record, and the section's
        /// indexes are cleared. Header records met after the first section are not processed.
        /// </summary>
        protected internal override void setUp()
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            #endregion var
            base.setUp();
            fileStream = new DRAROVEL_BufferedFileStream(lLayerGDF.Path, DRAROVEL_StreamMode.Read);
            lLayerGDF.RaiseBusyPrepare(this, LorlaRel.RTL.__Global.Format(__Global._rsrc(__Global.GIS_RS_BUSY_READ), new object[] { lLayerGDF.Name }));
            lLayerGDF.prepareLists();
            Lock();
            try
            {
                lineNo = 0;
                maxLineNo = 0;
                lastPosition = 0;
                // An empty file never enters the loops.
                endOfFile = fileStream.Position >= fileStream.Size;
                // Must come before the first readLine, which steps over lineBreakSize bytes after
                // each record.
                lineBreakSize = lLayerGDF.detectLineBreakSize();
                // Defaults in effect until a type-03 record or the width detection in addPointsEx
                // changes them.
                xCoordWidth = 10;
                yCoordWidth = 10;
                zCoordWidth = 10;
                numEdgeWidth = 5;
                absRelWidth = 0;
                detectCoordWidths = true;
                codePage = lLayerGDF.CodePage;
                longValueRecords = false;
                lLayerGDF.readLine();
                // The FEATURE field must exist before setFeatureClass writes to any shape.
                lLayerGDF.addFeatureField();
                try
                {
                    while (!endOfFile)
                    {
                        while (!(lLayerGDF.isRecord("16", currentLine) || lLayerGDF.isRecord("23", currentLine)) && !endOfFile)
                        {
                            if (lLayerGDF.isRecord("01", currentLine))
                            {
                                lLayerGDF.readVolumeHeader();
                            }
                            else if (lLayerGDF.isRecord("03", currentLine))
                            {
                                lLayerGDF.readFieldWidth();
                            }
                            else if (lLayerGDF.isRecord("04", currentLine))
                            {
                                lLayerGDF.readRecordDescription();
                            }
                            else if (lLayerGDF.isRecord("05", currentLine))
                            {
                                lLayerGDF.readAttributeName();
                            }
                            else if (lLayerGDF.isRecord("07", currentLine))
                            {
                                lLayerGDF.readFeatureClass();
                            }
                            else if (lLayerGDF.isRecord("15", currentLine))
                            {
                                lLayerGDF.readValueDescription();
                            }
                            else if (lLayerGDF.isRecord("18", currentLine))
                            {
                                lLayerGDF.readAttributeValueDescription();
                            }

                            // Saved before each readLine as the progress value for the busy event.
                            lastPosition = fileStream.Position;
                            lLayerGDF.readLine();
                        }

                        lLayerGDF.skipComments();
                        while (!endOfFile)
                        {
                            // Nodes resolve their coordinate ids at once, so coordinate records
                            // must come before the nodes that use them.
                            while (!(lLayerGDF.isRecord("51", currentLine) || lLayerGDF.isRecord("52", currentLine) || lLayerGDF.isRecord("53", currentLine)
                                                              || lLayerGDF.isRecord("54", currentLine)) && !endOfFile)
                            {
                                if (lLayerGDF.isRecord("23", currentLine))
                                {
                                    lLayerGDF.addCoordinateRecord();
                                }
                                else if (lLayerGDF.isRecord("25", currentLine))
                                {
                                    lLayerGDF.addNodeRecord();
                                }
                                else if (lLayerGDF.isRecord("24", currentLine))
                                {
                                    lLayerGDF.addEdgeRecord();
                                }

                                lastPosition = fileStream.Position;
                                lLayerGDF.readLine();
                            }

                            // Features resolve edges and nodes through this section's indexes,
                            // which must therefore be filled before the first feature record.
                            while (!endOfFile && !(lLayerGDF.isRecord("17", currentLine) || lLayerGDF.isRecord("16", currentLine)))
                            {
                                if (lLayerGDF.isRecord("51", currentLine))
                                {
                                    lLayerGDF.readPointFeature();
                                }
                                else if (lLayerGDF.isRecord("52", currentLine))
                                {
                                    lLayerGDF.readLineFeature();
                                }
                                else if (lLayerGDF.isRecord("54", currentLine))
                                {
                                    lLayerGDF.readComplexFeature();
                                }
                                else if (lLayerGDF.isRecord("41", currentLine))
                                {
                                    lLayerGDF.addAttributeDefinition();
                                }
                                else if (lLayerGDF.isRecord("44", currentLine))
                                {
                                    lLayerGDF.addAttributeRecord();
                                }

                                lastPosition = fileStream.Position;
                                lLayerGDF.readLine();
                            }

                            // Cleared so that ids resolve only within their own section;
                            // attributeRecords is kept.
                            coordinateRecords.Clear();
                            nodeRecords.Clear();
                            edgeRecords.Clear();
                            pointFeatureRecords.Clear();
                            lineFeatureRecords.Clear();
                        }
                    }
                }
                catch (Exception)
                {
                    // Any failure, whatever its cause, is reported as a text file structure error
                    // carrying the path and the read count.
                    throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_TXTFILESTRUCT), lLayerGDF.Path, lineNo);
                }
            }
            finally
            {
                Unlock();
                FIsModified = false;
                // Without this reset, the seeks made by getFieldInternal could not read any line
                // after the scan reached the end of the file.
                endOfFile = false;
                lLayerGDF.RaiseBusyRelease(this);
                lLayerGDF.freeLists();
            }

            FFileInfo = "Geographic Data File " + headerInfo;
        }

        /// <summary>
        /// Looks up the attribute ids stored for the shape, re-reads each referenced attribute
        /// record, and returns the value whose type code equals the field name, passed through
        /// getAttributeValue. The record is parsed into the shared attributeRecordData, and
        /// currentLine and the stream position are overwritten. Without a match, the NullVar value
        /// is returned.
        /// </summary>
        protected internal override object getFieldInternal(
            long _uid,
            string _name,
            int _cursor
        )
        {
            #region var
            DRAROVEL_LayerGDF lLayerGDF = this;

            int i, k;
            int vInt = 0;
            long lPosition;
            global::Internal.GdfAttributeRecord record;
            global::Internal.GdfShapeAttributeIds aContainer;
            object result = LorlaRel.RTL.__Global.NullVar();
            #endregion var
            if (shapeAttributes.Find(LorlaRel.RTL.__Global.IntToStr(_uid), ref vInt))
            {
                aContainer = shapeAttributes.get_Objects(vInt) as global::Internal.GdfShapeAttributeIds;
                {
                    int lastIdx = aContainer.attributeIds.Length - 1;
                    for (i = 0; i <= lastIdx; i++)
                    {
                        if (attributeRecords.TryGetValue(aContainer.attributeIds[i], out lPosition))
                        {
                            fileStream.Position = lPosition;
                            record = (global::Internal.GdfAttributeRecord)attributeRecordData;
                            lLayerGDF.readLine();
                            lLayerGDF.readAttributeRecord();
                            {
                                int lastAttr = record.attributeCount - 1;
                                for (k = 0; k <= lastAttr; k++)
                                {
                                    if (_name == record.attributes[k].NVfi)
                                    {
                                        result = lLayerGDF.getAttributeValue(record.attributes[k].NVfi, record.attributes[k].HVfQ);
                                        // Only the inner loop ends here, so when several records
                                        // hold the same code, the last one read wins.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Frees the objects held by shapeAttributes and recordDescriptions first, then the lists,
        /// the stream and the buffers that freeLists left alive.
        /// </summary>
        protected internal override void doDestroy()
        {
            #region var
            int i;
            #endregion var
            {
                int lastIdx = shapeAttributes != null ? shapeAttributes.Count - 1 : -1;
                for (i = 0; i <= lastIdx; i++)
                {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(shapeAttributes.get_Objects(i));
                }
            }

            {
                int lastIdx = recordDescriptions != null ? recordDescriptions.Count - 1 : -1;
                for (i = 0; i <= lastIdx; i++)
                {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(recordDescriptions.get_Objects(i));
                }
            }

            object tmp_0 = shapeAttributes;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            shapeAttributes = (LorlaRel.RTL.TStringList)tmp_0;
            tmp_0 = attributeRecords;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            attributeRecords = (LorlaRel.RTL.TDictionary<string, long>)tmp_0;
            tmp_0 = fileStream;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            fileStream = (DRAROVEL_BufferedFileStream)tmp_0;
            tmp_0 = attributeRecordData;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            attributeRecordData = (object)tmp_0;
            tmp_0 = attributeValueDescriptions;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            attributeValueDescriptions = (LorlaRel.RTL.TStringList)tmp_0;
            tmp_0 = recordDescriptions;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            recordDescriptions = (LorlaRel.RTL.TStringList)tmp_0;
            tmp_0 = attributeNames;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            attributeNames = (LorlaRel.RTL.TStringList)tmp_0;
            tmp_0 = attributeDefinitions;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            attributeDefinitions = (LorlaRel.RTL.TStringList)tmp_0;
            tmp_0 = pointBuffer;
            LorlaRel.RTL.__Global.FreeObject(ref tmp_0);
            pointBuffer = (DRAROVEL_Point3DList)tmp_0;
            base.doDestroy();
        }

        /// <summary>
        ///   GDF vector layer constructor.
        /// </summary>
        public DRAROVEL_LayerGDF()
        {
            global::Internal.cc6.VTki();
            FSubType |= 5;
            // Created once here rather than in setUp; reused by every reversed edge and freed in
            // doDestroy.
            pointBuffer = new DRAROVEL_Point3DList();
        }

        /// <summary>
        ///   List of attribute names.
        /// </summary>
        public LorlaRel.RTL.TStringList AttributeNames
        {
            get
            {
                #region var
                DRAROVEL_LayerGDF lLayerGDF = this;
                #endregion var
                // Attribute code to alias, filled from type-05 records during setUp.
                return attributeNames;
            }
        }

        /// <summary>
        ///   Return alias name of attribute based on attribute type.
        /// </summary>
        /// <param name="_name">
        ///   type name
        /// </param>
        /// <returns>
        ///   alias attribute name
        /// </returns>
        [System.Runtime.CompilerServices.IndexerName("AttributeNameByType")]
        public string this[string _name]
        {
            get
            {
                #region var
                DRAROVEL_LayerGDF lLayerGDF = this;
                #endregion var
                // Returns the alias stored for the attribute code.
                return lLayerGDF.getAttributeNameByType(_name);
            }
        }

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return DRAROVEL_LayerGDF.MetaClass.Instance;
        }

        #region MetaClass

        public new class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            public static readonly DRAROVEL_LayerGDF.MetaClass Instance;

            static MetaClass()
            {
                global::Internal.cc6.VTki();
                Instance = new DRAROVEL_LayerGDF.MetaClass();
            }

            protected internal MetaClass() : base()
            {
                global::Internal.cc6.VTki();
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerGDF);
            }

            /// <inheritdoc/>
            public override Object @new()
            {
                return new LorlaRel.RENNORIX.DRAROVEL_LayerGDF();
            }
        }
        #endregion MetaClass
    }
}
