/*
 * Base reader for table files. It opens a buffered file, lets a subclass parse the header, and
 * then positions on records either by a fixed record size or through a companion variable index.
 * The constructor calls the virtual readHeader before any subclass constructor body runs, so an
 * override can only rely on the file name, byte order and input stream set here. When the header
 * reports a negative record size, a VariableIndexInputStream is opened, and SetPosition reads each
 * record's offset from it. Numbers are read as raw bytes, converted to big-endian when the byte
 * order is 'L', and then decoded by DataUtils.
 */
using System ;
using System.Windows.Forms ;
using System.Runtime.CompilerServices ;
using System.Security.Cryptography ;
using System.Management ;
using ADODB ;
using ADOX ;
using PBYTE = System.Byte[] ;
using PPBYTE = System.Byte[][] ;
using PPPBYTE = System.Byte[][][] ;
using PPPPBYTE = System.Byte[][][][] ;
using TObject = System.Object;
using DRAROVEL_ObjectDisposable = LorlaRel.RTL.DRAROVEL_ObjectDisposable;



namespace LorlaRel.RENNORIX
{
	internal class VPFInputStream : DRAROVEL_ObjectDisposable
	{
      protected internal DRAROVEL_Stream Finput;
      protected internal VPFHeader Fheader;
      protected internal string FstreamFile;
      protected internal VPFInputStream FvariableIndex;
      protected internal char FbyteOrder;
		protected internal virtual VPFHeader readHeader()
		{
          VPFHeader result = null;
          return result;
		}
		protected internal string getVariableIndexFileName()
		{
            string result;
			// Only a string equal to fcs as a whole maps to fcz; any other string keeps all but
			// its last character and gets x appended, e.g. edg becomes edx.
			if (FstreamFile == "fcs")
			{
				result = "fcz";
			}
			else
			{
				result = LorlaRel.RTL.__Global.Copy(FstreamFile, 0, (FstreamFile != null ? FstreamFile.Length : 0) - 1) + "x";
			}
			return result;
		}
		protected internal int readInteger()
		{
			VPFInputStream @this = this;
            int result = DataUtils.decodeInt(@this.readNumber(4));
            return result;
		}
		
		protected internal double readFloat()
		{
			VPFInputStream @this = this;
            double result = DataUtils.decodeFloat(@this.readNumber(4));
            return result;
		}
		/// <summary>
		/// Reads exactly _cnt bytes; for byte order 'L' they are converted to big-endian, so the
		/// DataUtils decoders always get big-endian input, and any other byte order character
		/// leaves the bytes as read.
		/// </summary>
		protected internal byte[] readNumber(int _cnt)
		{
			byte[] result = new byte[0];
			System.Array.Resize<byte>(ref result, _cnt);
			Finput.ReadBytesCnt(result, _cnt);
			if (FbyteOrder == 'L')
			{
				result = DataUtils.toBigEndian(result);
			}
			return result;
		}
		/// <summary>
		///   Destroy the instance of the object.
		/// </summary>
		protected internal override void doDestroy()
		{
			{
				// The stream, header and variable index are freed in that order before the base
				// cleanup; each field goes through an object variable so FreeObject can reset it
				// by ref and the result is stored back.
				object __FreeObject = Finput; LorlaRel.RTL.__Global.FreeObject(ref __FreeObject); Finput = (DRAROVEL_Stream)__FreeObject;
			}
			{
				object __FreeObject = Fheader; LorlaRel.RTL.__Global.FreeObject(ref __FreeObject); Fheader = (VPFHeader)__FreeObject;
			}
			{
				object __FreeObject = FvariableIndex; LorlaRel.RTL.__Global.FreeObject(ref __FreeObject); FvariableIndex = (VPFInputStream)__FreeObject;
			}
			base.doDestroy();
		}

		public VPFInputStream(string _file, char _byteOrder)
		{
			FstreamFile = _file;
			FbyteOrder = _byteOrder;
			Finput = new DRAROVEL_BufferedFileStream(FstreamFile, DRAROVEL_StreamMode.Read);
			// The override of the concrete subclass runs here; the base version returns null, and
			// a null header skips the variable index below.
			Fheader = readHeader();
			// The index file is opened with the same byte order. VariableIndexHeader reports a
			// record size of 8, so opening the index never opens a further index.
			if (Fheader != null && Fheader.GetRecordSize() < 0)
			{
				FvariableIndex = new VariableIndexInputStream(getVariableIndexFileName(), FbyteOrder);
			}
			return;
		}
		/// <summary>
		/// Combines SetPosition with the parameterless ReadRow; what _index means depends on which
		/// SetPosition override runs.
		/// </summary>
		public virtual VPFRow ReadRow(int _index)
		{
			SetPosition(_index);
            VPFRow result = ReadRow();
            return result;
		}
		public virtual VPFRow ReadRow()
		{
            VPFRow result = null;
            return result;
		}
		public virtual void SetPosition(long _pos)
		{
			if (Fheader.GetRecordSize() < 0)
			{
				// The record number is read as a row of the index stream, whose fixed 8-byte rows
				// hold the record's offset; the row object is freed as soon as the position has
				// been set.
				VariableIndexRow offset = FvariableIndex.ReadRow((int)_pos) as VariableIndexRow;;
				Finput.Position = offset.Offset;
				{
					object __FreeObject = offset; LorlaRel.RTL.__Global.FreeObject(ref __FreeObject); offset = (VariableIndexRow)__FreeObject;
				}
			}
			else
			{
				// Fixed-size records count from 1, with record 1 right after the header; e.g. a
				// 100-byte header and 20-byte records put record 3 at 100 + 2 × 20 = 140.
				Finput.Position = Fheader.GetLength() + (_pos - 1) * Fheader.GetRecordSize();
			}
		}

        #region meta class

        /// <summary>
        /// Meta class required to construct objects by their type.
        /// </summary>
        public class MetaClass  
        {
            public readonly static VPFInputStream.MetaClass Instance;
            static MetaClass( )
            {
                Instance = new VPFInputStream.MetaClass();
            }
            protected internal MetaClass()
            {}
            public virtual System.Type ActualType()
            {
                return typeof( VPFInputStream );
            }

            /// <summary>
            /// Creates a new instance of class VPFInputStream.
            /// </summary>
            /// <param name="_file">
            ///   file name
            /// </param>
            /// <param name="_byteOrder">
            ///   endianess
            /// </param>
            /// <returns>
            ///   Created class.
            /// </returns>
            public virtual System.Object @new( string _file, char _byteOrder )
            {
            return new VPFInputStream( _file, _byteOrder );
            }
        }
        #endregion
        public virtual VPFInputStream.MetaClass GetMetaClass()
        {
            return VPFInputStream.MetaClass.Instance;
        }

	}
}
