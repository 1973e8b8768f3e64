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
	internal class SpatialIndexInputStream : VPFInputStream
	{
		protected internal override VPFHeader readHeader()
		{
			SpatialIndexInputStream @this = this;
			int numPrims = @this.readInteger();
			double xmin = @this.readFloat();
			double ymin = @this.readFloat();
			double xmax = @this.readFloat();
			double ymax = @this.readFloat();
			int numNodes = @this.readInteger();

			VPFHeader result = (new SpatialIndexHeader(
				numPrims, xmin, ymin, xmax, ymax, numNodes));
			return result;
		}
		public SpatialIndexInputStream(string _file, char _byteOrder)
            : base(_file, _byteOrder)
		{
			return;
		}
        public override VPFRow ReadRow()
        {
            VPFRow result = null;
            return result;
        }
        public override void SetPosition(long _pos)
        {
            // Seeks in eight-byte steps counted from the end of the 24-byte header, zero-based,
            // with no base record-size logic.
            Finput.Position = 24 + 8 * _pos;
        }

        #region meta class

        /// <summary>
        /// Another Meta class required to construct objects by their type.
        /// </summary>
        public new class MetaClass : VPFInputStream.MetaClass
        {
            public readonly static SpatialIndexInputStream.MetaClass Instance;
            static MetaClass( )
            {
                Instance = new SpatialIndexInputStream.MetaClass();
            }
            protected internal MetaClass()
            {}
            public override System.Type ActualType()
            {
                return typeof( SpatialIndexInputStream );
            }

            /// <summary>
            /// Creates a new instance of class SpatialIndexInputStream.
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
            return new SpatialIndexInputStream( _file, _byteOrder );
            }
        }
        #endregion
        public override VPFInputStream.MetaClass GetMetaClass()
        {
            return SpatialIndexInputStream.MetaClass.Instance;
        }

	}
}
