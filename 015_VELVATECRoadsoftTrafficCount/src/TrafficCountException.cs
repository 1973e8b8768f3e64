using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.TrafficCount
{
	/// <summary>
	/// The exception that is thrown if an exception occurs loading,
	/// updating or deleting a Traffic Count from the database.
	/// </summary>
	class TrafficCountException : Exception
	{
		/// <summary>
		/// Null when any constructor other than the two that take a StationSummaryCount is used.
		/// </summary>
		private readonly StationSummaryCount _TrafficCount;

		/// <summary>
		/// Used only by the parameterless constructor.
		/// </summary>
		private static String _DefaultMessage = "An unspecified VELVATEC.Roadsoft.TrafficCountException exception has occured";

		/// <summary>
		/// Creates a new instance of <see cref="TrafficCountException"/>.
		/// </summary>
		public TrafficCountException() :
			this(_DefaultMessage, (StationSummaryCount)null, null)
		{
		}

		/// <summary>
		/// Creates a new instance of <see cref="TrafficCountException"/>.
		/// </summary>
		/// <param name="message">
		/// A message the describes why the exception has occured.
		/// </param>
		public TrafficCountException(String message) :
			this(message, (StationSummaryCount)null, null)
		{
		}

		/// <summary>
		/// Creates a new instance of <see cref="TrafficCountException"/>.
		/// </summary>
		/// <param name="message">
		/// A message the describes why the exception has occured.
		/// </param>
		/// <param name="innerException">
		/// If this exception is thrown in reaction to another exception, this is the original exception.
		/// Use it so that all the details can be preserved.
		/// </param>
		public TrafficCountException(String message, Exception innerException) :
			this(message, (StationSummaryCount)null, innerException)
		{
		}

		/// <summary>
		/// Creates a new instance of <see cref="TrafficCountException"/>.
		/// </summary>
		/// <param name="message">
		/// A message the describes why the exception has occured.
		/// </param>
		/// <param name="trafficCount">
		/// The <see cref="StationSummaryCount"/> that to which this exception belongs.
		/// If you don't have the <see cref="StationSummaryCount"/>, you can use the <see cref="TrafficCountException(System.String)"/>-constructor.
		/// </param>
		public TrafficCountException(String message, StationSummaryCount trafficCount) :
			this(message, trafficCount, null)
		{
		}

		/// <summary>
		/// Creates a new instance of <see cref="TrafficCountException"/>.
		/// </summary>
		/// <param name="message">
		/// A message the describes why the exception has occured.
		/// </param>
		/// <param name="trafficCount">
		/// The <see cref="StationSummaryCount"/> that to which this exception belongs.
		/// If you don't have the <see cref="StationSummaryCount"/>, you can use the <see cref="TrafficCountException(System.String)"/>-constructor.
		/// </param>
		/// <param name="innerException">
		/// If this exception is thrown in reaction to another exception, this is the original exception.
		/// Use it so that all the details can be preserved.
		/// </param>
		public TrafficCountException(String message, StationSummaryCount trafficCount, Exception innerException) :
			base(message, innerException)
		{
			// Kept as given and may be null; the message and inner exception go to the base
			// Exception.
			_TrafficCount = trafficCount;
		}

		/// <summary>
		/// Returns the TrafficCount associated with this exception.
		/// (To obtain this, use the '<see cref="TrafficCountException(System.String, VELVATEC.Roadsoft.TrafficCount.StationSummaryCount)"/>'-overload of the constructors.
		/// </summary>
		/// <returns>The <see cref="StationSummaryCount"/> to which this exception belongs.</returns>
		public StationSummaryCount TrafficCount
		{
			get
			{
				// Null unless the exception was built with a StationSummaryCount.
				return _TrafficCount;
			}
		}
	}
}
