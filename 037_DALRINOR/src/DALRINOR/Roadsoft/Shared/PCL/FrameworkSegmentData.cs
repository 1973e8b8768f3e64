/*
 * Plain data record for a framework road segment, with no behaviour apart from one derived year.
 * It holds identifiers, milepoint bounds, descriptive strings, left and right jurisdiction codes,
 * control-section fields and a group of MDOTMIRE values with their data-source strings. Callers
 * fill it through the public setters.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	public class FrameworkSegmentData
	{
		public int ID { get; set; }
		public int PRNo { get; set; }
		public string PRName { get; set; }
		public decimal Bmp { get; set; }
		public decimal Emp { get; set; }
		public int PRSegID { get; set; }
		public int FWAct51 { get; set; }
		/// <summary>
		/// This string and the other strings above MDOTMIRESurfTypeDataSource start as empty, so
		/// they read as non-null until something assigns null. The MDOTMIRE strings have no
		/// initializer and start as null.
		/// </summary>
		public string BPT { get; set; } = "";
		public string EPT { get; set; } = "";
		public string FromDesc { get; set; } = "";
		public string ToDesc { get; set; } = "";
		public int FWNFC { get; set; }
		public string ICN { get; set; } = "";
		public string RampID { get; set; } = "";
		public int CountyL { get; set; }
		public int CountyR { get; set; }
		public int CityTwpL { get; set; }
		public int CityTwpR { get; set; }
		public int FWRuL { get; set; }
		public int FWRuR { get; set; }
		public string Dir { get; set; } = "";
		public int ControlSection { get; set; }
		public int CSPath { get; set; }
		public int CSBranch { get; set; }
		public decimal CSBmp { get; set; }
		public decimal CSEmp { get; set; }
		public string CSAlign { get; set; } = "";
		public int FWNhs { get; set; }
		public string StateParkID { get; set; } = "";
		public int RoundaboutID { get; set; }
		public int CityTwp { get; set; }

		public byte MDOTMIRESurfaceType { get; set; }
		public string MDOTMIRESurfTypeDataSource { get; set; }
		public string MDOTMIRESurfTypeSourceType { get; set; }
		public short MDOTMIREThroughLanes { get; set; }
		public string MDOTMIREThruLaneDataSource { get; set; }
		public string MDOTMIREThruLaneSourceType { get; set; }
		public short MDOTMIREMedianType { get; set; }
		public int MDOTMIREAADT { get; set; }
		public DateTime MDOTMIREAADTDate { get; set; }
		/// <summary>
		/// Computed on every read from MDOTMIREAADTDate. If that date is never set, it keeps
		/// DateTime's default and this returns 1.
		/// </summary>
		public int MDOTMIREAADTYear => MDOTMIREAADTDate.Year;
		public short MDOTMIREFacilityType { get; set; }
		public byte MDOTMIREIsPaved { get; set; }
		public short MDOTMIREOwnership { get; set; }
		public short MDOTMIRETravelDirection { get; set; }
		public short MDOTMIREAccessControl { get; set; }
	}
}
