namespace LorlaRel.RENNORIX
{
	using System;
	
	using LorlaRel.RTL;	

	/// <summary>
	/// Class representing an SDTS Catalog/Directory file (_CATD.DDF).
	///
	/// Stores list of SDTS directories
	/// </summary>
	public class DRAROVEL_SDTS_CATD: DRAROVEL_ObjectDisposable
	{
		internal string pszRootDir;
		  /// <summary>
		  ///  Number of directory entries
		  /// </summary>
		  internal int nEntryCount;
		  /// <summary>
		  ///  Array of entries
		  /// </summary>
		  internal DRAROVEL_SDTS_CATDEntry[] pasEntries;
		  

		/// <summary>
		/// Destructor. Release all resources
		/// </summary>
		protected internal override void doDestroy()
		{
			int i;

				for (i = 0; i < nEntryCount; ++i)
				{
					  object X = pasEntries[i];
					  LorlaRel.RTL.__Global.FreeObject(ref X);
					  pasEntries[i] = (DRAROVEL_SDTS_CATDEntry)X;
				  }
				nEntryCount = 0;
				pasEntries = null;
				base.doDestroy();
		}

		/// <summary>
		/// Public constructor. Create an instance of the object
		/// </summary>
		public DRAROVEL_SDTS_CATD()
		{
				GisWindowsFormsUtils.Initialize();
				RENNORIXUtils.GlobalInitialize();
				nEntryCount = 0;
				pasEntries = null;
				pszRootDir = "";
			}

		/// <summary>
		///  Read SDTS Catalog/Directory File (_CATD.DDF).
		///
		/// </summary>
		/// <param name="_filename">
		///  CATD file path
		/// </param>
		/// <returns>
		///  true on success 
		/// </returns>
		public bool Read(string _filename)
			{
				DRAROVEL_DDFModule poDDF = new DRAROVEL_DDFModule();
				DRAROVEL_DDFRecord poRecord;
				DRAROVEL_SDTS_CATDEntry poEntry;

				try
				{
				  // The finally block frees the module on every return path.
				  if (!poDDF.Open(_filename))
					return false;
				  
				  /* -------------------------------------------------------------------- */
				  /*      Check for the expect field in this file to avoid a stream of    */
				  /*      strange error messages from the DDF API.                        */
				  /* -------------------------------------------------------------------- */
				  if (poDDF.FindFieldDefn("CATD") == null)
				    return false;
				  
				  pszRootDir = __Global.GetFilePath(_filename);

				  /* -------------------------------------------------------------------- */
				  /*      Iterate through all the catalog entries.                        */
				  /* -------------------------------------------------------------------- */
				  poRecord = poDDF.ReadRecord();

				  // A record with an empty MODN is skipped without creating an entry.
				  while (poRecord != null)
				  {
				    /* -------------------------------------------------------------------- */
				    /*      Verify that this looks like a CATD field, by checking the MODN  */
				    /*      subfield.  There are often DDR records at the start of the file */
				    /*      which will cause serious grief if we don't check it.            */
				    /* -------------------------------------------------------------------- */
				    if (LorlaRel.RTL.__Global.IsStringEmpty(
					      poRecord.GetStringSubfield(
						"CATD", 0, "MODN", 0)))
				    {
				      poRecord = poDDF.ReadRecord();
				      continue;  
				    }
				    /* -------------------------------------------------------------------- */
				    /*      Create CATDEntry and assign its module, file and type.          */
				    /* -------------------------------------------------------------------- */
				    poEntry = new DRAROVEL_SDTS_CATDEntry();
				    // The module name is taken from the NAME subfield, and it is the key
				    // GetModuleFilePath compares against.
				    poEntry.sModule = poRecord.GetStringSubfield ("CATD", 0, "NAME", 0);
				    poEntry.sFileName = poRecord.GetStringSubfield ("CATD", 0, "FILE", 0);
				    poEntry.sExternalFlag = poRecord.GetStringSubfield ("CATD", 0, "EXTR", 0);
				    
				    poEntry.sType = poRecord.GetStringSubfield ("CATD", 0, "TYPE", 0);

				    // The full path is the directory from GetFilePath followed directly by the
				    // FILE subfield.
				    poEntry.sFullPath = pszRootDir+poEntry.sFileName;

				    nEntryCount++;
				    System.Array.Resize<DRAROVEL_SDTS_CATDEntry>(ref pasEntries, nEntryCount);
				    pasEntries[nEntryCount - 1] = poEntry;
				    
				    poRecord = poDDF.ReadRecord();
				  }
				  
				  // A readable file with no usable entries still returns false.
				  return (nEntryCount > 0);
				}
				finally
				{
				  object X = poDDF;
				  LorlaRel.RTL.__Global.FreeObject(ref X);
				  poDDF = (DRAROVEL_DDFModule)X;
				}
			}

		/// <summary>
		///   Fetch file path for indicated module
		/// </summary>
		/// <param name="_pszModule">
		///   module name
		/// </param>
		/// <returns>
		///   full path of the module file or empty string
		/// </returns>
		public string GetModuleFilePath(string _pszModule)
			{
				int i;
		  string res = "";
		  
				for (i = 0; i < nEntryCount; i++)
				{
					// Matching is exact and case-sensitive, and the first matching entry wins. No
					// match gives "".
					if (pasEntries[i].sModule == (_pszModule))
					{
						res = pasEntries[i].sFullPath;
						break;
					}
				}

				return res;
			}

		public string GetEntryModule(int _entry)
			{
				string res;
				
				// An index out of range gives "" instead of throwing.
				if ((_entry < 0) || (_entry >= nEntryCount))
					res = "";
				else
					res = pasEntries[_entry].sModule;

				return res;
			}

		public string GetEntryTypeDesc(int _entry)
			{
				string res;
				
				if ((_entry < 0) || (_entry >= nEntryCount))
					res = "";
				else
					res = pasEntries[_entry].sType;

				return res;
			}

		public string GetEntryFilePath(int _entry)
			{
				string res;
				
				if ((_entry < 0) || (_entry >= nEntryCount))
					res = "";
				else
					res = pasEntries[_entry].sFullPath;
				
				return res;
			}

		public DRAROVEL_SDTSLayerType GetEntryType(int _entry)
			{
				DRAROVEL_SDTSLayerType res;
				
				if ((_entry < 0) || (_entry >= nEntryCount))
					res = DRAROVEL_SDTSLayerType.Unknown;
				else
				{
					// Type names are matched case-insensitively on a prefix. "Attribute
					// Primary..." and "Attribute Secondary..." both map to Attr.
					if (StartsWithText(pasEntries[_entry].sType, "Attribute Primary", 17))
						res = DRAROVEL_SDTSLayerType.Attr;
					else if (StartsWithText(pasEntries[_entry].sType, "Attribute Secondary", 19))
						res = DRAROVEL_SDTSLayerType.Attr;
					else if (StartsWithText(pasEntries[_entry].sType, "Line", 32767) || StartsWithText(pasEntries[_entry].sType, "Line ", 5))
						res = DRAROVEL_SDTSLayerType.Line;
					else if (StartsWithText(pasEntries[_entry].sType, "Point-Node", 10))
						res = DRAROVEL_SDTSLayerType.Point;
					else if (StartsWithText(pasEntries[_entry].sType, "Polygon", 7))
						res = DRAROVEL_SDTSLayerType.Poly;
					else if (StartsWithText(pasEntries[_entry].sType, "Cell", 4))
						res = DRAROVEL_SDTSLayerType.Raster;
					else
						res = DRAROVEL_SDTSLayerType.Unknown;
				}
				return res;
			}

		public int EntryCount
		{
			get 
			{
				return nEntryCount;
			}
		}

		/// <summary>
		/// Case-insensitive comparison of the first _length characters of _text with _value
		/// </summary>
		internal static bool StartsWithText(string _text, string _value, int _length)
			{
				// A text shorter than _length is compared whole, so it matches only if it equals
				// _value.
				bool res = LorlaRel.RTL.__Global.CompareText(LorlaRel.RTL.__Global.Copy(_text, 0, _length), _value) == 0;
				return res;
			}
	}
}
