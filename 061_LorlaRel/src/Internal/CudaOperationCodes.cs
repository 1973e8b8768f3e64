/*
 * Defines integer operation codes as public constants, grouped into bands by hundreds (0–8, 100s,
 * 200s, 300s, 400, 500, 600, 700s, 800s and 999). Because they are const, callers can read them
 * through the class name without creating an instance, and the values are compiled into each
 * caller, so changing a number needs every dependent assembly rebuilt.
 */
namespace Internal
{
	internal class CudaOperationCodes
	{
		/// <summary>
		/// NONE is 0, which is also the default of an unassigned int field, so a zero-initialised
		/// code reads as this one.
		/// </summary>
		public const int GIS_CUDA_CODE_NONE = 0 ;
		public const int GIS_CUDA_CODE_CUREG = 1 ;
		public const int GIS_CUDA_CODE_AUREG = 2 ;
		public const int GIS_CUDA_CODE_CVREG = 3 ;
		public const int GIS_CUDA_CODE_AVREG = 4 ;
		public const int GIS_CUDA_CODE_CCSTC = 5 ;
		public const int GIS_CUDA_CODE_ACSTC = 6 ;
		public const int GIS_CUDA_CODE_CIO = 7 ;
		public const int GIS_CUDA_CODE_AIO = 8 ;
		/// <summary>
		/// The numbering jumps to 100 here. Codes within a band are mostly one apart, but the bands
		/// are not contiguous, so a code cannot be derived by counting on from another band.
		/// </summary>
		public const int GIS_CUDA_CODE_ASSIGN = 100 ;
		public const int GIS_CUDA_CODE_PARASS = 101 ;
		public const int GIS_CUDA_CODE_NOT = 200 ;
		public const int GIS_CUDA_CODE_INV = 201 ;
		public const int GIS_CUDA_CODE_SIGN = 202 ;
		/// <summary>
		/// Values 203 and 204 are not assigned between SIGN and LIKE, so LIKE is SIGN plus three.
		/// </summary>
		public const int GIS_CUDA_CODE_LIKE = 205 ;
		public const int GIS_CUDA_CODE_FLTROUND = 206 ;
		public const int GIS_CUDA_CODE_TXTIFEMPTY = 207 ;
		public const int GIS_CUDA_CODE_EALITHM = 208 ;
		public const int GIS_CUDA_CODE_VALUE = 209 ;
		public const int GIS_CUDA_CODE_VARSTR = 210 ;
		public const int GIS_CUDA_CODE_VARFLT = 211 ;
		public const int GIS_CUDA_CODE_PARFLT = 212 ;
		public const int GIS_CUDA_CODE_PARSTR = 213 ;
		public const int GIS_CUDA_CODE_POWER = 214 ;
		public const int GIS_CUDA_CODE_MULTI = 215 ;
		public const int GIS_CUDA_CODE_DIVIDE = 216 ;
		public const int GIS_CUDA_CODE_MODULUS = 217 ;
		public const int GIS_CUDA_CODE_ADDITION = 218 ;
		public const int GIS_CUDA_CODE_SUBTRACTION = 219 ;
		public const int GIS_CUDA_CODE_COMPARE = 220 ;
		public const int GIS_CUDA_CODE_PERFORM = 221 ;
		public const int GIS_CUDA_CODE_GROUP = 300 ;
		public const int GIS_CUDA_CODE_ANDAND = 301 ;
		public const int GIS_CUDA_CODE_OROR = 302 ;
		public const int GIS_CUDA_CODE_XOR = 303 ;
		public const int GIS_CUDA_CODE_NATIVE = 304 ;
		public const int GIS_CUDA_CODE_BLOCK = 400 ;
		public const int GIS_CUDA_CODE_NATIVEPROC = 500 ;
		public const int GIS_CUDA_CODE_NATIVEFUNC = 600 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCI = 700 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCS = 701 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRF = 702 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRI = 703 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCOP2 = 704 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRF2 = 705 ;
		/// <summary>
		/// Values 706 and 707 are not assigned, so RF3 is RF2 plus three, not plus one.
		/// </summary>
		public const int GIS_CUDA_CODE_NATIVEFUNCRF3 = 708 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCIF3 = 709 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCOSPM1ID = 710 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRI3 = 711 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCBI2 = 712 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCIBI2 = 713 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCS2 = 714 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRI2 = 715 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRI2F = 716 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRI2SI = 717 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRI2S = 718 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCRI2SIS = 719 ;
		public const int GIS_CUDA_CODE_NATIVEFUNCISSII = 720 ;
		public const int GIS_CUDA_CODE_NOT_OPTIMIZED = 800 ;
		public const int GIS_CUDA_CODE_NAVI_UNDIFINED_VARIABLE = 801 ;
		/// <summary>
		/// STOP, at 999, is the largest code in the set.
		/// </summary>
		public const int GIS_CUDA_CODE_STOP = 999 ;


		//==============================================================================
		// Constructors/destructors
		//==============================================================================

		/// <summary>
		/// <para>Constructor.
		/// </para>
		/// </summary>
		public CudaOperationCodes(
					  )
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
			cc6.VTki();
		}
	}
}
