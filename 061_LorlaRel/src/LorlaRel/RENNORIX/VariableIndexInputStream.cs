/*
 * Reads an index file that holds the byte offsets of variable-length records in another table
 * file. The header is two integers, and each row is two integers wrapped in a VariableIndexRow.
 * Because its header reports a fixed 8-byte record size, the base class finds rows by arithmetic
 * and never opens a further index. VPFInputStream creates one of these when a data file's header
 * has a negative record size, and the meta class lets callers create the stream from its type.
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



namespace LorlaRel.RENNORIX
{
	internal class VariableIndexInputStream : VPFInputStream
	{
		/// <summary>
		/// Runs from the base constructor, before this class's constructor body, and reads the
		/// first 8 bytes in the file's byte order.
		/// </summary>
		protected internal override VPFHeader readHeader()
		{
			VariableIndexInputStream @this = this;
			int num = @this.readInteger();
			int vpfHeaderLen = @this.readInteger();
            VPFHeader result = new VariableIndexHeader(num, vpfHeaderLen);
            return result;
		}
		public VariableIndexInputStream(string _file, char _byteOrder)
            : base(_file, _byteOrder)
		{
			return;
		}
		/// <summary>
		/// Reads at the current position, so SetPosition or ReadRow(int) has to place the stream
		/// first; row 1 starts at byte 8 + 0 × 8 = 8.
		/// </summary>
		public override VPFRow ReadRow()
		{
			VariableIndexInputStream @this = this;
			int offset = @this.readInteger();
			int prevOffset = @this.readInteger();

			VPFRow result = new VariableIndexRow(offset, prevOffset);
            return result;
		}

        #region meta class

        /// <summary>
        /// Another Meta class required to construct objects by their type.
        /// </summary>
        public new class MetaClass : VPFInputStream.MetaClass
        {
            public readonly static VariableIndexInputStream.MetaClass Instance;
            static MetaClass( )
            {
                Instance = new VariableIndexInputStream.MetaClass();
            }
            protected internal MetaClass()
            {}
            public override System.Type ActualType()
            {
                return typeof( VariableIndexInputStream );
            }

            /// <summary>
            /// Creates a new instance of class VariableIndexInputStream.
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
            public override System.Object @new( string _file, char _byteOrder )
            {
            return new VariableIndexInputStream( _file, _byteOrder );
            }
        }
        #endregion
        public override VPFInputStream.MetaClass GetMetaClass()
        {
            return VariableIndexInputStream.MetaClass.Instance;
        }

	}
}
