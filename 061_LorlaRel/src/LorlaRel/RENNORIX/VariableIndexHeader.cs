/*
 * Header of a variable index file: an entry count and a header-length value, each a four-byte
 * integer, so GetLength is 8. Each entry is also two integers, which gives fixed 8-byte rows.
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
	internal class VariableIndexHeader : VPFHeader
	{
      internal int FentriesNumber;
      internal int FvpfHeaderLen;
		public VariableIndexHeader(int _entriesNumber, int _vpfHeaderLen)
		{
			FentriesNumber = _entriesNumber;
      		FvpfHeaderLen = _vpfHeaderLen;
			return;
		}
        public override int GetLength()
        {
            int result = 8;
            return result;
        }
        public override int GetRecordSize()
        {
            int result = 8;
            return result;
        }
	}
}
