/*
 * Reads an S-57 chart file through a DRAROVEL_DDFModule and replays its features as shape and
 * attribute callbacks on a parent DRAROVEL_FileS57. Open checks the file and keeps poModule open.
 * BuildFeatures then loads every record into the vector indexes and the feature list, looks for
 * numbered update files, sorts features by layer priority, declares each layer's attributes and
 * builds point, sounding, line or area geometry. The build methods share the indexes and the
 * nCOMF/nSOMF scale factors filled in by readFeatures, so that step must come first. Each shape is
 * emitted as prepareLayer, FOnNewShape, FOnAddPart, FOnAddCoord calls, FOnEndShape, then
 * applyAttributes.
 */
using System;
using System.Text;
using System.Security;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// ENC utility functions; Private class should not not be accessed directly
    /// </summary>
    internal class T_S57Reader : DRAROVEL_ObjectDisposable
    {
        #region Variables
        internal int nFDefnCount;
        /// <summary>
        /// Path given to the constructor; Open opens it, and findAndApplyUpdates builds update file
        /// names from it by replacing its last character.
        /// </summary>
        internal string pszModuleName;
        internal string pszDSNM;
        /// <summary>
        /// Stays null until Open succeeds and is freed again by Close; readFeatures reads from it,
        /// so Open must have returned true before BuildFeatures.
        /// </summary>
        internal DRAROVEL_DDFModule poModule;
        /// <summary>
        /// Divisor that turns stored integer X/Y values into doubles; it starts at 1000000 and
        /// readFeatures replaces it with the DSPM COMF value (at least 1). With 1000000, a raw XCOO
        /// of 12345678 becomes 12.345678.
        /// </summary>
        internal int nCOMF;
        /// <summary>
        /// Divisor for sounding depths; it starts at 10 and readFeatures replaces it with DSPM SOMF
        /// (at least 1). A raw VE3D of 125 then becomes 12.5.
        /// </summary>
        internal int nSOMF;
        /// <summary>
        /// VRID records with RCNM 110, keyed by RCID. Values are cloned DRAROVEL_DDFRecord objects
        /// stored as Object, so every reader casts them back with as.
        /// </summary>
        internal TDictionary<int, Object> oVI_Index;
        /// <summary>
        /// VRID records with RCNM 120, keyed by RCID; fetchPoint reads from it for every RCNM other
        /// than 110, and the line and area builders look up edge end nodes here.
        /// </summary>
        internal TDictionary<int, Object> oVC_Index;
        /// <summary>
        /// VRID records with RCNM 130, keyed by RCID; buildLineGeometry and buildAreaGeometry look
        /// up every FSPT pointer here.
        /// </summary>
        internal TDictionary<int, Object> oVE_Index;
        internal TDictionary<int, Object> oVF_Index;
        /// <summary>
        /// The nNext* counters are only set to 0, by the constructor, Open and rewind.
        /// </summary>
        internal int nNextVIIndex;
        internal int nNextVCIndex;
        internal int nNextVEIndex;
        internal int nNextVFIndex;
        internal int nNextFEIndex;
        /// <summary>
        /// Cloned FRID records in file order until BuildFeatures sorts them by layer priority;
        /// Close frees each entry.
        /// </summary>
        internal TObjectList<Object> oFE_Index;
        internal int nNextDSIDIndex;
        internal string szUPDNUpdate;
		internal int nOptionFlags ;
        internal int iPointOffset;
        /// <summary>
        /// Receives all output; every use casts it with as DRAROVEL_FileS57, so any other type
        /// makes those calls fail with a null reference.
        /// </summary>
        internal object parent;
        #endregion

        #region internal methods

        /// <summary>
        /// Applies update files that sit beside the module. Each try replaces the last character of
        /// the module name with a digit, so "chart.000" is followed by "chart.001", "chart.002" and
        /// so on, up to 9. The loop stops at the first missing file, so a gap hides every later
        /// update.
        /// </summary>
        protected internal void  findAndApplyUpdates()
        {
            T_S57Reader poSelf = this;
            System.Text.StringBuilder pszFilename = new System.Text.StringBuilder(pszModuleName);
            int iUpdate;

            try
            {
                for (iUpdate = 1; iUpdate < 10; iUpdate++)
                {
                    // Overwrites only the last character; a name whose last character is not the
                    // update digit still has that character replaced.
                    pszFilename[pszFilename.Length - 1] = (char)(short)('0' + iUpdate);
                    DRAROVEL_DDFModule poUModule;
                    if (__Global.SafeFileExists(pszFilename.ToString()))
                    {
                        poUModule = new DRAROVEL_DDFModule();
                        try
                        {
                            // An update module that fails to open is skipped and the loop moves on
                            // to the next number.
                            if (poUModule.Open(pszFilename.ToString()))
                                poSelf.applyUpdates(poUModule);
                        }
                        finally
                        {
                            // Runs in finally, so the update module is freed whether Open fails or
                            // applyUpdates throws.
                            Object obj = poUModule; LorlaRel.RTL.__Global.FreeObject(ref obj); poUModule = (DRAROVEL_DDFModule)obj;
                       }
                    }
                    else
                        break;
                }
            }
            finally
            {
                Object obj = pszFilename; LorlaRel.RTL.__Global.FreeObject(ref obj); pszFilename = (System.Text.StringBuilder)obj;
            }
        }

        /// <summary>
        /// Sets the record counters back to 0; Open calls it when the module is already open
        /// instead of opening it again.
        /// </summary>
        protected internal void  rewind()
        {
                this.nNextFEIndex = 0;
                this.nNextVIIndex = 0;
                this.nNextVCIndex = 0;
                this.nNextVEIndex = 0;
                this.nNextVFIndex = 0;
                this.nNextDSIDIndex = 0;
        }

        /// <summary>
        /// Reads every record of the module once, in file order, and files each by the name of its
        /// field at index 1. VRID records go into one of four dictionaries by RCNM, FRID records
        /// are appended to oFE_Index and DSPM sets the scale factors; any other record is skipped.
        /// The update files are handled last.
        /// </summary>
        protected internal void  readFeatures()
        {
            T_S57Reader poSelf = this;
            // ReadRecord returning null ends the loop; each stored record is a clone, not the
            // object ReadRecord returned.
            DRAROVEL_DDFRecord poRecord = poModule.ReadRecord();
            for (; poRecord != null; poRecord = poModule.ReadRecord())
            {
                DRAROVEL_DDFField poField = poRecord.GetField(1);
                if (poField.FieldDefn.Name == "VRID") /* Vector Record Id */
                {
                    int nRCNM = poRecord.GetIntSubfield("VRID", 0, "RCNM", 0);
                    int nRCID = poRecord.GetIntSubfield("VRID", 0, "RCID", 0);

                    // A VRID whose RCNM is not 110, 120, 130 or 140 is not stored anywhere.
                    if (nRCNM == 110)
                    {
                        this.oVI_Index.Add(nRCID, poRecord.Clone());
                    }
                    else if (nRCNM == 120)
                    {
                        this.oVC_Index.Add(nRCID, poRecord.Clone());
                    }
                    else if (nRCNM == 130)
                    {
                        this.oVE_Index.Add(nRCID, poRecord.Clone());
                    }
                    else if (nRCNM == 140)
                    {
                        this.oVF_Index.Add(nRCID, poRecord.Clone());
                    }
                }
                else if (poField.FieldDefn.Name == "FRID") /* Feature Record Id */
                {
                    oFE_Index.Add(poRecord.Clone());
                }
                else if (poField.FieldDefn.Name == "DSID")
                {
                    continue; // not in use
                }
                else if (poField.FieldDefn.Name == "DSPM")
                {
                    // Math.Max raises a zero or negative factor to 1, so the coordinate divisions
                    // in the build methods never divide by zero.
                    nCOMF = Math.Max(1, poRecord.GetIntSubfield("DSPM", 0, "COMF", 0));
                    nSOMF = Math.Max(1, poRecord.GetIntSubfield("DSPM", 0, "SOMF", 0));
                }
                else
                    continue;
            }
            poSelf.findAndApplyUpdates();
        }

        protected internal void applyUpdates( DRAROVEL_DDFModule _poUModule )
        {
 
        }

        /// <summary>
        /// Builds one point shape per coordinate of the sounding's vector record, each with its own
        /// SOUNDING attribute and a copy of the feature's attributes. Only the first FSPT pointer
        /// is used; it is resolved in oVI_Index for RCNM 110 and in oVC_Index otherwise. A missing
        /// FSPT, vector record or coordinate field ends the method before prepareLayer, so nothing
        /// is emitted.
        /// </summary>
        protected internal void  buildSoundingGeometry(DRAROVEL_DDFRecord _poRecord, int _nOBJL)
        {
            T_S57Reader poSelf = this;
            DRAROVEL_DDFField poFSPT = _poRecord.FindField("FSPT", 0);
            if (poFSPT == null)
            {
                return;
            }

            int nRCNM = 0;

            int nRCID = poSelf.parseName(_poRecord, poFSPT, 0, ref nRCNM);

            Object obj;

            if (nRCNM == 110)
                oVI_Index.TryGetValue(nRCID, out obj);
            else
                oVC_Index.TryGetValue(nRCID, out obj);
            DRAROVEL_DDFRecord poVRecord = obj as DRAROVEL_DDFRecord;

            if (poVRecord == null)
            {
                return;
            }

            DRAROVEL_DDFField poSG2D = poVRecord.FindField("SG2D", 0);
            // SG3D is the fallback when the record has no SG2D field; only then can VE3D be
            // present, and poZDefn is null when it is not.
            if (poSG2D == null)
                poSG2D = poVRecord.FindField("SG3D", 0);
            
            if (poSG2D == null)
            {
                return;
            }

            DRAROVEL_DDFSubfieldDefn poXDefn = poSG2D.FieldDefn.FindSubfieldDefn("XCOO");
            DRAROVEL_DDFSubfieldDefn poYDefn = poSG2D.FieldDefn.FindSubfieldDefn("YCOO");
            DRAROVEL_DDFSubfieldDefn poZDefn = poSG2D.FieldDefn.FindSubfieldDefn("VE3D");

            int nNode = poSG2D.GetRepeatCount(poVRecord);

            // pabyData starts at the coordinate field's data, and nDataSize bounds how many bytes
            // the subfield readers may consume.
            byte[] pabyData = LorlaRel.RTL.__Global.Copy(poVRecord.Data, poSG2D.Data,
                    (poVRecord.Data != null ? poVRecord.Data.Length : 0));

            int nDataSize = poSG2D.DataSize;

            int nBytesConsumed = 0;

            (poSelf.parent as DRAROVEL_FileS57).prepareLayer(_nOBJL);

            for (int iNode = 0; iNode < nNode; ++iNode)
            {
                (poSelf.parent as DRAROVEL_FileS57).FOnNewShape.Invoke(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY);
                (poSelf.parent as DRAROVEL_FileS57).FOnAddPart.Invoke();

                DRAROVEL_Point3D pt3d;

                // Values are read in Y, X, Z order. After each read the consumed byte count is
                // taken off nDataSize and pabyData is re-sliced past it, so the next read starts
                // at the following subfield.
                pt3d.Y = (double)(poYDefn.GetIntData(pabyData, nDataSize, ref nBytesConsumed)) / nCOMF;
                nDataSize -= nBytesConsumed;
                pabyData = LorlaRel.RTL.__Global.Copy(pabyData, nBytesConsumed, (pabyData == null ? 0 : pabyData.Length));

                pt3d.X = (double)(poXDefn.GetIntData(pabyData, nDataSize, ref nBytesConsumed)) / nCOMF;
                nDataSize -= nBytesConsumed;
                pabyData = LorlaRel.RTL.__Global.Copy(pabyData, nBytesConsumed, (pabyData == null ? 0 : pabyData.Length));

                if (poZDefn != null)
                {
                    // Depth uses nSOMF, not nCOMF: a raw 125 with SOMF 10 gives Z = 12.5, which
                    // becomes the SOUNDING text below.
                    pt3d.Z = (double)(poZDefn.GetIntData(pabyData, nDataSize, ref nBytesConsumed)) / nSOMF;
                    nDataSize -= nBytesConsumed;
                    pabyData = LorlaRel.RTL.__Global.Copy(pabyData, nBytesConsumed, (pabyData == null ? 0 : pabyData.Length));
                }
                else
                {
                    pt3d.Z = 0.0;
                }

                pt3d.M = 0.0;

                (poSelf.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(pt3d);

                (poSelf.parent as DRAROVEL_FileS57).FOnEndShape.Invoke();

                String szAttrValue;

                szAttrValue = LorlaRel.RTL.__Global.DotFloatToStr(pt3d.Z);

                (poSelf.parent as DRAROVEL_FileS57).FOnAddAttr.Invoke("SOUNDING", szAttrValue, 'F');

                // Runs once per point, because each sounding point is its own shape and needs the
                // feature's attributes.
                poSelf.applyAttributes(_poRecord, _nOBJL);
            }     
        }


        /// <summary>
        /// Emits one point shape from the vector record named by the first FSPT pointer. When the
        /// pointer is missing or fetchPoint finds no coordinate, it returns before prepareLayer and
        /// emits nothing.
        /// </summary>
        protected internal void  buildPointGeometry(DRAROVEL_DDFRecord _poRecord, int _nOBJL)
        {
            T_S57Reader poSelf = this;
            DRAROVEL_DDFField poFSPT = _poRecord.FindField("FSPT", 0);
            if (poFSPT == null)
            {
                return;
            }

            int nRCNM;
            int nRCID;
            DRAROVEL_Point3D ptg = default(DRAROVEL_Point3D);

            nRCNM = 0;

            nRCID = poSelf.parseName(_poRecord, poFSPT, 0, ref nRCNM);

            if (!this.fetchPoint(nRCNM, nRCID, ref ptg))
            {
                return;
            }

            // generate point feature...    
            (poSelf.parent as DRAROVEL_FileS57).prepareLayer(_nOBJL);
            (poSelf.parent as DRAROVEL_FileS57).FOnNewShape.Invoke(DRAROVEL_ShapeType.Point, DRAROVEL_DimensionType.XY);
            (poSelf.parent as DRAROVEL_FileS57).FOnAddPart.Invoke();
            (poSelf.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(ptg);
            (poSelf.parent as DRAROVEL_FileS57).FOnEndShape.Invoke();
            poSelf.applyAttributes(_poRecord, _nOBJL);
        }

        /// <summary>
        /// Emits one Arc shape with one part made of all edges named by the first FSPT field, in
        /// pointer order. The first edge adds its start node; every edge then adds its intermediate
        /// SG2D/AR2D points and its end node. Two forward edges C0-C1 and C1-C2 thus give C0, edge
        /// 1 points, C1, edge 2 points, C2, so the shared node appears once. Edges missing from
        /// oVE_Index are skipped and do not break the part.
        /// </summary>
        protected internal void  buildLineGeometry(DRAROVEL_DDFRecord _poRecord, int _nOBJL)
        {
            T_S57Reader poSelf = this;
            DRAROVEL_DDFField poFSPT = _poRecord.FindField("FSPT", 0);
            if (poFSPT == null)
            {
                return;
            }

            int nCount;

            nCount = poFSPT.GetRepeatCount(_poRecord);

            (poSelf.parent as DRAROVEL_FileS57).prepareLayer(_nOBJL);
            (poSelf.parent as DRAROVEL_FileS57).FOnNewShape.Invoke(DRAROVEL_ShapeType.Arc, DRAROVEL_DimensionType.XY);
            (poSelf.parent as DRAROVEL_FileS57).FOnAddPart.Invoke();

            int nRCNM;
            int nRCID;
            DRAROVEL_Point3D ptg = default(DRAROVEL_Point3D);

            for (int i = 0; i < nCount; i++)
            {
                T_S57Reader poSelf2 = poSelf;
                nRCNM = 0;
                nRCID = poSelf2.parseName(_poRecord, poFSPT, i, ref nRCNM);

                Object obj;

                // Every FSPT pointer is looked up in the edge index whatever RCNM parseName
                // returned.
                this.oVE_Index.TryGetValue(nRCID, out obj);
                DRAROVEL_DDFRecord poERecord = obj as DRAROVEL_DDFRecord;

                if (poERecord == null)
                {
                    continue;
                }

                DRAROVEL_DDFField poField;
                DRAROVEL_DDFField poSEGD;
                poSEGD = poERecord.FindField("SG2D", 0);
                poField = poERecord.FindField("AR2D", 0);

                DRAROVEL_DDFSubfieldDefn poXDefn = null, poYDefn = null;
                int nNode = 0, iNode, nStart, nEnd, nDelta;

                // AR2D is used only when SG2D is absent; with neither, nNode stays 0 and poSEGD
                // stays null.
                if (poSEGD == null && poField != null)
                    poSEGD = poField;

                if (poSEGD != null)
                {
                    poXDefn = poSEGD.FieldDefn.FindSubfieldDefn("XCOO");
                    poYDefn = poSEGD.FieldDefn.FindSubfieldDefn("YCOO");

                    nNode = poSEGD.GetRepeatCount(poERecord);
                }

                // ORNT 2 walks the edge's points backwards. With nNode 0 both directions give an
                // empty loop (0 to -1 forward, -1 to 0 backward), so a null poSEGD is never read.
                if (_poRecord.GetIntSubfield("FSPT", 0, "ORNT", i) == 2)
                {
                    nStart = nNode - 1;
                    nEnd = 0;
                    nDelta = -1;
                }
                else
                {
                    nStart = 0;
                    nEnd = nNode - 1;
                    nDelta = 1;
                }

                int nPeriOffset;

                // Only the first edge adds its start node; later edges begin at the node the
                // previous edge ended on.
                if (i == 0)
                {
                    if (nDelta == 1)
                    {
                        // VRPT pointer 0 is the start node for a forward edge and pointer 1 for a
                        // reversed one, swapped at the end of the edge. The value parseName
                        // returns is the node's RCID.
                        nPeriOffset = poSelf2.parseName(poERecord, poERecord.FindField("VRPT", 0), 0, ref nRCNM);
                    }
                    else
                    {
                        nPeriOffset = poSelf2.parseName(poERecord, poERecord.FindField("VRPT", 0), 1, ref nRCNM);
                    }

                    if (poSelf2.fetchPoint(120 /*VC*/, nPeriOffset, ref ptg))
                    {
                        (poSelf.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(ptg);
                    }
                }

                // Each node's X and Y are fetched by index through GetSubfieldData, so the loop
                // does not depend on the field's byte layout.
                for (iNode = nStart; iNode != nEnd + nDelta; iNode += nDelta)
                {
                    int nBytesConsumed = 0;
                    int nValueBytes = 0;
                    byte[] pabyData = LorlaRel.RTL.__Global.Copy(poERecord.Data, poSEGD.GetSubfieldData(poERecord, poXDefn, ref nBytesConsumed, iNode),
                        (poERecord.Data != null ? poERecord.Data.Length : 0));

                    ptg.X = (double)(poXDefn.GetIntData(pabyData, nBytesConsumed, ref nValueBytes)) / nCOMF;

                    pabyData = LorlaRel.RTL.__Global.Copy(poERecord.Data, poSEGD.GetSubfieldData(poERecord, poYDefn, ref nBytesConsumed, iNode),
                        (poERecord.Data != null ? poERecord.Data.Length : 0));

                    ptg.Y = (double)(poXDefn.GetIntData(pabyData, nBytesConsumed, ref nValueBytes)) / nCOMF;

                    ptg.Z = 0.0;
                    ptg.M = 0.0;
                    (poSelf.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(ptg);
                }

                // The end node is the opposite VRPT pointer from the one used for the start.
                if (nDelta == 1)
                {
                    nPeriOffset = poSelf2.parseName(poERecord, poERecord.FindField("VRPT", 0), 1, ref nRCNM);
                }
                else
                {
                    nPeriOffset = poSelf2.parseName(poERecord, poERecord.FindField("VRPT", 0), 0, ref nRCNM);
                }

                if (poSelf2.fetchPoint(120 /*VC*/, nPeriOffset, ref ptg))
                {
                    (poSelf.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(ptg);
                }
            }

            (poSelf.parent as DRAROVEL_FileS57).FOnEndShape.Invoke();
            poSelf.applyAttributes(_poRecord, _nOBJL);
        }


        /* -------------------------------------------------------------------- */
        /*      Build the polygon feature.  It is the main polygon to           */
        /*      which we add rings.                                             */
        /* -------------------------------------------------------------------- */
        protected internal void  buildAreaGeometry(DRAROVEL_DDFRecord _poRecord, int _nOBJL)
        {
            T_S57Reader poSelf = this;
            DRAROVEL_DDFField poFSPT;

            int i;
            int nRCNM, iSRecord;
            int nCount;
            int nRCID;

            iSRecord = 0;
            DRAROVEL_Point3D ptg = default(DRAROVEL_Point3D);
            DRAROVEL_Point3D ptgTmp = default(DRAROVEL_Point3D);

            nRCNM = 0;

            (poSelf.parent as DRAROVEL_FileS57).prepareLayer(_nOBJL);
            (poSelf.parent as DRAROVEL_FileS57).FOnNewShape.Invoke(DRAROVEL_ShapeType.Polygon, DRAROVEL_DimensionType.XY);

            // iSRecord selects the FSPT occurrence; the ORNT read below uses the same occurrence,
            // so each pointer is paired with its own orientation.
            poFSPT = _poRecord.FindField("FSPT", iSRecord);

            while (poFSPT != null)
            {
                /* -------------------------------------------------------------------- */
                /*      Build a ring for this line.                                     */
                /* -------------------------------------------------------------------- */
                nCount = poFSPT.GetRepeatCount(_poRecord);

                for (i = 0; i < nCount; i++)
                {
                    nRCID = poSelf.parseName(_poRecord, poFSPT, i, ref nRCNM);

                    DRAROVEL_DDFRecord poERecord;
                    Object oERecord;

                    this.oVE_Index.TryGetValue(nRCID, out oERecord);
                    poERecord = oERecord as DRAROVEL_DDFRecord;

                    if (poERecord == null)
                    {
                        continue;
                    }

                    (poSelf.parent as DRAROVEL_FileS57).FOnAddPart.Invoke();

                    /* -------------------------------------------------------------------- */
                    /*      Get the vector record, and extract connected nodes.             */
                    /* -------------------------------------------------------------------- */
                    int nStart, nEnd, nDelta;
                    int nBytesConsumed;

                    // Here nStart and nEnd are VRPT pointer indexes (0 or 1), not coordinate
                    // positions; ORNT 2 swaps them and sets nDelta to -1 so fetchLine emits points
                    // in reverse.
                    if (_poRecord.GetIntSubfield("FSPT", iSRecord, "ORNT", i) == 2)
                    {
                        nStart = 1;
                        nEnd = 0;
                        nDelta = -1;
                    }
                    else
                    {
                        nStart = 0;
                        nEnd = 1;
                        nDelta = 1;
                    }

                    bool bPeriExtracted = false;

                    /* -------------------------------------------------------------------- */
                    /*      Did we get a beginning peripheral point?                        */
                    /* -------------------------------------------------------------------- */
                    nBytesConsumed = poSelf.parseName(poERecord, poERecord.FindField("VRPT", 0), nStart, ref nRCNM);
                    // The value parseName returned is the connected node's RCID.
                    if (poSelf.fetchPoint(120 /*VC*/, nBytesConsumed, ref ptg))
                    {
                        (poSelf.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(ptg);
                        bPeriExtracted = true;
                    }

                    /* -------------------------------------------------------------------- */
                    /*      Did we get a SG2D/SG3D list of intermediate points?             */
                    /* -------------------------------------------------------------------- */
                    poSelf.fetchLine(poERecord, nDelta);

                    /* -------------------------------------------------------------------- */
                    /*      What about and ending peripheral point?                         */
                    /* -------------------------------------------------------------------- */
                    nBytesConsumed = poSelf.parseName(poERecord, poERecord.FindField("VRPT", 0), nEnd, ref nRCNM);

                    if (poSelf.fetchPoint(120 /*VC*/, nBytesConsumed, ref ptgTmp))
                    {
                        (poSelf.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(ptgTmp);
                    }

                    // Repeats the start node so the part ends where it began.
                    if (bPeriExtracted)
                    {
                        (poSelf.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(ptg);
                    }
                }

                iSRecord++;
                poFSPT = _poRecord.FindField("FSPT", iSRecord);
            }

            (poSelf.parent as DRAROVEL_FileS57).FOnEndShape.Invoke();
            poSelf.applyAttributes(_poRecord, _nOBJL);

        }

        /// <summary>
        /// Tells the parent that attributes follow (addAttrPrim), then sends each ATTF and then
        /// each NATF pair of ATTL code and ATVL text. Only occurrence 0 of each field is read.
        /// Codes that findAttrName does not know are dropped. When the record has no ATTF field the
        /// method returns there, so NATF is not read either.
        /// </summary>
        protected internal void applyAttributes(DRAROVEL_DDFRecord _poRecord, int _nOBJL)
        {
            T_S57Reader poSelf = this;
            (poSelf.parent as DRAROVEL_FileS57).addAttrPrim(_nOBJL);

            DRAROVEL_DDFField poATTF = _poRecord.FindField("ATTF", 0);

            if (poATTF == null)
            {
                return;
            }

            int iOrd, nCount;

            nCount = poATTF.GetRepeatCount(_poRecord);

            for (iOrd = 0; iOrd < nCount; iOrd++)
            {
                int nAttlId;
                String pszAttrName, pszAttrValue;
                Char chAttrType = ' ';

                nAttlId = _poRecord.GetIntSubfield("ATTF", 0, "ATTL", iOrd);

                pszAttrValue = _poRecord.GetStringSubfield("ATTF", 0, "ATVL", iOrd);

                if ((poSelf.parent as DRAROVEL_FileS57).findAttrName(nAttlId, out pszAttrName, out chAttrType))
                {
                    (poSelf.parent as DRAROVEL_FileS57).FOnAddAttr.Invoke(pszAttrName, pszAttrValue, chAttrType);
                }
            }

            DRAROVEL_DDFField poNATF = _poRecord.FindField("NATF", 0);

            if (poNATF == null)
            {
                return;
            }

            nCount = poNATF.GetRepeatCount(_poRecord);

            for (iOrd = 0; iOrd < nCount; iOrd++)
            {
                int nAttlId;
                String pszAttrName, pszAttrValue;
                Char chAttrType = ' ';

                nAttlId = _poRecord.GetIntSubfield("NATF", 0, "ATTL", iOrd);

                pszAttrValue = _poRecord.GetStringSubfield("NATF", 0, "ATVL", iOrd);

                if ((poSelf.parent as DRAROVEL_FileS57).findAttrName(nAttlId, out pszAttrName, out chAttrType))
                {
                    (poSelf.parent as DRAROVEL_FileS57).FOnAddAttr.Invoke(pszAttrName, pszAttrValue, chAttrType);
                }
            }
        }

        /// <summary>
        /// Runs the same ATTF then NATF walk as applyAttributes but sends a null value, so only
        /// attribute names and types reach FOnAddAttr. BuildFeatures calls it once per layer before
        /// any geometry is built. When ATTF is missing, NATF is not read either.
        /// </summary>
        protected internal void generateAttributes(DRAROVEL_DDFRecord _poRecord, int _nOBJL)
        {
            DRAROVEL_DDFField poATTF = _poRecord.FindField("ATTF", 0);

            if (poATTF == null)
            {
                return;
            }

            DRAROVEL_DDFField poNATF;
            int iOrd, nCount;

            nCount = poATTF.GetRepeatCount(_poRecord);

            for (iOrd = 0; iOrd < nCount; iOrd++)
            {
                int nAttlId;
                String pszAttrName;
                Char chAttrType = ' ';

                nAttlId = _poRecord.GetIntSubfield("ATTF", 0, "ATTL", iOrd);

                // Reset before each lookup so an earlier attribute's type code is never carried
                // over.
                chAttrType = ' ';
                
                if ( (parent as DRAROVEL_FileS57).findAttrName(nAttlId, out pszAttrName, out chAttrType) )
                {

                    (this.parent as DRAROVEL_FileS57).FOnAddAttr.Invoke(pszAttrName, null, chAttrType);
                }
            }

            poNATF = _poRecord.FindField("NATF", 0);
            if (poNATF == null)
            {
                return;
            }
            nCount = poNATF.GetRepeatCount(_poRecord);

            for (iOrd = 0; iOrd < nCount; iOrd++)
            {
                int nAttlId;
                String pszAttrName;
                Char chAttrType = ' ';

                nAttlId = _poRecord.GetIntSubfield("NATF", 0, "ATTL", iOrd);

                if ((parent as DRAROVEL_FileS57).findAttrName(nAttlId, out pszAttrName, out chAttrType))
                {
                    (this.parent as DRAROVEL_FileS57).FOnAddAttr.Invoke(pszAttrName, null, chAttrType);
                }
            }
        }

        /// <summary>
        /// Decodes the NAME subfield at position _nIndex of a pointer field such as FSPT or VRPT.
        /// Byte 0 is returned through _pnRCNM, and bytes 1 to 4 form the record id, lowest byte
        /// first. Bytes 110, 42, 1, 0, 0 give RCNM 110 and id 42 + 1 * 256 = 298. Fewer than five
        /// bytes, or no data, give RCNM 0 and id 0.
        /// </summary>
        protected internal int parseName(DRAROVEL_DDFRecord _poRecord, DRAROVEL_DDFField _poField, int _nIndex, ref int _pnRCNM)
        {
            byte[] pabyData;

            int nConsumedBytes = 0;
            int nPointOffset;

            DRAROVEL_DDFSubfieldDefn poSFDefn;

            poSFDefn = _poField.FieldDefn.FindSubfieldDefn("NAME");
            int nNameOffset = _poField.GetSubfieldData(_poRecord, poSFDefn, ref nConsumedBytes, _nIndex);
            // Takes a slice of the record data that begins at the NAME subfield, capped at 32767
            // bytes.
            pabyData = LorlaRel.RTL.__Global.Copy(_poRecord.Data, nNameOffset, 32767);

            if (pabyData == null || pabyData.Length < 5)
            {
                _pnRCNM = 0;
                return 0;
            }

            _pnRCNM = pabyData[0];
            nPointOffset = pabyData[1] + pabyData[2] * 256 + pabyData[3] * 256 * 256 + pabyData[4] * 256 * 256 * 256;

            return nPointOffset;
        }

        /// <summary>
        /// Reads the first coordinate of a node record: RCNM 110 is looked up in oVI_Index and any
        /// other RCNM in oVC_Index. When no record is found, _ptg is left untouched and false is
        /// returned. A record with neither SG2D nor SG3D zeroes _ptg and still returns false. SG2D
        /// is preferred when both fields exist.
        /// </summary>
        protected internal bool fetchPoint(int _nRCNM, int _nRCID, ref DRAROVEL_Point3D _ptg)
        {
            DRAROVEL_DDFRecord poVRecord;
            Object obj;
            bool bResult = false;

            if (_nRCNM == 110)
                oVI_Index.TryGetValue(_nRCID, out obj);
            else
                oVC_Index.TryGetValue(_nRCID, out obj);

            poVRecord = obj as DRAROVEL_DDFRecord;

            if (poVRecord == null)
            {
                return bResult;
            }

            _ptg.X = 0; _ptg.Y = 0; _ptg.Z = 0; _ptg.M = 0;

            if (poVRecord.FindField("SG2D", 0) != null)
            {
                _ptg.X = (double)(poVRecord.GetIntSubfield("SG2D", 0, "XCOO", 0)) / nCOMF;
                _ptg.Y = (double)(poVRecord.GetIntSubfield("SG2D", 0, "YCOO", 0)) / nCOMF;
            }
            else if (poVRecord.FindField("SG3D", 0) != null)
            {
                _ptg.X = (double)(poVRecord.GetIntSubfield("SG3D", 0, "XCOO", 0)) / nCOMF;
                _ptg.Y = (double)(poVRecord.GetIntSubfield("SG3D", 0, "YCOO", 0)) / nCOMF;
                // On this path Z is scaled by nCOMF, the same factor as X and Y.
                _ptg.Z = (double)(poVRecord.GetIntSubfield("SG3D", 0, "VE3D", 0)) / nCOMF;
            }
            else
            {
                return bResult;
            }

            bResult = true;

            return bResult;
        }

        /// <summary>
        /// Emits a vector record's intermediate SG2D (or AR2D) points through FOnAddCoord, in
        /// stored order when _iDirection is positive and in reverse otherwise. It returns false
        /// only when the field has neither an XCOO nor a YCOO subfield. A record with no coordinate
        /// field, or with zero repeats, returns true and emits nothing.
        /// </summary>
        protected internal bool fetchLine(DRAROVEL_DDFRecord _poSRecord, int _iDirection)
        {

            int iValue = 0;
            int nNode, iConsumedBytes = 0;
            DRAROVEL_DDFField poSEGD, poAREA;
            DRAROVEL_DDFSubfieldDefn poXDefn, poYDefn;

            bool bSuccess = true, bFastAccess;

            bFastAccess = true;

            poSEGD = _poSRecord.FindField("SG2D", 0);

            poAREA = _poSRecord.FindField("AR2D", 0);
            if (poSEGD == null && poAREA != null)
                poSEGD = poAREA;

            if (poSEGD != null)
            {
                poXDefn = poSEGD.FieldDefn.FindSubfieldDefn("XCOO");
                poYDefn = poSEGD.FieldDefn.FindSubfieldDefn("YCOO");
                if (poXDefn == null && poYDefn == null)
                {
                    bSuccess = false;
                    return bSuccess;
                }
                nNode = poSEGD.GetRepeatCount(_poSRecord);
            }
            else
            {
                return bSuccess;
            }

            if (nNode == 0)
            {
                return bSuccess;
            }

            // The fast path needs exactly two subfields, both in b24 format, so that each node is
            // one 8-byte pair of four-byte integers.
            if (poSEGD.FieldDefn.SubfieldCount != 2)
            {
                bFastAccess = false;
            }

            if (poXDefn.Format != "b24" || poYDefn.Format != "b24")
            {
                bFastAccess = false;
            }

            DRAROVEL_Point3DList pNode3DList = new DRAROVEL_Point3DList();

            try
            {
                int nXOffset, nYOffset, nOffset = 0, iCoord;
                byte[] pabyData;
                DRAROVEL_Point3D ptg;

                if (bFastAccess)
                {
                    // Fast path: the slice starts at the node 0 YCOO subfield, and pairs are read
                    // as Y then X from consecutive 4-byte groups in BitConverter's machine byte
                    // order. The loop stops early when fewer than 8 bytes remain, so a short field
                    // yields fewer points rather than an exception.
                    pabyData = LorlaRel.RTL.__Global.Copy(_poSRecord.Data, poSEGD.GetSubfieldData(_poSRecord, poYDefn, ref iConsumedBytes, 0),
                        (_poSRecord.Data != null ? _poSRecord.Data.Length : 0));

                    nOffset = 0;
                    for (int iNode = 0; iNode < nNode; ++iNode)
                    {
                        if (pabyData == null || nOffset < 0 || pabyData.Length - nOffset < 8)
                        {
                            break;
                        }

                        nYOffset = BitConverter.ToInt32(pabyData, nOffset);
                        nOffset += 4;
                        nXOffset = BitConverter.ToInt32(pabyData, nOffset);
                        nOffset += 4;

                        ptg.X = (double)(nXOffset) / nCOMF;
                        ptg.Y = (double)(nYOffset) / nCOMF;
                        ptg.Z = 0.0;
                        ptg.M = 0.0;

                        pNode3DList.Add(ptg);
                    }
                }
                else
                {

                    // Slow path: each node's X and Y are located through GetSubfieldData, which
                    // works for any subfield layout.
                    for (int iNode = 0; iNode < nNode; ++iNode)
                    {
                        pabyData = LorlaRel.RTL.__Global.Copy(_poSRecord.Data, poSEGD.GetSubfieldData(_poSRecord, poXDefn, ref iConsumedBytes, iNode),
                            (_poSRecord.Data != null ? _poSRecord.Data.Length : 0));

                        ptg.X = (double)(poXDefn.GetIntData(pabyData, iConsumedBytes, ref iValue)) / nCOMF;

                        pabyData = LorlaRel.RTL.__Global.Copy(_poSRecord.Data, poSEGD.GetSubfieldData(_poSRecord, poYDefn, ref iConsumedBytes, iNode),
                            (_poSRecord.Data != null ? _poSRecord.Data.Length : 0));

                        ptg.Y = (double)(poXDefn.GetIntData(pabyData, iConsumedBytes, ref iValue)) / nCOMF;

                        ptg.Z = 0.0;
                        ptg.M = 0.0;

                        pNode3DList.Add(ptg);
                    }
                }
                // Points are collected first and emitted afterwards, so the same list serves both
                // directions.
                if (_iDirection > 0)
                {
                    for (iCoord = 0; iCoord <= pNode3DList.Count - 1; ++iCoord)
                    {
                        (this.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(pNode3DList[iCoord]);
                    }
                }
                else
                {
                    for(iCoord = pNode3DList.Count - 1; iCoord >= 0; --iCoord)
                    {
                        (this.parent as DRAROVEL_FileS57).FOnAddCoord.Invoke(pNode3DList[iCoord]);
                    }
                }
            }
            finally
            {
                // Runs in finally, so the temporary point list is freed even when a callback
                // throws.
                Object obj = pNode3DList; LorlaRel.RTL.__Global.FreeObject(ref obj); pNode3DList = (DRAROVEL_Point3DList)obj;
            }

            return bSuccess;
        }
        #endregion

        #region Create/Destroy/Open/Close/BuildFeatures
        /// <summary>
        /// Closes the module and frees the feature records, then frees the index containers before
        /// handing over to base.doDestroy.
        /// </summary>
        protected internal override void doDestroy()
        {
            T_S57Reader poSelf = this;
            poSelf.Close();

            Object obj = oVI_Index; LorlaRel.RTL.__Global.FreeObject(ref obj); oVI_Index = (TDictionary<int, Object>)obj;
            obj = oVC_Index; LorlaRel.RTL.__Global.FreeObject(ref obj); oVC_Index = (TDictionary<int, Object>)obj;
            obj = oVE_Index; LorlaRel.RTL.__Global.FreeObject(ref obj); oVE_Index = (TDictionary<int, Object>)obj;
            obj = oFE_Index; LorlaRel.RTL.__Global.FreeObject(ref obj); oFE_Index = (TObjectList<Object>)obj;
            obj = oVF_Index; LorlaRel.RTL.__Global.FreeObject(ref obj); oVF_Index = (TDictionary<int, Object>)obj;

            base.doDestroy();
        }

        /// <summary>
        /// Only stores the file name and parent and creates empty indexes; nothing is read until
        /// Open and BuildFeatures. nCOMF and nSOMF get defaults that a DSPM record later replaces.
        /// </summary>
        public T_S57Reader( string _fileName, object _parent )
        :base()
        {
            parent = _parent;
            pszModuleName = _fileName;
            pszDSNM = "";
            poModule = null;
            nFDefnCount = 0;
            nCOMF = 1000000;
            nSOMF = 10;
            nNextFEIndex = 0;
            nNextVIIndex = 0;
            nNextVCIndex = 0;
            nNextVEIndex = 0;
            nNextVFIndex = 0;
            nNextDSIDIndex = 0;
            szUPDNUpdate = "";
            iPointOffset = 0;
            nOptionFlags = 1;

            oVI_Index = new TDictionary<int, Object>();
            oVC_Index = new TDictionary<int, Object>();
            oVE_Index = new TDictionary<int, Object>();
            oFE_Index = new TObjectList<Object>(false);
            oVF_Index = new TDictionary<int, Object>();
        }

        /// <summary>
        /// Opens pszModuleName and accepts it only when the module defines a DSID field. A second
        /// call on an open reader just rewinds. On failure the module is freed, so poModule is null
        /// again and the call can be retried.
        /// </summary>
        public bool Open()
        {
            T_S57Reader poSelf = this;
            DRAROVEL_DDFFieldDefn poFDefn;
            bool bRetVal = true;

            /* -------------------------------------------------------------------- */
            /*      Try to open the dataset as a module.                            */
            /* -------------------------------------------------------------------- */
            if (poModule != null)
            {
                poSelf.rewind();
                bRetVal = true;
                return bRetVal;
            }

            poModule = new DRAROVEL_DDFModule();
            if (!poModule.Open(pszModuleName))
            {
                Object obj = poModule; LorlaRel.RTL.__Global.FreeObject(ref obj); poModule = (DRAROVEL_DDFModule)obj;
                bRetVal = false;

                return bRetVal;
            }

            /* -------------------------------------------------------------------- */
            /*      Verify that this is an S-57 file.                               */
            /* -------------------------------------------------------------------- */
            if (poModule.FindFieldDefn("DSID") == null)
            {
                Object obj = poModule; LorlaRel.RTL.__Global.FreeObject(ref obj); poModule = (DRAROVEL_DDFModule)obj;
                bRetVal = false;

                return bRetVal;
            }

            poFDefn = poModule.FindFieldDefn("FSPT");
            // Forces FSPT to be treated as repeating, so the build methods can count and index
            // every pointer it holds.
            if (poFDefn != null && !poFDefn.IsRepeating)
            {
                poFDefn.IsRepeating = true;
            }

            nNextFEIndex = 0;
            nNextVIIndex = 0;
            nNextVCIndex = 0;
            nNextVEIndex = 0;
            nNextVFIndex = 0;
            nNextDSIDIndex = 0;

            return bRetVal;
        }


        /// <summary>
        /// Frees every cloned feature record and the module, but only while the module is open;
        /// otherwise it does nothing.
        /// </summary>
        public void Close()
        {

            if (poModule != null)
            {
                int nCount;
                for (nCount = 0; nCount < oFE_Index.Count; nCount++)
                {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(oFE_Index[nCount]);
                }

                { Object obj = poModule; LorlaRel.RTL.__Global.FreeObject(ref obj); poModule = (DRAROVEL_DDFModule)obj; }
            }

        }

        /// <summary>
        /// Reads all records, sorts features by layer priority, then makes two passes. The first
        /// pass prepares each layer and declares its attribute names; the second builds the
        /// geometry. PRIM 1 gives a point (or soundings for OBJL 129), 2 a line and 3 an area, and
        /// any other PRIM value is ignored. Open must have succeeded first, because readFeatures
        /// reads poModule.
        /// </summary>
        public void BuildFeatures()
        {
            T_S57Reader poSelf = this;

            poSelf.readFeatures();

            // For an empty list this is cpz(0, -1), which returns at once.
            poSelf.cpz(0, (oFE_Index.Count - 1));

            int nCount, iFeature, nOBJL;

            nCount = oFE_Index.Count;

            DRAROVEL_DDFRecord poRecord = null;

            {
                // nOBJLp only skips a feature whose OBJL equals the one just handled. Classes
                // sharing a priority can interleave after the sort, and then the same class is
                // prepared and declared again.
                int nOBJLp = -1;
                for (iFeature = 0; iFeature < nCount; iFeature++)
                {
                    poRecord = oFE_Index[iFeature] as DRAROVEL_DDFRecord;
                    nOBJL = poRecord.GetIntSubfield("FRID", 0, "OBJL", 0);

                    (parent as DRAROVEL_FileS57).testLayer(nOBJL);

                    // FSkipObject is read straight after testLayer for the same OBJL; a skipped
                    // feature does not update nOBJLp.
                    if ((parent as DRAROVEL_FileS57).FSkipObject)
                        continue;

                    if (nOBJLp == nOBJL)
                    {
                        continue;
                    }

                    (parent as DRAROVEL_FileS57).prepareLayer(nOBJL);

                    poSelf.generateAttributes(poRecord, nOBJL);

                    nOBJLp = nOBJL;
                }
            }

            for (iFeature = 0; iFeature < nCount; iFeature++)
            {
                poRecord = oFE_Index[iFeature] as DRAROVEL_DDFRecord;
                nOBJL = poRecord.GetIntSubfield("FRID", 0, "OBJL", 0);

                int nPRIM;
                nPRIM = poRecord.GetIntSubfield("FRID", 0, "PRIM", 0);

                (parent as DRAROVEL_FileS57).testLayer(nOBJL);

                // The skip test is repeated here, so objects skipped in the first pass are skipped
                // again when geometry is built.
                if ((parent as DRAROVEL_FileS57).FSkipObject)
                    continue;

                if (nPRIM == 1)
                {
                    if (nOBJL == 129 /* Sounding */)
                    {
                        poSelf.buildSoundingGeometry(poRecord, nOBJL);
                    }
                    else
                    {
                        poSelf.buildPointGeometry(poRecord, nOBJL);
                    }
                }
                else if (nPRIM == 2)
                {
                    poSelf.buildLineGeometry(poRecord, nOBJL);
                }
                else if (nPRIM == 3)
                {
                    poSelf.buildAreaGeometry(poRecord, nOBJL);
                }

            }
        }

        /// <summary>
        /// Compares two feature records by the layer priority their FRID OBJL maps to. Priorities 3
        /// and 5 give -1, so the lower priority value sorts first; equal priorities give 0.
        /// </summary>
        public int cpw(Object _item1, Object _item2)
        {
            DRAROVEL_DDFRecord a = _item1 as DRAROVEL_DDFRecord;
            DRAROVEL_DDFRecord b = _item2 as DRAROVEL_DDFRecord;
            int nOBJL1;
            int nOBJL2;
            int pl1, pl2;

            nOBJL1 = a.GetIntSubfield("FRID", 0, "OBJL", 0);
            nOBJL2 = b.GetIntSubfield("FRID", 0, "OBJL", 0);

            pl1 = (parent as DRAROVEL_FileS57).getLayerPriority(nOBJL1);

            pl2 = (parent as DRAROVEL_FileS57).getLayerPriority(nOBJL2);

            if (pl1 == pl2) return 0;
            if (pl1 < pl2) return -1;

            return 1;
        }

        /// <summary>
        /// Sorts oFE_Index[L..R] in place by layer priority using Hoare partitioning: recurses on
        /// the left part and loops on the right, so stack depth grows only with left partitions.
        /// The sort is not stable, so features of equal priority may change relative order. An
        /// empty range (an empty list gives cpz(0, -1)) returns at once.
        /// </summary>
        public void cpz(int L, int R)
        {
            int I, J;
            T_S57Reader poSelf = this;
            if (L >= R) return;

            do
            {
                I = L;
                J = R;
                // P holds the middle element itself, not its index, so swaps later in the pass do
                // not change the pivot value.
                object P = oFE_Index[((L + R) >> 1)];

                do
                {
                    while (poSelf.cpw(oFE_Index[I], P) < 0) I++;
                    while (poSelf.cpw(oFE_Index[J], P) > 0) J--;
                    if (I <= J)
                    {
                        if (I != J)
                        {
                            Object obj = oFE_Index[I];
                            oFE_Index[I] = oFE_Index[J];
                            oFE_Index[J] = obj;
                        }

                        I++;
                        J--;
                    }
                } while (I <= J);
                // Recurses on the left part and then reuses the loop for the right part (L = I).
                if (L < J) poSelf.cpz(L, J);
                L = I;
            } while (I < R);
        }


        #endregion
    }

    /// <summary>
    /// Plain data holder with three public int fields and two public string fields; it has no
    /// methods.
    /// </summary>
    internal class T_S57ObjectClass
    {
        public int ic;
        public string oc;
        public string ac;
        public int gt;
        public int dp;
    }
}
