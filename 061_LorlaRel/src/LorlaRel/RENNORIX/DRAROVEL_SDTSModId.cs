namespace LorlaRel.RENNORIX
{
	using LorlaRel.RTL;	

	/// <summary>
	/// Generic class for SDTS Module reference objects.  A Module Reference
	/// is a reference to some object in some file, and is composed of the
	/// subfields of modn, rcid, and possibly obrp.
	/// </summary>
	public class DRAROVEL_SDTSModId: DRAROVEL_Object
	{
		/// <summary>
		/// Indicates to which file this refers. Max 4 characters
		/// </summary>
		public string sModule;

		/// <summary>
		/// Indicates record number for the referred object
		/// </summary>
		public int nRecord;

		/// <summary>
		/// May indicate an index within a record
		/// </summary>
		public string sOBRP;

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
		public DRAROVEL_SDTSModId()
			{
				GisWindowsFormsUtils.Initialize();
				RENNORIXUtils.GlobalInitialize();
				// -1 marks a reference that has not been read.
				nRecord = -1;
			}

		/// <summary>
		///  Initialize from a field containing a reference id.
		///
		/// </summary>
		/// <param name="_field">
		///  source of reference id
		/// </param>
		/// <param name="_record">
		///  record containing the source field.
		/// </param>
		public void SetIt(DRAROVEL_DDFField _field, DRAROVEL_DDFRecord _record)
			{
				DRAROVEL_DDFFieldDefn poFDefn;
				int i = 0, nRepeat = 0, pnSize = 0;
				byte[] pabyData;
				DRAROVEL_DDFSubfieldDefn poSFDefn;
						
				byte[] raw_data = (_record.Data);
				int ofs = (_field.Data);
				pabyData = (raw_data == null ? new byte[0] : LorlaRel.RTL.__Global.Copy(raw_data, ofs, (raw_data) != null ? (raw_data).Length : 0));
						
				poFDefn = _field.FieldDefn;
			// Fast path: with at least two subfields and a 4-wide first subfield, bytes 0-3 are
			// the module and the integer after them is the record id.
			if (poFDefn.SubfieldCount >= 2 && (poFDefn.GetSubfield(0).Width == 4))
			{
				  sModule = _record.DDFModule.DDFScanString(LorlaRel.RTL.__Global.Copy(pabyData, 0, 4), 0, 4);
				  nRecord = _record.DDFModule.DDFScanInt(pabyData, 4, 32767);
				  
			}
			else
			  {    
				// General path: MODN and RCID are found by name. This works for any layout that
				// contains those subfields.
				i = 0;
				
				/* -------------------------------------------------------------------- */
				/*      Handle the module name.                                         */
				/* -------------------------------------------------------------------- */
				poSFDefn = _field.FieldDefn.FindSubfieldDefn("MODN");
				raw_data = (_record.Data);
				ofs = (_field.GetSubfieldData(_record, poSFDefn, ref nRepeat, i));
				pabyData = (raw_data == null ? new byte[0] : LorlaRel.RTL.__Global.Copy(raw_data, ofs, (raw_data) != null ? (raw_data).Length : 0));

				sModule = _record.DDFModule.DDFScanString(
				  poSFDefn.GetStringData(pabyData, nRepeat, ref pnSize), 
				  0, 8);
				
				/* -------------------------------------------------------------------- */
				/*      Handle the Record id.                                           */
				/* -------------------------------------------------------------------- */
				poSFDefn = _field.FieldDefn.FindSubfieldDefn("RCID");
				raw_data = (_record.Data);
				ofs = (_field.GetSubfieldData(_record, poSFDefn, ref nRepeat));
				pabyData = (raw_data == null ? new byte[0] : LorlaRel.RTL.__Global.Copy(raw_data, ofs, (raw_data) != null ? (raw_data).Length : 0));
				nRecord = poSFDefn.GetIntData(pabyData, nRepeat, ref pnSize);
			  }

				/* -------------------------------------------------------------------- */
				/*      Handle the OBRP if we have one.                                 */
				/* -------------------------------------------------------------------- */
				if (poFDefn.SubfieldCount == 3)
				{
					i = 0;
					poSFDefn = _field.FieldDefn.FindSubfieldDefn("OBRP");
					if (poSFDefn != null)
					{
						raw_data = (_record.Data);
						ofs = (_field.GetSubfieldData(_record, poSFDefn, ref nRepeat, i));
						pabyData = (raw_data == null ? new byte[0] : LorlaRel.RTL.__Global.Copy(raw_data, ofs, (raw_data) != null ? (raw_data).Length : 0));
						sOBRP = _record.DDFModule.DDFScanString(
						  poSFDefn.GetStringData(pabyData, nRepeat, ref pnSize), 
						  0, 8);
					}
				}
			}
	}
}
