using System ;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Raster functions band
	/// </summary>
	internal class T_BAND
	{
		/// <summary>
		/// DRAROVEL_LayerPixel alpha channel
		/// </summary>
		public const Char A = 'A';

		/// <summary>
		/// DRAROVEL_LayerPixel red channel
		/// </summary>
		public const Char R = 'R';

		/// <summary>
		/// DRAROVEL_LayerPixel green channel
		/// </summary>
		public const Char G = 'G';

		/// <summary>
		/// DRAROVEL_LayerPixel blue channel
		/// </summary>
		public const Char B = 'B';

		/// <summary>
		/// DRAROVEL_LayerPixel hue channel
		/// </summary>
		public const Char H = 'H';

		/// <summary>
		/// DRAROVEL_LayerPixel saturation channel
		/// </summary>
		public const Char S = 'S';

		/// <summary>
		/// DRAROVEL_LayerPixel lightness channel
		/// </summary>
		public const Char L = 'L';

		/// <summary>
		/// DRAROVEL_LayerPixel value channel
		/// </summary>
		public const string GRID = "Value";
	}

	/// <summary>
	/// Classification function
	/// </summary>
	internal class T_FUNCTIONS
	{
		/// <summary>
		/// Average function
		/// </summary>
		public const string AVERAGE = "Average";

		/// <summary>
		/// Count function
		/// </summary>
		public const string COUNT = "Count";

		/// <summary>
		/// Count of missing values
		/// </summary>
		public const string COUNT_MISSINGS = "CountMissings";

		/// <summary>
		/// Majority function
		/// </summary>
		public const string MAJORITY = "Majority";

		/// <summary>
		/// Max function
		/// </summary>
		public const string MAX = "Max";

		/// <summary>
		/// Median function
		/// </summary>
		public const string MEDIAN = "Median";

		/// <summary>
		/// Min function
		/// </summary>
		public const string MIN = "Min";

		/// <summary>
		/// Minority function
		/// </summary>
		public const string MINORITY = "Minority";

		/// <summary>
		/// Percentile function
		/// </summary>
		public const string PERCENTILE = "Percentile";

		/// <summary>
		/// Range function
		/// </summary>
		public const string RANGE = "Range";

		/// <summary>
		/// Sample function
		/// </summary>
		public const string SAMPLE = "Sample";

		/// <summary>
		/// StandardDeviation function
		/// </summary>
		public const string STANDARD_DEVIATION = "StandardDeviation";

		/// <summary>
		/// Sum function
		/// </summary>
		public const string SUM = "Sum";

		/// <summary>
		/// Variance function
		/// </summary>
		public const string VARIANCE = "Variance";

		/// <summary>
		/// Variety function
		/// </summary>
		public const string VARIETY = "Variety";

		/// <summary>
		/// Unique function
		/// </summary>
		public const string UNIQUE = "Unique";
	}
}
