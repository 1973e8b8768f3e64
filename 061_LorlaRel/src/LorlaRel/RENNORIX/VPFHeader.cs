/*
 * Base type for file headers; both methods return -1 unless a subclass overrides them, and
 * VPFInputStream treats a negative record size as variable-length records that need an index.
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
	internal class VPFHeader
	{
		public virtual int GetLength()
		{
		  return -1;
		}
		public virtual int GetRecordSize()
		{
		  return -1;
		}
		public VPFHeader()
		{
		}
	}
}
