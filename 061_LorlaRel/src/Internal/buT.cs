/*
 * Reads a binary table file. The constructor opens the file, and upDY parses the header into the
 * byte-order flag, the header length and the column definitions, opening an index of record
 * offsets when records have variable length. PpD4 positions the stream at a 1-based record number,
 * and ipDS then reads one record column by column through qpDk and the small readers. PpDO tells
 * whether another record fits in the rest of the file. All reads share one stream position, so a
 * seek must come before reading records.
 */
using System;
using System.Text;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal
{
	internal class buT : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Byte order: 'L' means numbers are stored least significant byte first and are reversed
		/// before decoding.
		/// </summary>
		internal char wpDl;
		internal TObjectList<object> SpDy;
		internal string SpD9;
		/// <summary>
		/// Length of the header text after the 4-byte length prefix, so records start at bpDg + 4.
		/// </summary>
		internal int bpDg;
		internal DRAROVEL_Stream HpDJ;
		internal string epDw;
		internal string DpDT;
		/// <summary>
		/// Created only when records have variable length, and null otherwise.
		/// </summary>
		internal Aus rpD8;
		/// <summary>
		/// Four-byte buffers reused by upDK and IpDI on every float and integer read.
		/// </summary>
		internal byte[] mpD7;
		internal byte[] MpDa;

		internal void upDY()
		{
			buT self = this;
			byte[] array = null;
			global::System.Array.Resize<byte>(ref array, 4);
			// The first four bytes hold the header length.
			HpDJ.ReadBytesCnt(array, 4);
			wpDl = self.opDH();
			char c = wpDl;
			// If the first byte is already ';', no byte-order byte is present and 'L' is assumed.
			// Otherwise the byte after the order byte must be the ';'.
			if (wpDl == ';')
			{
				wpDl = 'L';
			}
			else
			{
				c = self.opDH();
			}
			if (wpDl == 'L')
			{
				array = Xuq.TpDM(array);
			}
			bpDg = Xuq.cpDu(array);
			if (c != ';')
			{
				throw new EGIS_Exception("Header format does not fit VPF file definition.", "", 0);
			}
			SpD9 = self.VpDo(";");
			epDw = self.VpDo(";");
			// RpD2 returns null on the ';' that ends the column list, and each column definition
			// must be followed by ':'.
			for (guH column = self.RpD2(); column != null; column = self.RpD2())
			{
				SpDy.Add(column);
				c = self.opDH();
				if (c != ':')
				{
					throw new EGIS_Exception("Header format does not fit VPF file definition.", "", 0);
				}
			}
			// A negative record size means variable-length records, which are found through the
			// index file named by FpDQ.
			if (self.opDq() < 0)
			{
				rpD8 = new qux(self.FpDQ(), wpDl);
			}
		}

		internal char opDH()
		{
			byte b = (byte) 0;
			HpDJ.ReadByte(ref b, 1);
			char result = (char) b;
			return result;
		}

		internal double dpDs()
		{
			buT self = this;
			double result = Xuq.fpDx(self.BpDB(8));
			return result;
		}

		internal double upDK()
		{
			HpDJ.ReadBytesCnt(mpD7, 4);
			// Reverses the four bytes in place, the same as TpDM but without creating a new array.
			if (wpDl == 'L')
			{
				byte b = mpD7[0];
				mpD7[0] = mpD7[3];
				mpD7[3] = b;
				b = mpD7[1];
				mpD7[1] = mpD7[2];
				mpD7[2] = b;
			}
			double result;
			try
			{
				double num = Xuq.tpDd(mpD7);
				// NaN values and decoding failures are both read as 0.
				if (LorlaRel.RTL.__Global.IsNan(num))
				{
					num = 0.0;
				}
				result = num;
			}
			catch (Exception)
			{
				result = 0.0;
			}
			return result;
		}

		/// <summary>
		/// Parses one column definition in this order: a name up to '=', a type character, ',', a
		/// size up to ',', a second type character, ',', and four text fields that each end at ','
		/// or ':'. It returns null when the first character is ';'.
		/// </summary>
		internal guH RpD2()
		{
			buT self = this;
			char c = self.opDH();
			if (c == ';')
			{
				guH result = null;
				return result;
			}
			string name = new string(c, 1) + self.VpDo("=");
			char valueDataType = self.opDH();
			c = self.opDH();
			if (c != ',')
			{
				throw new EGIS_Exception("Header format does not fit VPF file definition.", "", 0);
			}
			string text = LorlaRel.RTL.__Global.Trim(self.VpDo(","));
			// A '*' size marks a variable-length column and is stored as -1.
			if (text == "*")
			{
				text = "-1";
			}
			int columnSize = LorlaRel.RTL.__Global.StrToInt(text);
			char delimetrDataType = self.opDH();
			c = self.opDH();
			if (c != ',')
			{
				throw new EGIS_Exception("Header format does not fit VPF file definition.", "", 0);
			}
			string description = self.VpDo(",:");
			string expressionValue = self.VpDo(",:");
			string accessCode = self.VpDo(",:");
			string categoryValue = self.VpDo(",:");
			guH result = new guH(name, valueDataType, columnSize, delimetrDataType, description,
				expressionValue, accessCode, categoryValue);
			return result;
		}

		internal int IpDI()
		{
			HpDJ.ReadBytesCnt(MpDa, 4);
			if (wpDl == 'L')
			{
				byte b = MpDa[0];
				MpDa[0] = MpDa[3];
				MpDa[3] = b;
				b = MpDa[1];
				MpDa[1] = MpDa[2];
				MpDa[2] = b;
			}
			int result;
			try
			{
				int num = Xuq.cpDu(MpDa);
				if (LorlaRel.RTL.__Global.IsNan(num))
				{
					num = 0;
				}
				result = num;
			}
			catch (Exception)
			{
				result = 0;
			}
			return result;
		}

		/// <summary>
		/// Returns the text before the first delimiter character and consumes that delimiter; a
		/// lone "-" reads as empty.
		/// </summary>
		internal string VpDo(string delimiters)
		{
			buT self = this;
			StringBuilder stringBuilder = new StringBuilder();
			string result;
			try
			{
				char c = self.opDH();
				if (LorlaRel.RTL.__Global.Pos(new string(c, 1), delimiters) >= 0)
				{
					// An empty field ended by ':' steps back one byte, so the caller still reads
					// the ':' that closes the column definition.
					if (c == ':')
					{
						self.zpD0(1);
					}
					result = "";
				}
				else
				{
					while (LorlaRel.RTL.__Global.Pos(new string(c, 1), delimiters) < 0)
					{
						stringBuilder.Append(c);
						c = self.opDH();
					}
					if (stringBuilder.ToString() == "-")
					{
						result = "";
					}
					else
					{
						result = stringBuilder.ToString();
					}
				}
			}
			finally
			{
				object obj = stringBuilder;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				stringBuilder = (StringBuilder) obj;
			}
			return result;
		}

		/// <summary>
		/// Little-endian bytes are reversed so that the big-endian decoders in Xuq see the most
		/// significant byte first.
		/// </summary>
		internal byte[] BpDB(int count)
		{
			byte[] array = null;
			global::System.Array.Resize<byte>(ref array, count);
			HpDJ.ReadBytesCnt(array, count);
			if (wpDl == 'L')
			{
				array = Xuq.TpDM(array);
			}
			byte[] result = array;
			return result;
		}

		internal ushort JpDC()
		{
			buT self = this;
			ushort result = Xuq.IpDr(self.BpDB(2));
			return result;
		}

		internal DuO XpDe()
		{
			byte value = (byte) 0;
			HpDJ.ReadByte(ref value, 1);
			// DuO.BpEN gives the number of bytes that follow the first byte, and they are read
			// into the array at offset 1.
			int num = DuO.BpEN(value);
			int size = num + 1;
			byte[] array = null;
			global::System.Array.Resize<byte>(ref array, size);
			array[0] = value;
			if (num > 0)
			{
				HpDJ.ReadBytesCnt(ref array, num, 1);
			}
			DuO result = new DuO(array);
			return result;
		}

		/// <summary>
		/// Reads one value of the given type code at the current position. For text, date and
		/// coordinate types, count is the number of elements; an unknown code returns null.
		/// </summary>
		internal duQ qpDk(string name, char dataType, int count)
		{
			buT self = this;
			byte[] array = null;
			int size;
			duQ result = null;
			switch (dataType)
			{
				case 'D':
				case 'L':
				case 'M':
				case 'N':
				case 'T':
					self.checkElementCount(count, dataType);
					// For example, a 'T' field with count 10 reads 10 bytes, and a 'D' field with
					// count 1 reads 20 bytes of date text.
					size = count * Xuq.lpDN(dataType);
					global::System.Array.Resize<byte>(ref array, size);
					if (size > 0)
					{
						HpDJ.ReadBytesCnt(array, size);
						result = new duQ(name, LorlaRel.RTL.__Global.VarToString(Xuq.jpDj(array, dataType)), DRAROVEL_FieldType.String);
					}
					else
					{
						// A zero count reads nothing and gives a null value.
						result = new duQ(name, LorlaRel.RTL.__Global.NullVar(), DRAROVEL_FieldType.String);
					}
					break;
				case 'F':
					result = new duQ(name, self.upDK(), DRAROVEL_FieldType.Float);
					break;
				case 'R':
					result = new duQ(name, self.dpDs(), DRAROVEL_FieldType.Float);
					break;
				case 'S':
					result = new duQ(name, (int) self.JpDC(), DRAROVEL_FieldType.Number);
					break;
				case 'I':
					result = new duQ(name, self.IpDI(), DRAROVEL_FieldType.Number);
					break;
				case 'X':
					result = new duQ(name, LorlaRel.RTL.__Global.NullVar(), DRAROVEL_FieldType.String);
					break;
				case 'K':
					result = new duQ(name, (object) self.XpDe());
					break;
				case 'C':
					self.checkElementCount(count, dataType);
					result = new duQ(name, self.mpDP(count, 2, false));
					break;
				case 'B':
					self.checkElementCount(count, dataType);
					result = new duQ(name, self.mpDP(count, 2, true));
					break;
				case 'Z':
					self.checkElementCount(count, dataType);
					result = new duQ(name, self.mpDP(count, 3, false));
					break;
				case 'Y':
					self.checkElementCount(count, dataType);
					result = new duQ(name, self.mpDP(count, 3, true));
					break;
			}
			return result;
		}

		private void checkElementCount(int count, char dataType)
		{
			// Multiplying in long keeps a large count from overflowing before the comparison.
			// Codes without a positive size, such as 'K' and 'X', only have a negative count
			// rejected. Example: 1000 'B' elements need 16000 bytes, so fewer remaining bytes
			// throws.
			long elementSize = Xuq.lpDN(dataType);
			if (count < 0 || (elementSize > 0 && (long) count * elementSize > HpDJ.Size() - HpDJ.Position))
			{
				throw new EGIS_Exception("Header format does not fit VPF file definition.", "", 0);
			}
		}

		/// <summary>
		/// A variable-length column stores a 4-byte element count before its value.
		/// </summary>
		internal duQ kpDb(string name, char dataType)
		{
			buT self = this;
			int count = self.IpDI();
			duQ result = self.qpDk(name, dataType, count);
			return result;
		}

		internal object mpDP(int count, int dimension, bool isDouble)
		{
			buT self = this;
			DRAROVEL_Point3DList points = null;
			DRAROVEL_Point3D emptyPoint = default(DRAROVEL_Point3D);
			DRAROVEL_Point3D point = emptyPoint;
			points = new DRAROVEL_Point3DList();
			int lastIndex = count - 1;
			int num = 0;
			if (num <= lastIndex)
			{
				lastIndex++;
				do
				{
					switch (dimension)
					{
						case 2:
							if (isDouble)
							{
								// C# evaluates arguments left to right, so x is read before y, and
								// y before z; 2D points get z = 0.
								point = LorlaRel.RENNORIX.__Global.GisPoint3D(self.dpDs(), self.dpDs(), 0.0);
							}
							else
							{
								point = LorlaRel.RENNORIX.__Global.GisPoint3D(self.upDK(), self.upDK(), 0.0);
							}
							break;
						case 3:
							if (isDouble)
							{
								point = LorlaRel.RENNORIX.__Global.GisPoint3D(self.dpDs(), self.dpDs(), self.dpDs());
							}
							else
							{
								point = LorlaRel.RENNORIX.__Global.GisPoint3D(self.upDK(), self.upDK(), self.upDK());
							}
							break;
					}
					points.Add(point);
					num++;
				} while (num != lastIndex);
			}
			object result = points;
			return result;
		}

		/// <summary>
		/// Sums the column sizes into the fixed record size. Any negative size, -2 included, makes
		/// the result -1 for variable length, and no columns gives 0.
		/// </summary>
		internal int opDq()
		{
			guH column;
			int columnSize;
			int recordSize = 0;
			int lastIndex = SpDy.Count - 1;
			int num = 0;
			if (num <= lastIndex)
			{
				lastIndex++;
				do
				{
					column = SpDy[num] as guH;
					columnSize = column.ColumnSize;
					if (columnSize > -1)
					{
						recordSize += columnSize;
					}
					else
					{
						recordSize = -1;
						break;
					}
					num++;
				} while (num != lastIndex);
			}
			int result = recordSize;
			return result;
		}

		/// <summary>
		/// Derives the index file path in the same folder. The name "fcs" maps to "fcz", and any
		/// other name has its last character replaced by 'x', so "abc" becomes "abx".
		/// </summary>
		internal string FpDQ()
		{
			string text = LorlaRel.RTL.__Global.ExtractFileName(DpDT);
			string value;
			if (LorlaRel.RTL.__Global.LowerCase(text) == "fcs")
			{
				value = LorlaRel.RENNORIX.__Global.GetPathDirSep(LorlaRel.RTL.__Global.ExtractFileDir(DpDT)) + "fcz";
			}
			else
			{
				int textLength;
				if (text != null)
				{
					textLength = text.Length;
				}
				else
				{
					textLength = 0;
				}
				value = LorlaRel.RENNORIX.__Global.GetPathDirSep(LorlaRel.RTL.__Global.ExtractFileDir(DpDT)) +
				        LorlaRel.RTL.__Global.Copy(text, 0, textLength - 1) + "x";
			}
			string result = value;
			return result;
		}

		internal void zpD0(int count)
		{
			// Moves the stream back by count bytes, undoing the last read of that many bytes.
			HpDJ.Position = HpDJ.Position - count;
		}

		protected internal override void doDestroy()
		{
			object value = HpDJ;
			LorlaRel.RTL.__Global.FreeObject(ref value);
			HpDJ = (DRAROVEL_Stream) value;
			value = SpDy;
			LorlaRel.RTL.__Global.FreeObject(ref value);
			SpDy = (TObjectList<object>) value;
			if (rpD8 != null)
			{
				value = rpD8;
				LorlaRel.RTL.__Global.FreeObject(ref value);
				rpD8 = (Aus) value;
			}
			base.doDestroy();
		}

		public buT(string fileName)
		{
			global::NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.BcbMdH60m6fr52dc9I();
			UXQ.Whz0();
			SpDy = new TObjectList<object>();
			bpDg = 0;
			DpDT = fileName;
			// The header is parsed right away, so a header that does not fit the format throws
			// from the constructor; the buffers allocated next are used only by record reads.
			HpDJ = new DRAROVEL_BufferedFileStream(DpDT, DRAROVEL_StreamMode.Read);
			upDY();
			global::System.Array.Resize<byte>(ref mpD7, 4);
			global::System.Array.Resize<byte>(ref MpDa, 4);
		}

		/// <summary>
		/// For fixed-size records, a whole record must remain: with size 100, position 90 and
		/// record size 12, the test 100 &gt;= 102 is false. For variable-size records, at least one
		/// byte must remain.
		/// </summary>
		public bool PpDO()
		{
			buT self = this;
			int num = self.opDq();
			bool result;
			if (num > 0)
			{
				result = HpDJ.Size() >= HpDJ.Position + num;
			}
			else
			{
				result = HpDJ.Size() >= HpDJ.Position + 1L;
			}
			return result;
		}

		public Oug ipDS()
		{
			buT self = this;
			guH column;
			int columnSize;
			Oug record = new Oug();
			int lastIndex = SpDy.Count - 1;
			int num = 0;
			if (num <= lastIndex)
			{
				lastIndex++;
				do
				{
					column = SpDy[num] as guH;
					columnSize = column.ColumnSize;
					// Columns with positive size or size -2 use the count from bpER, and size -1
					// columns read their count from the file. Columns of size 0 read nothing. wpEX
					// supplies the type code in both cases.
					if (columnSize > 0 || columnSize == -2)
					{
						record.ipEU(
							self.qpDk(column.Name, column.wpEX(),
								column.bpER()));
					}
					else if (columnSize == -1)
					{
						record.ipEU(
							self.kpDb(column.Name, column.wpEX()));
					}
					num++;
				} while (num != lastIndex);
			}
			Oug result = record;
			return result;
		}

		/// <summary>
		/// ipDS never returns null, so the loop ends only when PpDO finds no room for another
		/// record.
		/// </summary>
		public TObjectList<object> CpDc()
		{
			buT self = this;
			Oug record;
			TObjectList<object> result = new TObjectList<object>(true);
			self.PpD4(1L);
			record = self.ipDS();
			while (record != null)
			{
				result.Add(record);
				if (self.PpDO())
				{
					record = self.ipDS();
				}
				else
				{
					record = null;
				}
			}
			return result;
		}

		/// <summary>
		/// Returns the first record whose field equals key, or null if there is none. When the
		/// field is the first column, key is first tried as a record number, and that record is
		/// kept only if its field matches. Otherwise all records are scanned from the start, and
		/// each non-matching record is freed.
		/// </summary>
		public Oug hpDt(string fieldName, int key)
		{
			buT self = this;
			string firstColumnName;
			duQ field;
			Oug found = null;
			firstColumnName = (self.SpDy[0] as guH).Name;
			if (fieldName == firstColumnName)
			{
				self.PpD4(key);
				found = self.ipDS();
				field = found.wpEV(fieldName);
				if (field != null ? !(field.lpEf() == key) : true)
				{
					found = null;
				}
			}
			if (found == null)
			{
				self.PpD4(1L);
				Oug record = self.ipDS();
				while (record != null)
				{
					if (record.wpEV(fieldName).lpEf() == key)
					{
						found = record;
						break;
					}
					object obj = record;
					LorlaRel.RTL.__Global.FreeObject(ref obj);
					record = (Oug) obj;
					if (self.PpDO())
					{
						record = self.ipDS();
					}
					else
					{
						record = null;
					}
				}
			}
			Oug result = found;
			return result;
		}

		public void ppD1()
		{
			buT self = this;
			self.PpD4(1L);
		}

		public void epDn()
		{
		}

		public guH TpD3(string name)
		{
			guH column;
			guH found = null;
			int lastIndex = SpDy.Count - 1;
			int num = 0;
			if (num <= lastIndex)
			{
				lastIndex++;
				do
				{
					column = SpDy[num] as guH;
					// The name match is exact and case-sensitive, and the result is null when no
					// column matches.
					if (column.Name == name)
					{
						found = column;
						break;
					}
					num++;
				} while (num != lastIndex);
			}
			guH result = found;
			return result;
		}

		public guH cpDF(int index)
		{
			guH result;
			if (index < 0 ? false : index < SpDy.Count)
			{
				result = SpDy[index] as guH;
			}
			else
			{
				result = null;
			}
			return result;
		}

		/// <summary>
		/// Record numbers start at 1. Variable-length records take their offset from the index
		/// entry, which is freed after use. Fixed-length records lie at bpDg + 4 + (n - 1) × size:
		/// header length 100, size 12 and record 3 give 104 + 24 = 128.
		/// </summary>
		public void PpD4(long recordNumber)
		{
			buT self = this;
			if (self.opDq() < 0)
			{
				xuk entry = (object) self.rpD8.mvWb((int) recordNumber) as xuk;
				self.HpDJ.Position = (long) entry.XppJ();
				object obj = entry;
				LorlaRel.RTL.__Global.FreeObject(ref obj);
				entry = (xuk) obj;
			}
			else
			{
				self.HpDJ.Position = (long) (self.bpDg + 4) +
				                     (recordNumber - 1L) * (long) self.opDq();
			}
		}

		/// <summary>
		/// Builds "file [col, col]" from each column's dpEE text, with commas only between columns.
		/// </summary>
		public string OpDf()
		{
			string result = LorlaRel.RENNORIX.__Global.GetFileName(DpDT) + " [";
			int lastIndex = SpDy.Count - 1;
			int num = 0;
			if (num <= lastIndex)
			{
				lastIndex++;
				do
				{
					result += (SpDy[num] as guH).dpEE();
					if (num < SpDy.Count - 1)
					{
						result += ", ";
					}
					num++;
				} while (num != lastIndex);
			}
			result += "]";
			return result;
		}
	}
}
