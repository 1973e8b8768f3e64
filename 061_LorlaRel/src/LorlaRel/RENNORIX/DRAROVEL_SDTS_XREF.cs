namespace LorlaRel.RENNORIX
{
	using LorlaRel.RTL;	

	/// <summary>
	/// Class representing an SDTS External Reference file (_XREF.DDF).
	///
	/// This class is a simple holder for member variables.
	/// </summary>
	public class DRAROVEL_SDTS_XREF: DRAROVEL_Object
	{
		/// <summary>
		/// Reference system name (RSNM)
		/// </summary>
		public string sSystemName;

		/// <summary>
		/// Horizontal datum (HDAT)
		/// </summary>
		public string sDatum;

		/// <summary>
		/// Zone number (ZONE)
		/// </summary>
		public int nZone;

		/// <summary>
		/// Destructor. Release all resources
		/// </summary>
		protected internal override void doDestroy()
		{
			base.doDestroy();
		}

		/// <summary>
		/// Public constructor. Create an instance of the object
		/// </summary>
		public DRAROVEL_SDTS_XREF()
		{
				GisWindowsFormsUtils.Initialize();
				RENNORIXUtils.GlobalInitialize();
				sSystemName = "";
				sDatum = "";
				nZone = 0;
			}

		/// <summary>
		/// Read XREF file into object
		/// </summary>
		/// <param name="_filename">
		///  XREF file path
		/// </param>
		public bool Read(string _filename)
			{
				DRAROVEL_DDFModule poDDF = new DRAROVEL_DDFModule();
				DRAROVEL_DDFRecord poRecord;

				try
				{

				  if (!poDDF.Open(_filename))
					return false;
				  
				  // Only the first record is examined. Its XREF instance 0 supplies the values.
				  poRecord = poDDF.ReadRecord();
				  if (poRecord == null)
					return false;

				  // '
					  // ' Verify that this looks like an _XREF file, by fetching
					  // ' the DDFModuleName ('MODN') field.  If it is missing, 
					  // ' then we don't regard the file to be an _XREF
					  // ' Assumes MODN is in the same place in all files
					  // '
				  if (LorlaRel.RTL.__Global.IsStringEmpty(
					    poRecord.GetStringSubfield("XREF", 0, "MODN", 0)))
				    return false;
				  
				  // '
				  // ' If we were scanning all fields we would iterate over the
				  // ' fields here ... 
				  // '
				  sSystemName = poRecord.GetStringSubfield ("XREF", 0, "RSNM", 0);
				  sDatum = poRecord.GetStringSubfield ("XREF", 0, "HDAT", 0);
				  // nZone stays 0 and both strings stay empty if Read returns false before this
				  // point.
				  nZone = poRecord.GetIntSubfield ("XREF", 0, "ZONE", 0);

				  return true;
				}
				finally
				{
				  // Runs on every return, including the early false ones, so the module is always
				  // freed.
				  object X = poDDF;
				  LorlaRel.RTL.__Global.FreeObject(ref X);
				  poDDF = (DRAROVEL_DDFModule)X;
				}
			}
	}
}
