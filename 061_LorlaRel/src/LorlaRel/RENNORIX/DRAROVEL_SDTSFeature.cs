namespace LorlaRel.RENNORIX
{
	using System;
	
	using LorlaRel.RTL;	

	/// <summary>
	/// Raw SDTS feature class used to unify the IndexedReader class processing.
	/// </summary>
	public class DRAROVEL_SDTSFeature: DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Unique Id of the feature
		/// </summary>
		public DRAROVEL_SDTSModId oModId;

		/// <summary>
		/// Number of attribute array
		/// </summary>
		public int nAttributes;

		/// <summary>
		/// Ids for attributes of the feature
		/// </summary>
		public DRAROVEL_SDTSModId[] arATID;

		/// <summary>
		/// Destructor. Release all resources
		/// </summary>
		protected internal override void doDestroy()
		{
			int i;
		  object X;
						
		  X = oModId;
		  // FreeObject takes an object by ref, so its result is copied back into the typed field.
		  LorlaRel.RTL.__Global.FreeObject(ref X);
		  oModId = (DRAROVEL_SDTSModId)X;
		  
		  // Only the first nAttributes slots are freed. Null entries are skipped.
		  for (i = 0; i < nAttributes; i++)
		    if (arATID[i] != null)
		    {
		      X = arATID[i];
		      LorlaRel.RTL.__Global.FreeObject(ref X);
		      arATID[i] = (DRAROVEL_SDTSModId)X;
		  }

				base.doDestroy();
		}

		/// <summary>
		/// Public constructor. Create an instance of the object
		/// </summary>
		public DRAROVEL_SDTSFeature()
		{
				GisWindowsFormsUtils.Initialize();
				RENNORIXUtils.GlobalInitialize();
				nAttributes = 0;
				arATID = null;
				oModId = new DRAROVEL_SDTSModId();
			}

		/// <summary>
		/// Apply retrieved ATID information to the reader.
		///
		/// This method is used to capture the ATID field values in the
		///  DRAROVEL_SDTSFeature object.
		///
		/// </summary>
		/// <param name="_field">
		///  the ATID field to collect information from.
		/// </param>
		/// <param name="_record">
		///  the record the field is from.
		/// </param>
		public void ApplyATID(DRAROVEL_DDFField _field, DRAROVEL_DDFRecord _record)
			{
				int i, nRepeat;
				bool bModNFixed;
				DRAROVEL_DDFSubfieldDefn poMODNSFD;

				int pnSize = 0;
				
				/* -------------------------------------------------------------------- */
				/*      First, establish how many repeated ATIDs there are.             */
				/* -------------------------------------------------------------------- */
				nRepeat = _field.GetRepeatCount(_record);
				
				/* -------------------------------------------------------------------- */
				/*      Try to identify the MODN subfield.                              */
				/* -------------------------------------------------------------------- */
				poMODNSFD = _field.FieldDefn.FindSubfieldDefn("MODN");
				// Without a MODN subfield no ids are added for this field.
				if (poMODNSFD == null)
					return;
				
				// A 4-character MODN allows direct reads: module from bytes 0-3, record number
				// from byte 4 on.
				bModNFixed = (poMODNSFD.Width == 4);
			
				byte[] pabyData;
			
				for (i = 0; i < nRepeat; ++i)
				{
					// Ids are appended to any already present, so several ATID fields in one
					// record accumulate.
					nAttributes = nAttributes + 1;
					System.Array.Resize<DRAROVEL_SDTSModId>(ref arATID, nAttributes);
					arATID[nAttributes - 1] = new DRAROVEL_SDTSModId();
						DRAROVEL_SDTSModId poATID = arATID[nAttributes - 1];
						
					if (bModNFixed)
					{
						byte[] raw_data = (_record.Data);
						int ofs = (_field.GetSubfieldData(_record, poMODNSFD, ref pnSize, i));
						pabyData = (raw_data == null ? new byte[0] : LorlaRel.RTL.__Global.Copy(raw_data, ofs, (raw_data) != null ? (raw_data).Length : 0));
						
						poATID.sModule = _record.DDFModule.DDFScanString(pabyData, 0, 4);
						poATID.nRecord = _record.DDFModule.DDFScanInt(pabyData, 4, 32767);
					}
					else
					{
						poATID.SetIt(_field, _record);
					}
				}
			}
	}

	/// <summary>
	/// Class representing an indexed SDTS feature reader.
	/// It is used by the DRAROVEL_SDTSVectorReader to read the features from the IDENTIFICATION(_IDEN.DDF)
	/// module and to index the features based on their record IDs. 
	/// Eventually, a similar API might be used to index and access features from attribute modules. 
	/// </summary>
	public class DRAROVEL_SDTSIndexedReader: DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Current size of indexed features list
		/// </summary>
		internal int nBufferSize;

		/// <summary>
		/// List of indexed features
		/// </summary>
		internal DRAROVEL_SDTSFeature[] papoBuffer;

		
		/// <summary>
		/// Index of current feature for sequential reading
		/// </summary>
		internal int nNextFeature;

		/// <summary>
		/// Pointer to SDTSModule reader
		/// object
		/// </summary>
		protected internal DRAROVEL_DDFModule oDDFModule;

		/// <summary>
		/// Destructor. Release all resources
		/// </summary>
		protected internal override void doDestroy()
		{
			DRAROVEL_SDTSIndexedReader temp = this;
			temp.ClearIndex();
			
		  object X = oDDFModule;
		  LorlaRel.RTL.__Global.FreeObject(ref X);
		  oDDFModule = (DRAROVEL_DDFModule)X;
		  
				base.doDestroy();
		}

		/// <summary>
		/// Public constructor. Create an instance of the object
		/// </summary>
		public DRAROVEL_SDTSIndexedReader()
		{
				GisWindowsFormsUtils.Initialize();
				RENNORIXUtils.GlobalInitialize();
				nBufferSize = 0;
				papoBuffer = null;
				nNextFeature = 0;
				oDDFModule = new DRAROVEL_DDFModule();
			}

		/// <summary>
		/// Read the next raw feature from the module. Base implementation returns null.
		/// </summary>
		/// <returns>
		/// DRAROVEL_SDTSFeature
		/// </returns>
		public virtual DRAROVEL_SDTSFeature  GetNextRawFeature()
			{
				DRAROVEL_SDTSFeature result = null;
				return result;
			}

		/// <returns>
		/// Returns the next feature in sequence.  Reader will
		///   handle sequencing through indexed and not indexed modules.
		/// </returns>
		public DRAROVEL_SDTSFeature GetNextFeature()
			{
				DRAROVEL_SDTSFeature result = null;
				// With no index, features come straight from the module. Once indexed, they come
				// from the buffer in record-number order.
				if (nBufferSize == 0)
				{
					result = GetNextRawFeature();
				}
				else
				{
					// Null slots are skipped. Null is returned once the cursor passes the last
					// slot.
					while (nNextFeature < nBufferSize)
					{
						if (papoBuffer[nNextFeature] != null)
						{
							result = papoBuffer[nNextFeature];
							nNextFeature++;
							return result;
						}
					
						nNextFeature++;
					}
				}
				return result;
			}

		/// <summary>
		/// Restart sequential reading from the first feature.
		/// </summary>
		public virtual void Rewind()
			{
				// Rewind must match the source GetNextFeature reads from: the index cursor when
				// indexed, otherwise the module itself.
				if (nBufferSize != 0)
				{
					nNextFeature = 0;
				}
				else
				{
					oDDFModule.Rewind();
				}
			}

		/// <summary>
		/// Fill index.
		///
		/// This method reads each feature in the module, and puts it into the 
		/// index.  After completion, fetching features is much faster.  After
		/// calling DRAROVEL_SDTSIndexedReader.FillIndex, the features read using
		/// DRAROVEL_SDTSIndexedReader.GetNextRawFeature() may no longer be valid,
		/// and may have been freed.  Use 
		/// DRAROVEL_SDTSIndexedReader.GetIndexedFeatureRef() to retrieve
		/// persistent features.
		/// </summary>
		public void FillIndex()
			{
				// An index that already exists is kept. Call ClearIndex first to rebuild it.
				if (nBufferSize != 0)
					return;
				
				Rewind();
				
				DRAROVEL_SDTSFeature poFeature = GetNextRawFeature();
				
				while (poFeature != null)
				{
					int nRecord = poFeature.oModId.nRecord;
					int nNewSize;
					int i;
		
					// Record numbers outside 0..999999 cannot be slots in the index. The feature
					// is freed and reading continues.
					if (nRecord < 0 || nRecord >= 1000000)
					{
						object X = poFeature;
						LorlaRel.RTL.__Global.FreeObject(ref X);
						poFeature = (DRAROVEL_SDTSFeature)X;
						poFeature = GetNextRawFeature();
		
						continue;
					}
					
					// '
					// ' Grow the index if needed.  We grow it an extra 25% + 100
					// ' at a time to try and avoid lots of little buffer allocations.
					// '
					if (nRecord >= nBufferSize)
					{
						// Growth leaves headroom past nRecord. For example, record 400 sizes the
						// buffer to 400 * 1.25 + 100 = 600 slots.
						nNewSize = (int)LorlaRel.RTL.__Global.TruncS(nRecord * 1.25 + 100);
						System.Array.Resize<DRAROVEL_SDTSFeature>(ref papoBuffer, nNewSize);
		
						// New slots are set to null explicitly, because GetNextFeature and
						// ClearIndex treat null as an empty record number.
						for (i = nBufferSize; i < nNewSize; ++i)
							papoBuffer[i] = null;
		
						nBufferSize = nNewSize;
					}
					
					// Slots are indexed by record number, not by read order, so numbering gaps
					// leave null slots.
					papoBuffer[nRecord] = poFeature;
					poFeature = GetNextRawFeature();
				}
			}

		/// <summary>
		/// Free all indexed features and clear the index.
		/// </summary>
		public void ClearIndex()
			{
				int i;
		
				for (i = 0; i < nBufferSize; ++i)
				{
					if (papoBuffer[i] != null)
					{
					object X = papoBuffer[i];
					LorlaRel.RTL.__Global.FreeObject(ref X);
					papoBuffer[i] = (DRAROVEL_SDTSFeature)X;
					}
				}
		
				// After this, nBufferSize is 0 and the reader goes back to reading raw features.
				papoBuffer = null;
				nBufferSize = 0;
			}

		/// <returns>
		/// True if indexes already built
		/// </returns>
		public bool IsIndexed()
			{
				bool result = !(nBufferSize == 0);
				return result;
			}

		/// <summary>
		/// Get a feature based on its record id.
		///
		/// This method fetches a feature by its record id instead of it's
		/// index.  However, there are some significant limitations.
		/// </summary>
		/// <param name="_iRecordId">
		///  Record id of the feature to fetch.
		/// </param>
		public DRAROVEL_SDTSFeature GetIndexedFeatureRef(int _iRecordId)
			{
				DRAROVEL_SDTSIndexedReader temp = this;
				// The index is built on first lookup. Ids that are negative or beyond the buffer
				// give null, not an exception.
				if (nBufferSize == 0)
				{
					temp.FillIndex();
				}
					
				DRAROVEL_SDTSFeature result;
				if (_iRecordId >= 0 && (_iRecordId < nBufferSize))
				{
					result = papoBuffer[_iRecordId];
				}
				else
				{
					result = null;
				}
				return result;
			}

		/// <summary>
		/// Scan module for references to other modules.
		///
		/// This method tabulates the set of other modules that currently
		/// module might have references to based on the subfields of the
		/// ATID fields on records.  It is intended for building a single
		/// master object containing all the features for a layer across
		/// the module.
		/// </summary>
		/// <returns>
		/// List of module names.
		/// </returns>
		public LorlaRel.RTL.TStrings ScanModuleReferences()
			{
				DRAROVEL_SDTSIndexedReader temp = this;
				LorlaRel.RTL.TStrings result = temp.ScanModuleReferences("ATID");
				return result;
			}

		/// <summary>
		/// Scan module for references to other modules.
		///
		/// This method tabulates the set of other modules that currently
		/// module might have references to based on the subfields of the
		/// given fields on records.  It is intended for building a single
		/// master object containing all the features for a layer across
		/// the module.
		/// </summary>
		/// <param name="_pszFName">
		/// Field to search references
		/// </param>
		/// <returns>
		/// List of module names.
		/// </returns>
		public LorlaRel.RTL.TStrings ScanModuleReferences(string _pszFName)
			{
				DRAROVEL_DDFFieldDefn poFDefn;

				DRAROVEL_DDFSubfieldDefn poMODNSFD;
				DRAROVEL_DDFRecord poRecord;
				DRAROVEL_DDFField poField;
				int i, nRepeated;
				string pszMODN, pszModule;
				LorlaRel.RTL.TStrings oResult = new LorlaRel.RTL.TStringList();
				
				int dummy = 0;

				poFDefn = oDDFModule.FindFieldDefn(_pszFName);
				if (poFDefn == null)
					return oResult;
				
				poMODNSFD = poFDefn.FindSubfieldDefn("MODN");
				if (poMODNSFD == null)
					return oResult;
				
				/* -------------------------------------------------------------------- */
				/*      Read all the records in the module, and scan all the            */
				/*      repeated ATID fields within them.                               */
				/* -------------------------------------------------------------------- */
				oDDFModule.Rewind();
				poRecord = oDDFModule.ReadRecord();
				while (poRecord != null)
				{
					for (i = 0; i < poRecord.FieldCount; i++)
					{
						poField = poRecord.GetField(i);
						// Fields are matched by definition instance, not by name.
						if ((object)poField.FieldDefn != (object)poFDefn)
							continue;
						
						for (nRepeated = 0; nRepeated < poField.GetRepeatCount(poRecord); nRepeated++)
						{
							byte[] raw_data = (poRecord.Data);
							int ofs = (poField.GetSubfieldData(poRecord, poMODNSFD, ref dummy, nRepeated));
							byte[] pabyData = (raw_data == null ? new byte[0] : LorlaRel.RTL.__Global.Copy(raw_data, ofs, (raw_data) != null ? (raw_data).Length : 0));
							
							pszMODN = oDDFModule.DDFScanString(pabyData, 0, 32767);
							// Only the first 4 characters of MODN name a module. Each name is
							// added once, in the order first seen.
							pszModule = LorlaRel.RTL.__Global.Copy(pszMODN, 0, 4);
							if (oResult.IndexOf(pszModule) == -1)
							{
								oResult.Add(pszModule);
							}
						}
					}
					
					poRecord = oDDFModule.ReadRecord();
				}
				
				// The module is rewound again so later sequential reads start from the first
				// record.
				oDDFModule.Rewind();
				return oResult;
			}

			/// <summary>
			/// Property DDFModule read implementation.
			/// </summary>
			public  DRAROVEL_DDFModule DDFModule
			{
				get
				{
					return oDDFModule;
				}
			}
	}
}
