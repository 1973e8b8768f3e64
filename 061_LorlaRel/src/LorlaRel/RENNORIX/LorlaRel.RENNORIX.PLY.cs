using System;
using System.Collections.Generic;
using System.IO;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX {
	/// <summary>
    /// Ply file parser.
	/// </summary>
	public partial class T_PlyParser : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// Enclosed file.
		/// </summary>
		internal DRAROVEL_BufferedFileStream plyFile;

		/// <summary>
		/// Actually read line content.
		/// </summary>
		internal String strLine;

		/// <summary>
		/// Actual element.
		/// </summary>
		internal T_PlyElement curElement;

		/// <summary>
		/// Actual property.
		/// </summary>
		internal T_PlyProperty curProperty;

		/// <summary>
		/// Parent layer.
		/// </summary>
		internal DRAROVEL_Layer oLayer;

        /// <summary>
        /// Tokenizer.
        /// </summary>
        internal DRAROVEL_Tokenizer tkn;

		/// <summary>
		/// Byte buffer (8 bytes).
		/// </summary>
		internal byte[] buf = new byte[8];

		/// <summary>
		/// List of elements.
		/// </summary>
		public TList<T_PlyElement> elements;

		/// <summary>
		/// File format.
		/// </summary>
		public T_PlyFormat format;

		/// <summary>
		/// Header comments.
		/// </summary>
		public TStringList comments;

		/// <summary>
		/// Read a single line.
		/// </summary>
		internal void readLine()
		{
			strLine = plyFile.ReadLine();
		}

		/// <summary>
		/// Verify that a count read from the file lies within a given limit.
		/// </summary>
		private void checkCount(long _count, long _limit)
		{
			// Negative counts are rejected as well as counts above the limit.
			if ((_count < 0) || (_count > _limit))
				throw new EGIS_Exception(_rsrc(GisResource.GIS_RS_ERR_LAYERBADFORMAT) +
				                         "; " + strLine, plyFile.Path,
				                         101);
		}

		/// <summary>
		/// Read a file header.
		/// </summary>
		internal void readHeader()
		{
			curElement = null;

			readLine();

			// The first line is compared exactly, with no trimming.
			if (strLine != "ply")
				throw new EGIS_Exception(_rsrc(GisResource.GIS_RS_ERR_LAYERBADFORMAT) +
				                         "; " + strLine, plyFile.Path,
				                         101);

			while (strLine != "end_header")
			{
				readLine();

				// Without this check, a header that never reaches end_header would keep the loop
				// reading past the end of the file.
				if ((strLine != "end_header") && (plyFile.Position >= plyFile.Size))
					throw new EGIS_Exception(_rsrc(GisResource.GIS_RS_ERR_LAYERBADFORMAT) +
					                         "; " + strLine, plyFile.Path,
					                         101);

				if (GIS_Utils.starts_with(strLine, "format"))
				{
					format = parseFormat(strLine);
				}
				else if (GIS_Utils.starts_with(strLine, "comment"))
				{
					comments.Add(parseComment(strLine));
				}
				else if (GIS_Utils.starts_with(strLine, "obj_info"))
				{
					// obj_info lines are stored with the comments, so ParamFromHeader searches
					// both.
					comments.Add(parseComment(strLine));
				}
				else if (GIS_Utils.starts_with(strLine, "element"))
				{
					curElement = parseElement(strLine);
					elements.Add(curElement);
				}
				else if (GIS_Utils.starts_with(strLine, "property"))
				{
					curProperty = parseProperty(strLine);
					// A property line before any element line is parsed but not stored.
					if (curElement != null)
						curElement.AddProperty(curProperty);
				}
			}
		}

		/// <summary>
		/// Read all elements.
		/// </summary>
		internal void readElements()
		{
			if (elements != null)
				foreach (T_PlyElement elm in elements)
				{
					oLayer.HourglassShake();
					// Any format other than ASCII, including UNKNOWN, goes to the binary reader.
					if (format == T_PlyFormat.ASCII)
						readElementAscii(elm);
					else
						readElementBinary(elm);
				}
		}

		/// <summary>
		/// Read a single element passed as a parameter
		/// - ascii format.
		/// </summary>
		/// <param name="_elm">
		/// element to read
		/// </param>
		internal void readElementAscii(T_PlyElement _elm)
		{
			// Each record needs at least one byte, so a count above the bytes left cannot be
			// valid; checking it first keeps a corrupt header from driving a huge array
			// allocation.
			checkCount(_elm.count, plyFile.Size - plyFile.Position);
			Array.Resize(ref _elm.data, _elm.count);

			var i = 0;
			while (i < _elm.count)
			{
				readLine();
				// Blank lines are skipped without counting as a record; a blank line at the end of
				// the file means records are missing.
				if (GisUtils.IsStringEmpty(strLine))
				{
					if (plyFile.Position >= plyFile.Size)
						throw new EGIS_Exception(_rsrc(GisResource.GIS_RS_ERR_LAYERBADFORMAT) +
						                         "; " + strLine, plyFile.Path,
						                         101);
					continue;
				}

				tkn.ExecuteEx(strLine, ' ');
				
				int incIdx = 0;
				int cntIdx = 0;
				Array.Resize(ref _elm.data[i], _elm.properties.Count);
				foreach (T_PlyProperty prp in _elm.properties)
				{
					// An UNKNOWN count type is what marks a property as scalar; only list
					// properties get a real count type from parseProperty.
					if (prp.countDataType == 
                        T_PlyDataType.UNKNOWN)
					{
						// Index and count are set again for every record, because list lengths can
						// differ between records and shift the offsets of later properties.
						prp.SetDataIndex(cntIdx);
						prp.SetDataCount(1);
						_elm.data[i][cntIdx] =
                            GisUtils.DotStrToFloat(tkn.Result[incIdx]);
						cntIdx++;
						incIdx++;
					}
					else
					{
						var cnt = GisUtils.StrToInt(tkn.Result[incIdx]);
						incIdx++;
						// A list cannot be longer than the tokens left on the line, so a bad or
						// negative length fails here instead of indexing past the tokens.
						checkCount(cnt, tkn.Result.Count - incIdx);
						prp.SetDataIndex(cntIdx);
						prp.SetDataCount(cnt);
						Array.Resize(ref _elm.data[i], _elm.data[i].Length + cnt);
						for (var j = 0; j < cnt; j++)
						{
							_elm.data[i][cntIdx] = GisUtils.DotStrToFloat(tkn.Result[incIdx]);
							incIdx++;
							cntIdx++;
						}
					}
				}

				i++;
				if (i % 10000 == 0)
					oLayer.RaiseBusyShake(oLayer, plyFile.Position, plyFile.Size);
			}
		}

		/// <summary>
		/// Read a single element passed as a parameter
		/// - binary format.
		/// </summary>
		/// <param name="_elm">
		/// element to read
		/// </param>
		internal void readElementBinary(T_PlyElement _elm)
		{
			checkCount(_elm.count, plyFile.Size - plyFile.Position);
			Array.Resize(ref _elm.data, _elm.count);
			for (var i = 0; i < _elm.count; i++)
			{
				var cnt = 0;
				Array.Resize(ref _elm.data[i], _elm.properties.Count);
				foreach (T_PlyProperty prp in _elm.properties)
				{
					if (prp.countDataType == T_PlyDataType.UNKNOWN)
					{
						prp.SetDataIndex(cnt);
						prp.SetDataCount(1);
						_elm.data[i][cnt] = readBinary(prp.dataType);
						cnt++;
					}
					else
					{
						// The binary count is read through the count's own data type and then
						// truncated to an int.
						var dimx = (int)GisUtils.TruncS(readBinary(prp.countDataType));
						// The list length is bounded by the bytes left in the file before the row
						// is grown to hold it.
						checkCount(dimx, plyFile.Size - plyFile.Position);
						Array.Resize(
							ref _elm.data[i],
							_elm.data[i].Length + dimx
						    );
						prp.SetDataIndex(cnt);
						prp.SetDataCount(dimx);
						for (var j = 0; j < dimx; j++)
						{
							_elm.data[i][cnt] = readBinary(prp.dataType);
							cnt++;
						}
					}

					if (i % 10000 == 0)
						oLayer.RaiseBusyShake(oLayer, plyFile.Position, plyFile.Size);
				}
			}
		}

		/// <summary>
		/// Parse a single property.
		/// </summary>
		internal T_PlyProperty parseProperty(string _property)
		{
			tkn.Execute(_property, new char[] { ' ' });
			string propName;
			T_PlyDataType dataType;
			T_PlyDataType countDataType;

			// Lists look like "property list uchar int vertex_indices", with count type, item type
			// and name at tokens 2 to 4. Scalars look like "property float x", with type and name
			// at tokens 1 and 2.
			if (tkn.Result[1] == "list")
			{
				countDataType = parseDataType(tkn.Result[2]);
				dataType = parseDataType(tkn.Result[3]);
				propName = tkn.Result[4];
				return new T_PlyProperty(propName, dataType, countDataType);
			}
			else
			{
				propName = tkn.Result[2];
				dataType = parseDataType(tkn.Result[1]);
				return new T_PlyProperty(propName, dataType);
			}
		}

		/// <summary>
		/// Parse PLy data type.
		/// </summary>
		internal T_PlyDataType parseDataType(string _typeName)
		{
            if ("char" == _typeName) return T_PlyDataType.CHAR;
            else if ("uchar" == _typeName) return T_PlyDataType.UCHAR;
            else if ("short" == _typeName) return T_PlyDataType.SHORT;
            else if ("ushort" == _typeName) return T_PlyDataType.USHORT;
            else if ("int" == _typeName) return T_PlyDataType.INT;
            else if ("uint" == _typeName) return T_PlyDataType.UINT;
            else if ("float" == _typeName) return T_PlyDataType.FLOAT;
            else if ("double" == _typeName) return T_PlyDataType.DOUBLE;
            else if ("int8" == _typeName) return T_PlyDataType.CHAR;
            else if ("uint8" == _typeName) return T_PlyDataType.UCHAR;
            else if ("int16" == _typeName) return T_PlyDataType.SHORT;
            else if ("uint16" == _typeName) return T_PlyDataType.USHORT;
            else if ("int32" == _typeName) return T_PlyDataType.INT;
            else if ("uint32" == _typeName) return T_PlyDataType.UINT;
            else if ("float32" == _typeName) return T_PlyDataType.FLOAT;
            else if ("float64" == _typeName) return T_PlyDataType.DOUBLE;

            return T_PlyDataType.UNKNOWN;

		}

		/// <summary>
		/// Parse a ply format.
		/// </summary>
		internal T_PlyFormat parseFormat(String _format)
		{
			tkn.Execute(_format, new char[] { ' ' });
			String format;
			String version;

			format = tkn.Result[1];
			version = tkn.Result[2];

            if (format == "ascii") return T_PlyFormat.ASCII;
            else if (format == "binary_little_endian")
                return T_PlyFormat.BINARY_LITTLE_ENDIAN;
            else if (format == "binary_big_endian")
                return T_PlyFormat.BINARY_BIG_ENDIAN;

            return T_PlyFormat.UNKNOWN;
		}

		/// <summary>
		/// Parse header element.
		/// </summary>
		/// <param name="_element">
		/// string representing header element
		/// </param>
		/// <returns>
		/// parsed header element
		/// </returns>
		internal T_PlyElement parseElement(String _element)
		{
			tkn.Execute(_element, new char[] { ' ' });
			String name;
			int elmCount;

			name = tkn.Result[1];
			elmCount = GisUtils.StrToInt(tkn.Result[2]);

			var elm = new T_PlyElement(name, elmCount);

			return elm;
		}

		/// <summary>
		/// Parse comment.
		/// </summary>
		/// <param name="_comment">
		/// string representing comment
		/// </param>
		internal string parseComment(string _comment)
		{
			// obj_info lines use the same offset; ParamFromHeader trims each entry before matching
			// it.
			var _str = GIS_Utils.Copy(_comment, 8,
			                   32767);
			return _str;
		}

        /// <inheritdoc/>
		protected internal override void doDestroy()
		{
			// Each element is freed before the list that holds it.
			if (elements != null)
				foreach (T_PlyElement elm in elements)
					GisUtils.FreeObjectNotNil(elm);

			// FreeObject takes an object by reference, so each field goes through a local, and the
			// value written back is then stored in the field.
			object obj = tkn;
			GisUtils.FreeObject(ref obj);
			tkn = (DRAROVEL_Tokenizer)obj;
			obj = elements;
			GisUtils.FreeObject(ref obj);
			elements = (TList<T_PlyElement>)obj;
			obj = comments;
			GisUtils.FreeObject(ref obj);
			comments = (TStringList)obj;
			obj = plyFile;
			GisUtils.FreeObject(ref obj);
			plyFile = (DRAROVEL_BufferedFileStream)obj;

			oLayer = null;
			curElement = null;
			curProperty = null;
			base.doDestroy();
		}

		/// <summary>
		/// Open a new .ply file.
		/// </summary>
		/// <param name="_path">
		/// full path to the file
		/// </param>
		/// <param name="_layer">parent layer</param>
		public T_PlyParser(string _path, DRAROVEL_Layer _layer)
		{
			plyFile = new DRAROVEL_BufferedFileStream(_path, DRAROVEL_StreamMode.Read);
			elements = new TList<T_PlyElement>();
			format = T_PlyFormat.UNKNOWN;
			comments = new TStringList();
			oLayer = _layer;
            tkn = new DRAROVEL_Tokenizer();
		}

		/// <summary>
		/// Main parsing routine.
		/// </summary>
		public void Parse()
		{
			// The header must come first, because the element readers depend on the format,
			// elements and properties it fills in.
			readHeader();
			readElements();
		}

		/// <summary>
		/// Obtain a value of param taken from header.
		/// </summary>
		/// <param name="_name">
		/// header declaration name (e.g spec_mat for GP3D
		/// cloud point files)
		/// </param>
		/// <returns>
		/// declared value
		/// </returns>
		public double ParamFromHeader(string _name)
		{
			String hdr;
			double result = 0;

			// The first entry starting with the name wins, and the match is a prefix match. For
			// example, "spec_mat 1.5 0 0" gives 1.5. The result is 0 when nothing matches or no
			// value follows the name.
			for (var i = 0; i < comments.Count; i++)
			{
				hdr = GisUtils.Trim(comments[i]);
				if (GIS_Utils.starts_with(hdr, _name))
				{
					tkn.Execute(hdr, new char[] { ' ' });

					if (tkn.Result.Count > 1)
						result = GisUtils.DotStrToFloat(tkn.Result[1]);

					break;
				}
			}
			return result;
		}
    }

    internal struct T_cpgCodePage
    {
        public string id;
        public int cp;

        public T_cpgCodePage(string _id, int _cp)
        {
            id = _id;
            cp = _cp;
        }
    }
}
