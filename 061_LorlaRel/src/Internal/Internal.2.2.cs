/**
 * @file Internal.cs
 * Internal helper types.
 */

namespace Internal
{
	#region Helper types

	/// <summary>
	/// Plain holder whose constructor allocates nothing, so every array here starts out null and
	/// has to be assigned before it is read.
	/// </summary>
	internal class QuantTable {
		// input values from quantization table
		internal sbyte[] QuantInput;
		// output values to dequant
		internal byte[] DequantOutput;

		// input values from quantization table
		internal sbyte[] QuantInputAlt;
		// output values to dequant
		internal byte[] DequantOutputAlt;

		// working quant table
		internal byte[] WorkingTable;

		// zigzag-reordered copy
		internal sbyte[] ZigzagTable;

		public QuantTable() {
		}
	}
	
	/// <summary>
	/// Holds decoder state in public fields; only the array fields get storage in the constructor,
	/// and every numeric and flag field starts at its default of zero or false.
	/// </summary>
	internal class DecompressInfo {

		// scaled dimensions of image
		internal int ScaledWidth;
		internal int ScaledHeight;
		// image height
		internal int ImageHeight;
		// image width
		internal int ImageWidth;

		internal int SuspendedRow;

		internal int MarkerLength;

		internal byte[] SamplingFactors;
		internal int[]  OutputRow;

		internal int[] KeptDataUnits;

		internal byte[] ConverterControl;

		internal int ColorSpace;

		internal int OutputComponents;

		internal int SamplingIndex;
		internal int UpsampleStart;
		internal int RowWidth;
		internal int OutputMode;

		internal int FillOffset;

		internal int RemainingBytes;

		internal JpegDecodeState State;

		internal JpegDecodeState[] MarkerStates;

		internal int AppByteIndex;

		internal int[] AdobeTransform;

		internal byte[] RestartBoundary;
		internal byte[] RestartNumber;

		internal byte PaddingMask;

		internal byte ComponentMask;

		internal byte ShifterA;
		internal byte ShifterB;

		internal int BitCount;
		internal int DecodeSize;
		internal int NextByte;
		internal int[][] McuData;

		internal QuantTable[][] QuantTables;

		internal int RestartCounter;
		internal int ScaleBits;
		internal uint UnderRun;

		internal int ArithmeticStart;

		internal int[] OutputValues;

		internal int McuPadding;
		internal bool ProcessFlag;

		public DecompressInfo() {
			SamplingFactors = new byte[4];
			OutputRow = new int[4] ;
			KeptDataUnits = new int[4] ;
			ConverterControl = new byte[4] ;
			MarkerStates = new JpegDecodeState[4];
			AdobeTransform = new int[4] ;
			RestartBoundary = new byte[4] ;
			RestartNumber = new byte[4] ;
			// Only the outer array of four exists; each inner int array stays null until something
			// assigns it.
			McuData = new int[4][];
			// Two rows of four QuantTable slots; no QuantTable objects are created here, so each
			// slot is null until filled.
			QuantTables = new QuantTable[2][];
			for( int e = 0 ; e <= 1 ; ++e )
			{
				QuantTables[e] = new QuantTable[4];
			}
			OutputValues = new int[4] ;
			// Replaces the rows the loop above just allocated with fresh four-slot arrays, so the
			// end state is the same: two rows of null slots.
			QuantTables[0] = new QuantTable[4];
			QuantTables[1] = new QuantTable[4];
		}
	}

	#endregion Helper types
}
