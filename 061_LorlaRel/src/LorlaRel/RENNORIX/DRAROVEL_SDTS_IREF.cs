namespace LorlaRel.RENNORIX
{
	using System;
	
	using LorlaRel.RTL;	

	/// <summary>
	/// Class representing an SDTS Spatial Reference Information Module file (_IREF.DDF)
	/// </summary>
	public class DRAROVEL_SDTS_IREF: DRAROVEL_Object
	{
		internal bool bReadBinaryAsFloat;

		// IREF fields
		// Just store fields we care about for now

		 /// <summary>
		 /// XLBL
		 /// </summary>
		 protected internal string XAxisName;

		 /// <summary>
		 /// YLBL
		 /// </summary>
		 protected internal string YAxisName;

		 /// <summary>
		 /// HFMT, e.g. BI32
		 /// </summary>
		 protected internal string coordFmt;

		 /// <summary>
		 /// SFAX
		 /// </summary>
		 protected internal double dfXScale;

		 /// <summary>
		 /// SFAY
		 /// </summary>
		 protected internal double dfYScale;

		 /// <summary>
		 /// XORG
		 /// </summary>
		 protected internal double dfXOffset;

		 /// <summary>
		 /// YORG
		 /// </summary>
		 protected internal double dfYOffset;

		 /// <summary>
		 /// XHRS
		 /// </summary>
		 internal double dfXResol;

		 /// <summary>
		 /// YHRS
		 /// </summary>
		 internal double dfYResol;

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
		public DRAROVEL_SDTS_IREF()
			{
				GisWindowsFormsUtils.Initialize();
				// Scale 1 and offset 0 make the SADR transform an identity until Read replaces
				// them.
				RENNORIXUtils.GlobalInitialize();
				dfXScale = 1.0;
				dfYScale = 1.0;
				dfXOffset = 0.0;
				dfYOffset = 0.0;
				dfXResol = 1.0;
				dfYResol = 1.0;
				XAxisName = "";
				YAxisName = "";
				coordFmt = "";
			}

		/// <summary>
		/// Read IREF object from the file
		/// </summary>
		/// <param name="_filename">
		/// IREF file path
		/// </param>
		public bool Read(string _filename)
			{
				DRAROVEL_DDFModule poDDF = new DRAROVEL_DDFModule();;
				DRAROVEL_DDFRecord poRecord;

				try
				{

				  if (!poDDF.Open(_filename))
					return false;
				  
				  // Only the first record is read. The IREF values are taken from field instance 0
				  // of that record.
				  poRecord = poDDF.ReadRecord();
				  if (poRecord == null)
					return false;

				  // '
					  // ' Verify that this looks like an _IREF file, by fetching
					  // ' the DDFModuleName ('MODN') field.  If it is missing, 
					  // ' then we don't regard the file to be an _IREF
					  // ' Assumes MODN is in the same place in all files
					  // '
				  if (LorlaRel.RTL.__Global.IsStringEmpty(
					    poRecord.GetStringSubfield("IREF", 0, "MODN", 0)))
				    return false;
				  
				  // '
				  // ' If we were scanning all fields we would iterate over the
				  // ' fields here ... 
				  // '
				  XAxisName = poRecord.GetStringSubfield ("IREF", 0, "XLBL", 0);
				  YAxisName = poRecord.GetStringSubfield ("IREF", 0, "YLBL", 0);
				  coordFmt = poRecord.GetStringSubfield ("IREF", 0, "HFMT", 0);
				  dfXScale = poRecord.GetFloatSubfield ("IREF", 0, "SFAX", 0);
				  dfYScale = poRecord.GetFloatSubfield ("IREF", 0, "SFAY", 0);
				  dfXOffset = poRecord.GetFloatSubfield ("IREF", 0, "XORG", 0);
				  dfYOffset = poRecord.GetFloatSubfield ("IREF", 0, "YORG", 0);
				  dfXResol = poRecord.GetFloatSubfield ("IREF", 0, "XHRS", 0);
				  dfYResol = poRecord.GetFloatSubfield ("IREF", 0, "YHRS", 0);
				  
				  // '
				  // ' Binary format?
				  // '
				  bReadBinaryAsFloat = (coordFmt== ("BI32"));

				  return true;
				}
				finally
				{
				  // Runs on every exit, including the early false returns, so the module is always
				  // freed.
				  object X = poDDF;
				  LorlaRel.RTL.__Global.FreeObject(ref X);
				  poDDF = (DRAROVEL_DDFModule)X;
				}
			}

		/// <summary>
		/// Get number of Spatial Address (SADR) tuples for the field.
		/// </summary>
		/// <param name="_field">
		/// Associated DDFField 
		/// </param>
		/// <returns>
		///  Number of SADR tuples
		/// </returns>
		public int GetSADRCount(DRAROVEL_DDFField _field)
			{
				int nCount;

				// In binary mode each vertex is two 4-byte integers, so a DataSize of 80 gives 10
				// vertices.
				if (bReadBinaryAsFloat)
				{
					nCount = _field.DataSize / 8;
				}
				else
				{
					// Otherwise each repeat of the field is counted as one vertex.
					nCount = _field.GetRepeatCount(null);
				}

				return nCount;
			}

		/// <summary>
		/// Read one or more SADR tuples.
		/// </summary>
		/// <param name="_record">
		/// Record that contains the field
		/// </param>
		/// <param name="_field">
		/// Field containing SADR data
		/// </param>
		/// <param name="_nVertices">
		/// Number of vertices requested
		/// </param>
		/// <param name="_padfX">
		/// X Coordinate List
		/// </param>
		/// <param name="_padfY">
		/// Y Coordinate List
		/// </param>
		/// <param name="_padfZ">
		/// Z Coordinate List
		/// </param>
		public bool GetSADR(DRAROVEL_DDFRecord _record, DRAROVEL_DDFField _field, int _nVertices, double[] _padfX, double[] _padfY, double[] _padfZ)
			{
				int i, iOffset = 0;
				double[] padfXYZ = null;
					
				// The fast path is taken only for BI32 with exactly two subfields, X then Y. Z is
				// always 0 here.
				if (bReadBinaryAsFloat && _field.FieldDefn.SubfieldCount == 2)
				{
					// '
					// ' Binary nodes and lines store scaled X,Y integer pairs ... handle
					// ' them in a special to optimize speed.
					// '
					byte[] pachData = LorlaRel.RTL.__Global.Copy(_record.Data, _field.Data, (_record.Data) != null ? (_record.Data).Length : 0);
					
					int nOffset = 0;
					int nXInt32;
					int nYInt32;
					
					// Each vertex uses 8 bytes: X at nOffset and Y at nOffset + 4.
					for (i = 0; i < _nVertices; ++i)
					{
						nXInt32 = __Global.GetInt32(pachData, nOffset);
						nOffset += 4;
						nYInt32 = __Global.GetInt32(pachData, nOffset);
						nOffset += 4;
						// Scaled integer to coordinate, for example XORG 500000, SFAX 0.01 and an
						// integer of 12345 give 500123.45.
						_padfX[i] = dfXOffset + dfXScale * nXInt32;
						_padfY[i] = dfYOffset + dfYScale * nYInt32;
						_padfZ[i] = 0.0;
					}
				}
				else
				{
					// '
					// ' General branch to do general work of scanning a vertex.
					// '
					DRAROVEL_DDFFieldDefn poFDefn = _field.FieldDefn;
					int nBytesRemaining = _field.DataSize;
					byte[] pabyThisSADR = LorlaRel.RTL.__Global.Copy(_record.Data, _field.Data, (_record.Data) != null ? (_record.Data).Length : 0);
							
					// Subfields are mapped by position: 0 is X, 1 is Y, 2 is Z.
					System.Array.Resize<double>(ref padfXYZ, 3);
					for (i = 0; i < _nVertices; ++i)
					{
						// Z is reset for every vertex, so a field with only X and Y subfields
						// yields Z = 0 and not the previous vertex's value.
						padfXYZ[2] = 0.0;
						for (int iSubField = 0; iSubField < poFDefn.SubfieldCount; ++iSubField)
						{
							DRAROVEL_DDFSubfieldDefn poSFDefn = poFDefn.GetSubfield(iSubField);
									
							switch (poSFDefn.DataType)
							{
								case DRAROVEL_DDFDataType.Int:
									padfXYZ[iSubField] = poSFDefn.GetIntData(pabyThisSADR, nBytesRemaining, ref iOffset);
									break;
								case DRAROVEL_DDFDataType.Float:
									padfXYZ[iSubField] = poSFDefn.GetFloatData(pabyThisSADR, nBytesRemaining, ref iOffset);
									break;
								case DRAROVEL_DDFDataType.BinaryString:
									byte[] bytes = poSFDefn.GetStringData(pabyThisSADR, nBytesRemaining, ref iOffset);
									// A BinaryString value is decoded according to HFMT as a
									// big-endian number. An unrecognised format gives 0.
									if (coordFmt == "BI32")
									{
										int valueInt = BitConverter.ToInt32(toHostOrder(bytes, 4), 0);
										padfXYZ[iSubField] = valueInt;
									}
									else if (coordFmt == "BI16")
									  {
										short valueShort = BitConverter.ToInt16(toHostOrder(bytes, 2), 0);
										padfXYZ[iSubField] = valueShort;
									  }
									else if (coordFmt == "BU32")
									  {
										uint valueUInt = BitConverter.ToUInt32(toHostOrder(bytes, 4), 0);
										padfXYZ[iSubField] = valueUInt;
									  }
									else if (coordFmt == "BU16")
									  {
										ushort valueUShort = BitConverter.ToUInt16(toHostOrder(bytes, 2), 0);
										padfXYZ[iSubField] = valueUShort;
									  }
									else if (coordFmt == "BFP32")
									  {
										float valueFloat = BitConverter.ToSingle(toHostOrder(bytes, 4), 0);
										padfXYZ[iSubField] = valueFloat;
									  }
									else if (coordFmt == "BFP64")
									  {
										double valueDouble = BitConverter.ToDouble(toHostOrder(bytes, 8), 0);
										padfXYZ[iSubField] = valueDouble;
									  }
									else
									{
										padfXYZ[iSubField] = 0.0;
									}

									break;
							}
									
							// Each subfield read reports the bytes it used in iOffset. The buffer
							// is then shifted past them and the remaining count reduced, so the
							// next subfield starts at index 0.
							pabyThisSADR = LorlaRel.RTL.__Global.Copy(pabyThisSADR, iOffset, (pabyThisSADR) != null ? (pabyThisSADR).Length : 0);
							nBytesRemaining -= iOffset;
						}
								
						// Only X and Y get scale and offset. Z is stored as read.
						_padfX[i] = dfXOffset + padfXYZ[0] * dfXScale;
						_padfY[i] = dfYOffset + padfXYZ[1] * dfYScale;
						_padfZ[i] = padfXYZ[2];
					}
				}

				return true;
			}

		/// <summary>
		/// Copy a big-endian value of the given size into host byte order.
		/// </summary>
		private static byte[] toHostOrder(byte[] _bytes, int _size)
			{
				// Copies just the first _size bytes. Bytes 00 00 01 02 with size 4 give 258 on any
				// host.
				byte[] res = new byte[_size];
				System.Array.Copy(_bytes, 0, res, 0, _size);
				if (BitConverter.IsLittleEndian)
					System.Array.Reverse(res);
				return res;
			}
	}
}
