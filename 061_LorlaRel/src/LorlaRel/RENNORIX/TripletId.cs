/*
 * Decodes variable-length triplet ids, in which a definition byte holds two-bit size codes for up
 * to three values. calculateDataSize adds up the byte counts of all three codes, so a reader can
 * tell how many bytes follow the definition byte. A TripletId keeps those raw bytes, and GetId
 * turns only the field in the top two bits into an integer read from the bytes right after the
 * definition byte.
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
	internal class TripletId
	{
      internal byte[] FRawData;
		public static int calculateDataSize(byte _definition)
		{
            int result ;
			int j = 0;
			byte[] bytes = null;
			System.Array.Resize<byte>(ref bytes, 3);
			// Bits 0 and 1 are ignored; fields sit at bits 2–3, 4–5 and 6–7, each coding 0, 1, 2
			// or 4 bytes. For example, binary 11100100 (228) gives codes 1, 2 and 3, so 1 + 2 + 4
			// = 7.
			bytes[0] = (byte)(_definition >> 2 & 3);
			bytes[1] = (byte)(_definition >> 4 & 3);
			bytes[2] = (byte)(_definition >> 6 & 3);
			int num2 = 2;
			int i = 0;
			if (i <= num2)
			{
                do
                {
                    byte b = bytes[i];
                    switch (b)
                    {
                        case 0:
                            break;
                        case 1:
                            j++;
                            break;
                        case 2:
                            j += 2;
                            break;
                        case 3:
                            j += 4;
                            break;
                    }
                    i++;
                } while (num2 != i - 1);
			}
			result = j;
            return result;
		}

		public TripletId(byte[] _data)
		{
			FRawData = _data;
			return;
		}

		public int GetId()
		{
			int num4;
			int result = 0;
			// Only the top two bits are used, giving the number of little-endian bytes that
			// follow: codes 0 to 3 mean 0, 1, 2 and 4 bytes.
			int num2 = (FRawData[0] >> 6) & 3;
			if (num2 == 3)
			{
				num2 = 4;
			}
			if (num2 > 0)
			{
				int num3 = num2 - 1;
				int i = 0;
				if (i <= num3)
				{
					do
					{
						num4 = FRawData[i + 1];
						if (num4 < 0)
						{
							num4 = (int)(num4 + LorlaRel.RTL.__Global.RoundS(4E+07));
						}
						// Bytes are combined least significant first, e.g. a first byte with top
						// bits 10 (two bytes) followed by 0x34 and 0x12 gives 0x34 + 0x12 << 8 =
						// 0x1234 = 4660.
						result += num4 << 8 * i;
						i++;
					}
					while (i != num3 + 1);
				}
			}
            return result;
		}
        /// <summary>
        ///  Integer value of this id
        /// </summary>
        public int IntValue { get { return GetId() ; } }

        /// <summary>
        ///  Raw data
        /// </summary>
        public byte[] RawData { get { return FRawData ; } }
  	}
}
