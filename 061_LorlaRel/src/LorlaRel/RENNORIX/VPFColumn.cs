/*
 * Describes one column of a table: a name, a type character and an element count, plus key type,
 * description and the names of related tables, all fixed at construction. getColumnSize turns the
 * type and element count into a byte width, and GetInfo gives a short label for the column.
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
	internal class VPFColumn
	{
      internal string FName;
      internal bool FattemptLookup;
      internal int FElementsNumber;
      internal string FnarrTable;
      internal char FkeyType;
      internal string FcolDesc;
      internal string FthematicIdx;
      internal char FTypeChar;
      internal string FvalDescTableName;
		internal int getColumnSize()
		{
			VPFColumn @this = this;
			int result;
			// A negative element count yields -1, the same no-fixed-size marker the headers use.
			// Otherwise the size is the per-element size from DataUtils times the count: a 4-byte
			// type with 3 elements gives 12, and a count of 0 gives 0.
			if (@this.ElementsNumber > -1)
			{
				result = DataUtils.getDataTypeSize(@this.TypeChar) * @this.ElementsNumber;
			}
			else
			{
				result = -1;
			}
            return result;
		}

		public VPFColumn(
            string _name,
            char _type,
            int _elementsNumber,
            char _keyType,
            string _colDesc,
            string _valDescTableName,
            string _thematicIdx,
            string _narrTable
            )
		{
			FattemptLookup = false;
			FElementsNumber = _elementsNumber;
			FnarrTable = _narrTable;
			FkeyType = _keyType;
			FcolDesc = _colDesc;
			FthematicIdx = _thematicIdx;
			FTypeChar = _type;
			FvalDescTableName = _valDescTableName;
			FName = _name;
			return;
		}
		public string GetInfo()
		{
			VPFColumn @this = this;
			string result = string.Concat(
				new string[]
				{
					@this.Name,
					"(",
					new string(@this.TypeChar, 1),
					")"
				});
            return result;
		}
        /// <summary>
        ///  Column name
        /// </summary>
        public string Name { get { return FName; } }

        /// <summary>
        ///  Column type
        /// </summary>
        public char TypeChar { get { return FTypeChar; } }
        /// <summary>
        ///  Column array length
        /// </summary>
        public int ElementsNumber { get { return FElementsNumber; } }


        /// <summary>
        ///  Column size in bytes
        /// </summary>

        public int ColumnSize { get { return getColumnSize() ; } }

	}
}
